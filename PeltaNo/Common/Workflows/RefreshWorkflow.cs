/*
 * Runs a two-step device refresh. First the instrument-list read starts asynchronously, and once
 * it reports a final status, the method chosen at construction runs with no callback.
 */
using System;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using DeviceDriver;

namespace PeltaNo.Common.Workflows
{
    internal class RefreshWorkflow
    {
        private ExecuteObjectDelegate _executeObjectFunction;

        private SetDatasetModifiedDelegate _setDatasetModifiedState;

        private enumTLO _refreshMethod;

        public RefreshWorkflow(ExecuteObjectDelegate executeObjectFunction, SetDatasetModifiedDelegate setDatasetModifiedState, enumTLO refreshMethod)
        {
            _executeObjectFunction = executeObjectFunction;
            _setDatasetModifiedState = setDatasetModifiedState;
            _refreshMethod = refreshMethod;
        }

        public void StartRefreshDeviceData(SDKTYPELIBLib.enumSDKAccessType sdkAccessType)
        {
            // Only Unspecified access starts a refresh; any other type makes the call do nothing.
            // The dataset flag is cleared before the read begins.
            if(sdkAccessType == SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessType_Unspecified)
            {
                _setDatasetModifiedState.Invoke(false);
                _executeObjectFunction.Invoke(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list),
                                              null, OnRefreshDeviceDataStatusChanged);
            }
        }

        private void OnRefreshDeviceDataStatusChanged(object sender, EventArgs e)
        {
            var operation = sender as CSdkAsyncStatus;

            // Reports with InProgress or Pending are skipped. Any other status, failure included,
            // starts the follow-up method.
            if(operation != null && operation.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_InProgress
               && operation.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_Pending)
            {
                _executeObjectFunction.Invoke(CConsts.GetEnumDescription(_refreshMethod), null, null);
            }
        }
    }
}
