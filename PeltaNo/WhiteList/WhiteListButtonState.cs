/*
 * Controls the enabled state, editability and cursor of a whitelist view made of a grid, a refresh
 * button and their host control. EnableDisableUserInterface moves onto the control's thread when
 * needed, then turns everything on or off. On enabling, the refresh button follows the stored
 * access type, and grid editing is narrowed by the stored user level.
 */
using System.Windows.Forms;
using SDKTYPELIBLib;
using PeltaNo.Common;

namespace PeltaNo.WhiteList
{
    internal sealed class WhiteListButtonState : IButtonState
    {
        private C1.Win.C1FlexGrid.C1FlexGrid _table;

        private Control _refreshButton;

        private UserControl _control;

        private enumSDKAccessType _sdkAccessType;

        private bool _userLevelAllowsWriting;

        private bool _privateDialogEnabled;

        public void SetSdkAccessType(enumSDKAccessType sdkAccessType)
        {
            _sdkAccessType = sdkAccessType;
        }

        public void SetUserLevelAllowsWriting(bool userLevelAllowsWriting)
        {
            _userLevelAllowsWriting = userLevelAllowsWriting;
            UpdateButtonsDependingFromUserLevel();
        }

        public WhiteListButtonState(UserControl control, C1.Win.C1FlexGrid.C1FlexGrid table, Control refreshButton)
        {
            _table = table;
            _refreshButton = refreshButton;
            _control = control;

            // Starts as Read, so after enabling the refresh button stays disabled until
            // SetSdkAccessType supplies Unspecified.
            _sdkAccessType = enumSDKAccessType.enumSDKAccessType_Read;

            ConfigureButtons();
        }

        public void SetPrivateDialogState(bool privateDialogEnabled)
        {
            _privateDialogEnabled = privateDialogEnabled;
        }

        private void ConfigureButtons()
        {
            // Hide followed by Show leaves the button visible, whatever its earlier visibility.
            _refreshButton.Hide();
            _refreshButton.Show();
        }

        public void NotifyDatasetState(bool datasetModified)
        {
        }

        public void EnableDisableUserInterface(bool enable)
        {
            // Control.Invoke runs the call synchronously on the control's thread, so the caller
            // waits until the controls are updated.
            if(_control.InvokeRequired)
            {
                EnableDisableUserInterfaceDelegate asyncDelegate = EnableDisableUserInterface;
                _control.Invoke(asyncDelegate, enable);
            }
            else
            {
                EnableDisableUserInterfaceControls(enable);
            }
        }

        private void EnableDisableUserInterfaceControls(bool enable)
        {
            EnableDisableAllControls(enable);
            // After a disable the wait cursor stays; only a later enable clears it.
            SetCursor(Cursors.WaitCursor);

            if(enable)
            {
                _refreshButton.Enabled = _sdkAccessType == enumSDKAccessType.enumSDKAccessType_Unspecified;
                UpdateButtonsDependingFromUserLevel();
                SetCursor(Cursors.Default);
            }
        }

        private void UpdateButtonsDependingFromUserLevel()
        {
            // This can only turn editing off. If AllowEditing is true and writing is not allowed,
            // it becomes false. A later true from SetUserLevelAllowsWriting does not turn it back
            // on; only the next enable does.
            _table.AllowEditing = _table.AllowEditing && _userLevelAllowsWriting;
        }

        private void SetCursor(Cursor cursor)
        {
            _control.Cursor = cursor;
            _table.Cursor = cursor;
        }

        private void EnableDisableAllControls(bool enable)
        {
            ConfigureButtons();

            _table.AllowEditing = enable;
            _refreshButton.Enabled = enable;
        }

        private delegate void EnableDisableUserInterfaceDelegate(bool enable);
    }
}
