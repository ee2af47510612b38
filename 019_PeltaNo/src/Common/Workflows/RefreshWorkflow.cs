/*
 * Refreshes offline instrument data in two steps through a host-supplied execute callback.
 * StartRefreshDeviceData first clears the dataset's modified flag and runs the
 * read-instrument-list method with a status callback. Once that call reports a status other than
 * waiting or in progress, the refresh method chosen in the constructor is executed without a
 * callback. For live access nothing happens.
 */
using System;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using SDKTYPELIBLib;

namespace PeltaNo.Common.Workflows
{
    /// <summary>
    ///   Handles the workflow when refreshing device data of instrument item list via DeviceDriver ("Single Responsibility Principle")
    /// </summary>
    internal class RefreshWorkflow
    {
        private ExecuteObjectDelegate _executeObjectFunction;
        private SetDatasetModifiedDelegate _setDatasetModifiedState;
        private DeviceDriver.enumTLO _refreshMethod;

        public RefreshWorkflow(ExecuteObjectDelegate executeObjectFunction, SetDatasetModifiedDelegate setDatasetModifiedState,
                               DeviceDriver.enumTLO refreshMethod)
        {
            _executeObjectFunction = executeObjectFunction;
            _setDatasetModifiedState = setDatasetModifiedState;
            _refreshMethod = refreshMethod;
        }


        public void StartRefreshDeviceData(enumSDKAccessType sdkAccessType)
        {
            if (sdkAccessType == enumSDKAccessType.ACCESS_OFFLINE)
            {
                _setDatasetModifiedState(false); // for executeObject()

                _executeObjectFunction(
                    DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_read_instrument_list),
                    null,
                    OnRefreshDeviceDataStatusChanged);
            }
        }

        private void OnRefreshDeviceDataStatusChanged(object sender, EventArgs e)
        {
            // Senders that are not CSdkAsyncStatus are ignored.
            CSdkAsyncStatus sdkAsyncStatus = (sender as CSdkAsyncStatus);

            if (sdkAsyncStatus != null)
            {
                // Every status other than the two pending ones starts the second step.
                if ((sdkAsyncStatus.Status != enumSDKAsyncStatus.ASYNC_STATUS_WAITING) &&
                    (sdkAsyncStatus.Status != enumSDKAsyncStatus.ASYNC_STATUS_IN_PROGRESS))
                {
                    _executeObjectFunction(DeviceDriver.CConsts.GetEnumDescription(_refreshMethod), null, null);
                }
            }
        }
    }
}
