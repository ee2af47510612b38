using SDKTYPELIBLib;

namespace PeltaNo.Common
{
	/// <summary>
	/// Interface for operations on buttons.
	/// </summary>
	internal interface IButtonState
	{
		/// <summary>
		/// Passes the access mode, local or download, that later button operations should reflect.
		/// </summary>
		void SetSdkAccessType(enumSDKAccessType sdkAccessType);
		void EnableDisableUserInterface(bool enable);
		void NotifyDatasetState(bool datasetModified);
		void SetPrivateDialogState(bool privateDialogEnabled);
	}
}
