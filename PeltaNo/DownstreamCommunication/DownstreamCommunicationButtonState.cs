using C1.Win.C1FlexGrid;
using System.Windows.Forms;

using SDKTYPELIBLib;

using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
    /// <summary>
    /// The DownstreamCommunicationButtonState knows what button combination must be available depending
    /// on the current state.
    /// </summary>
    internal sealed class DownstreamCommunicationButtonState : IButtonState
    {
        #region Private Fields

        private C1FlexGrid _table;
        private Control _refreshButton;
        private Control _applyButton;
        private Control _importButton;
        private Control _exportButton;
        private UserControl _control;
        private enumSDKAccessType _sdkAccessType;
        private bool _datasetModified;
        private bool _enabled;
        private bool _userLevelAllowsWriting;
        private bool _privateDialogEnabled;

        #endregion

        #region IButtonState Members

        public void SetSdkAccessType(enumSDKAccessType sdkAccessType)
        {
            _sdkAccessType = sdkAccessType;
        }

        public void SetUserLevelAllowsWriting(bool userLevelAllowsWriting)
        {
            _userLevelAllowsWriting = userLevelAllowsWriting;
            // Applied at once, but it can only clear enables; a later enable restores them and
            // then reapplies this level.
            UpdateButtonsDependingFromUserLevel();
        }

        #endregion

        /// <summary>
        /// Stores the given control, grid and the refresh, apply, import and export
        /// buttons and configures the buttons.
        /// </summary>
        public DownstreamCommunicationButtonState(UserControl control, C1FlexGrid table, Control refreshButton, Control applyButton, Control importButton, Control exportButton)
        {
            _table = table;
            _refreshButton = refreshButton;
            _applyButton = applyButton;
            _importButton = importButton;
            _exportButton = exportButton;
            _control = control;
            // Defaults to remote access, which keeps refresh disabled until local access is set.
            _sdkAccessType = enumSDKAccessType.ENUM_SDK_ACCESS_TYPE_REMOTE;
            ConfigureButtons();
        }

        /// <summary>
        /// Moves all four buttons in view, refresh, apply, import and export
        /// </summary>
        private void ConfigureButtons()
        {
            _applyButton.Hide();
            _refreshButton.Hide();
            _exportButton.Hide();
            _importButton.Hide();
            _applyButton.Show();
            _refreshButton.Show();
            _exportButton.Show();
            _importButton.Show();
        }

        /// <summary>
        /// Used to notify that data is ready for upload as part of the apply routine.
        /// </summary>
        /// <param name="datasetModified"></param>
        public void NotifyDatasetState(bool datasetModified)
        {
            _datasetModified = datasetModified;
            // Apply is enabled only while the dataset is modified, the interface is enabled and
            // the user level allows writing.
            UpdateButtonsDependingFromDatasetState();
        }

        /// <summary>
        /// This method is used externally to enable or disable the control.
        /// </summary>
        /// <param name="enable"></param>
        public void EnableDisableUserInterface(bool enable)
        {
            // Marshals onto the control's UI thread, since the controls may only be changed from
            // the thread that created them.
            if (_control.InvokeRequired)
            {
                _control.Invoke(new EnableDisableUserInterfaceDelegate(EnableDisableUserInterface), new object[] { enable });
                return;
            }
            EnableDisableUserInterfaceControls(enable);
        }

        public void SetPrivateDialogState(bool privateDialogEnabled)
        {
            // Only stored here; it takes effect on the next enable or disable call.
            _privateDialogEnabled = privateDialogEnabled;
        }

        /// <summary>
        /// This method is used to enable or disable the user interface to be able to diable them before a long running operation and enable them after it finished.
        /// When enabling, the apply button is only enabled if the modified flag is set.
        /// </summary>
        /// <param name="enable">true enables, false disables the control.</param>
        private void EnableDisableUserInterfaceControls(bool enable)
        {
            _enabled = enable;
            // Sets every control to the raw flag first; the updates below then narrow the enabled
            // set.
            EnableDisableAllControls(enable, _privateDialogEnabled);

            // The wait cursor is only reset when enabling, so a disable call leaves it showing
            // until the interface is enabled again.
            SetCursor(Cursors.WaitCursor);
            if (enable == true)
            {
                // Only local SDK access enables refresh; this overrides the enable just set by
                // EnableDisableAllControls, so with remote access (the constructor default)
                // refresh stays disabled.
                _refreshButton.Enabled = (_sdkAccessType == enumSDKAccessType.ENUM_SDK_ACCESS_TYPE_LOCAL); // Refresh button should only be enabled for Local Access.
                // Order matters: the dataset update recomputes apply from the modified flag first,
                // and the user-level update can then only clear apply, import and editing further.
                UpdateButtonsDependingFromDatasetState();
                UpdateButtonsDependingFromUserLevel();
                SetCursor(Cursors.Default);
            }
        }

        /// <summary>
        /// Updates the apply button.
        /// </summary>
        private void UpdateButtonsDependingFromDatasetState()
        {
            _applyButton.Enabled = _datasetModified && _enabled && _userLevelAllowsWriting;
        }

        /// <summary>
        /// Updates the apply and import buttons and the grid editing depending on the user level.
        /// </summary>
        private void UpdateButtonsDependingFromUserLevel()
        {
            // Each user-level rule only ANDs with the current state, so it can disable a control
            // but never enable one that an earlier step disabled.
            _applyButton.Enabled = _applyButton.Enabled && _userLevelAllowsWriting;
            // Import also needs the private dialog flag, as in EnableDisableAllControls.
            _importButton.Enabled = _importButton.Enabled && _userLevelAllowsWriting && _privateDialogEnabled;
            _table.AllowEditing = _table.AllowEditing && _userLevelAllowsWriting;
        }

        /// <summary>
        /// Sets the cursor on the given UserControl and the the grid.
        /// </summary>
        private void SetCursor(Cursor cursor)
        {
            _control.Cursor = cursor;
            _table.Cursor = cursor;
        }

        /// <summary>
        /// This method enables (true) or disables (false) the grid editing and all buttons.
        /// </summary>
        /// <param name="enable">Controls if the buttons should be enabled or not.</param>
        private void EnableDisableAllControls(bool enable, bool privateDialogEnabled)
        {
            // Hides and reshows every button on each enable or disable call.
            ConfigureButtons();
            _table.AllowEditing = enable;
            _exportButton.Enabled = enable && privateDialogEnabled;
            _importButton.Enabled = enable && privateDialogEnabled;
            _refreshButton.Enabled = enable;
            _applyButton.Enabled = enable;
        }

        #region Private Delegates

        private delegate void EnableDisableUserInterfaceDelegate(bool enable);

        #endregion
    }
}
