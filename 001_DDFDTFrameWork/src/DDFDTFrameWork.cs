/*
 * Bundles call arguments into single objects hidden from COM: one pairs any object with an invoke
 * ID, the other a DTM module with an invoke ID and file name. The constructors just copy their
 * arguments into public fields.
 */
using System;

namespace DDFDTFrameWork{ 

   
	#region Call Back Delegate Method to perform method invoke thru main thread. To update UI, Main Thread used to perform invoke calls.

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public  class CallUpDownloadContainer
	{
	    /// <summary>
	    /// Typed as object, so a reader must cast it back to its real type.
	    /// </summary>
	    public object m_o;
        public string m_invokeID;
	    public CallUpDownloadContainer(object o, string invokeID)
	    {
		    m_o=o;
		    m_invokeID=invokeID;
	    }
	};	

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public  class CallExportContainer
	{
        public CWGenericBase.CWBaseDTM m_DTMModule;
        public string m_invokeID;
        public string m_strFileName;
	    public CallExportContainer(CWGenericBase.CWBaseDTM DTMModule,string invokeID, string strFileName)
	    {
		    m_DTMModule=DTMModule;
		    m_invokeID=invokeID;
		    m_strFileName=strFileName;
	    }
	};	
    #endregion 
}
