/*
 * Removes the device on one grid row from the device whitelist. The start method disables the UI
 * and reads the row's Whitelisted container. If the device is listed, its long address is written
 * to a device variable and the delete method runs asynchronously; otherwise the workflow finishes
 * at once as a success. The row is kept in a field between the request and the async completion.
 * Finishing always re-enables the UI and calls the completion delegate, whether or not the delete
 * succeeded.
 */
using System;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using DeviceDriver;
using PeltaNo.Common;
using SDKTYPELIBLib;

namespace PeltaNo.WhiteList.Workflows
{
    internal class WhiteListDeleteWorkflow
    {
        public delegate void DeleteFromListCompletedDelegate();

        private C1.Win.C1FlexGrid.C1FlexGrid _table;

        private SetDatasetModifiedDelegate _setDatasetModifiedStateFunction;

        private ExecuteObjectDelegate _executeObjectFunction;

        private IButtonState _buttons;

        private ITableCellAppearance _cellAppearance;

        /// <summary>
        /// Set before any request is sent so that the completion callback knows which row to
        /// update; a later start replaces it.
        /// </summary>
        private int _rowForDeviceDeletingFromWhiteList;

        private WriteValueDelegate _writeValueFunction;

        private DeleteFromListCompletedDelegate _deleteFromListCompletedFunction;

        public WhiteListDeleteWorkflow(C1.Win.C1FlexGrid.C1FlexGrid table, IButtonState buttons,
                                       WriteValueDelegate writeValueFunction, 
                                       ExecuteObjectDelegate executeObjectFunction,
                                       SetDatasetModifiedDelegate setDatasetModifiedStateFunction,
                                       DeleteFromListCompletedDelegate deleteFromListCompletedFunction,
                                       ITableCellAppearance cellAppearance)
        {
            _table = table;
            _buttons = buttons;
            _writeValueFunction = writeValueFunction;
            _setDatasetModifiedStateFunction = setDatasetModifiedStateFunction;
            _executeObjectFunction = executeObjectFunction;
            _deleteFromListCompletedFunction = deleteFromListCompletedFunction;
            _cellAppearance = cellAppearance;
        }

        public void StartDeleteFromDeviceWhiteList(int row)
        {
            _buttons.EnableDisableUserInterface(false);
            RequestWriteChangesIntoDevice(row);
        }

        private void RequestWriteChangesIntoDevice(int row)
        {
            var statusContainer = _table.GetUserData(row, "Whitelisted") as WhiteListStatusContainer;
            _rowForDeviceDeletingFromWhiteList = row;

            if(statusContainer != null && statusContainer.Value)
            {
                _writeValueFunction.Invoke(enumTLO.var_device_longaddress_hex.ToString(),
                                           GetLongAddressAsHexString(statusContainer));
                _executeObjectFunction.Invoke(CConsts.GetEnumDescription(enumTLO.method_delete_from_white_list), null, OnDeletedDeviceFromWhiteList);
            }
            else
            {
                FinalizeDeleteDeviceFromWhiteList(true);
            }
        }

        /// <summary>
        /// The type code comes first as at least four uppercase hex digits, then the device id as
        /// at least six. Type code 418 and device id 48879 give "01A2" + "00BEEF" = "01A200BEEF";
        /// wider values add digits.
        /// </summary>
        private string GetLongAddressAsHexString(WhiteListStatusContainer statusContainer)
        {
            var longAddress = statusContainer.InstrumentItem.ExpandedDeviceTypeCode.ToString("X4") +
                              statusContainer.InstrumentItem.DeviceId.ToString("X6");

            return longAddress;
        }

        private void OnDeletedDeviceFromWhiteList(object sender, EventArgs e)
        {
            var success = false;
            var operation = sender as CSdkAsyncStatus;

            if(operation != null && operation.Status != enumSDKAsyncStatus.enumSDKAsyncStatus_InProgress
               && operation.Status != enumSDKAsyncStatus.enumSDKAsyncStatus_Pending)
            {
                // ProgressInfo counts as success along with Success; every other final status
                // counts as failure.
                if(operation.Status == enumSDKAsyncStatus.enumSDKAsyncStatus_Success ||
                   operation.Status == enumSDKAsyncStatus.enumSDKAsyncStatus_ProgressInfo)
                {
                    success = true;
                }

                FinalizeDeleteDeviceFromWhiteList(success);
            }
        }

        private void FinalizeDeleteDeviceFromWhiteList(bool succeeded)
        {
            // On success the cell shows the device as no longer listed; on failure the row is left
            // as it was.
            if(succeeded)
            {
                var statusContainer = _table.GetUserData(_rowForDeviceDeletingFromWhiteList, "Whitelisted") as WhiteListStatusContainer;
                if(statusContainer != null)
                {
                    statusContainer.Value = false;

                    WhiteListDataController.UpdateCellData(_table, _rowForDeviceDeletingFromWhiteList, "Whitelisted", statusContainer, 
                                                           _setDatasetModifiedStateFunction);
                }
            }

            // Runs on both paths, so once a final status arrives the UI does not stay disabled.
            // EnableDisableUserInterface copes with a callback from another thread.
            _buttons.EnableDisableUserInterface(true);
            _deleteFromListCompletedFunction.Invoke();
        }
    }
}
