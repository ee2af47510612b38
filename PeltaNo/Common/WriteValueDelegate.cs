namespace PeltaNo.Common
{
	/// <summary>
	/// Method signature for write a value to the G2 TLO variable.
	/// </summary>
	/// <param name="strTLO">TLO variable name</param>
	/// <param name="value">New value for TLO</param>
	public delegate void WriteValueDelegate(string strTLO, object value);
}
