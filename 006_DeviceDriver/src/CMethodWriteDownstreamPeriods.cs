using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Writes the downstream periods of the instrument item list's devices (the first of
    /// DiscreteDeviceDownstreamPeriods, as the downstream communication screen left it in the
    /// list) into the gateway, one device a transaction (command 183); a period of 0 switches the
    /// device's downstream publishing off. Devices without a period and the gateway's own entry
    /// (I/O card 251) are skipped; a device the gateway refuses ends the method with an error.
    /// </summary>
    internal class CMethodWriteDownstreamPeriods : CMethodBase
    {
        private enum enumMethodState
        {
            Idle,
            Start,
            WaitDeviceWritten,
            Final
        }

        private const int _ciGatewayIoCard = 251;

        private enumMethodState _enState = enumMethodState.Idle;
        private InstrumentItemList _InstrumentList = null;
        private int _iCurrentDeviceIndex = 0;

        public CMethodWriteDownstreamPeriods(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.Start);
        }

        protected override bool Handle_ExecuteState()
        {
            bool bRetVal = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    bRetVal = false;
                    break;

                case enumMethodState.Start:
                    if (!ReadInstrumentList())
                    {
                        RunNewState(enumMethodState.Final);
                        break;
                    }
                    Progress.Start("Writing downstream periods. Please wait...|jp|ダウンストリーム周期の書き込み中です。 お待ちください…。");
                    Progress.RangeStart(0, 100, _InstrumentList.InstrumentItems.Length);
                    ChangeState(enumMethodState.WaitDeviceWritten);
                    _iCurrentDeviceIndex = -1;
                    RequestNextDevice();
                    break;

                case enumMethodState.WaitDeviceWritten:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Writing the downstream period of " + _InstrumentList.InstrumentItems[_iCurrentDeviceIndex].LongTag + " failed:|jp|" +
                            _InstrumentList.InstrumentItems[_iCurrentDeviceIndex].LongTag + " のダウンストリーム周期の書き込みは失敗しました：", ComErrorText()));
                        MethodExecStatus = Types.eMethodExecStatus.Error;
                        RunNewState(enumMethodState.Final);
                        break;
                    }
                    Progress.RangeStep();
                    RequestNextDevice();
                    break;

                case enumMethodState.Final:
                    Progress.Stop();
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;

                default:
                    bRetVal = false;
                    break;
            }
            return bRetVal;
        }

        /// <summary>
        /// Sends the period of the next device after the current one that has one; after the
        /// last device the method ends.
        /// </summary>
        private void RequestNextDevice()
        {
            while (++_iCurrentDeviceIndex < _InstrumentList.InstrumentItems.Length)
            {
                InstrumentItemType item = _InstrumentList.InstrumentItems[_iCurrentDeviceIndex];
                if (item.IOCard != _ciGatewayIoCard && item.DiscreteDeviceDownstreamPeriods != null && item.DiscreteDeviceDownstreamPeriods.Length > 0)
                {
                    SetValue(TOnOfflineIndex, enumTLO.var_device_longaddress, UniqueId(item));
                    SetDevicePeriod(item.DiscreteDeviceDownstreamPeriods[0]);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_downstream_publishing_period), null, true);
                    return;
                }
                Progress.RangeStep();
            }
            RunNewState(enumMethodState.Final);
        }

        private void SetDevicePeriod(DiscreteDeviceDownstreamPeriodType period)
        {
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_message_number, period.DownstreamMessageNumber);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_publishing_period, period.DownstreamPublishingPeriod);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_first_variable_index, period.IndexOfFirstDiscreteVariable);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_number_of_variables, period.NumberOfDiscreteVariables);
        }

        private static byte[] UniqueId(InstrumentItemType item)
        {
            byte[] abUniqueId = new byte[5];
            CAttrVarValue.ConvertIntToByteArray((UInt64)item.ExpandedDeviceTypeCode, 2).CopyTo(abUniqueId, 0);
            CAttrVarValue.ConvertIntToByteArray((UInt64)item.DeviceId, 3).CopyTo(abUniqueId, 2);
            return abUniqueId;
        }

        private bool ReadInstrumentList()
        {
            string strList = GetValueString(TOnOfflineIndex, enumTLO.var_instrument_item_list, null);
            _InstrumentList = null;
            if (!string.IsNullOrEmpty(strList))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
                StringReader stringReader = new StringReader(strList);
                XmlTextReader xmlReader = new XmlTextReader(stringReader);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                _InstrumentList = (InstrumentItemList)serializer.Deserialize(xmlReader);
                xmlReader.Close();
                stringReader.Close();
            }
            return _InstrumentList != null && _InstrumentList.InstrumentItems != null && _InstrumentList.InstrumentItems.Length > 0;
        }

        private void RunNewState(enumMethodState newState)
        {
            bool bSuccess = ChangeState(newState);
            if (bSuccess)
            {
                bSuccess = ExecuteState();
            }
            if (!bSuccess)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Any move not listed forces Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bValid = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    bValid = newState == enumMethodState.Start || newState == enumMethodState.Final;
                    break;
                case enumMethodState.Start:
                    bValid = newState == enumMethodState.WaitDeviceWritten || newState == enumMethodState.Final;
                    break;
                case enumMethodState.WaitDeviceWritten:
                    bValid = newState == enumMethodState.Final;
                    break;
                case enumMethodState.Final:
                    bValid = newState == enumMethodState.Idle;
                    break;
            }
            _enState = bValid ? newState : enumMethodState.Final;
            return bValid;
        }
    }
}
