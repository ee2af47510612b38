namespace DDFDTFrameWork
{
	/// <summary>
	/// The business object of the DTM: its data model is the gateway's device driver, run by the
	/// SDK manager component, as the device driver business object of the DTM library does it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FrameWorkBo : CWGenericBase.CWDDBusinessObject
	{
	}
}
