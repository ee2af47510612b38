namespace PeltaNo.Common
{
	/// <summary>
	/// Enables or disables the user interface.
	/// </summary>
	/// <param name="enable">User interface shall be activated if true, disabled if false.</param>
	internal delegate void EnableDisableUserInterfaceDelegate(bool enable, bool datasetModified);
}
