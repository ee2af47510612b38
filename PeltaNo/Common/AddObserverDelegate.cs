using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.Observation;

namespace PeltaNo.Common
{
	/// <summary>
	/// Method signature for adding an observer for the given variable.
	/// </summary>
	/// <param name="varname">TLO variable name</param>
	/// <param name="sdkAccessType">Access mode (local or download mode)</param>
	/// <param name="attrtype">Observer type (see SDK TLO documentation)</param>
	/// <param name="handler">Observer handler</param>
	public delegate bool AddObserverDelegate(string varname, enumSDKAccessType sdkAccessType, 
		enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler);
}
