using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace PeltaNo.Common
{
	/// <summary>
	/// Method signature for write a value to the G2 TLO variable synchronously.
	/// </summary>
	/// <param name="strTLO">TLO variable name</param>
	/// <param name="value">New value for TLO</param>
	public delegate bool WriteValueSyncronouslyDelegate(string strTLO, object value);
}
