using System;
using ZenbeFen.GenericUI.Framework.SdkLayer;


namespace PeltaNo.Common
{
	/// <summary>
	/// Method signature for calling an execute command with parameters.
	/// </summary>
	/// <param name="strTLO">TLO variable name</param>
	/// <param name="oValue">Value for parameter</param>
	/// <param name="eventHandler">Event handler for result. See SDK TLO documentation.</param>
	public delegate CSdkAsyncStatus ExecuteObjectDelegate(string strTLO, object oValue, EventHandler eventHandler);

}
