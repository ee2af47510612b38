using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the downstream period of every device of the instrument item list from the gateway
    /// (command 182, one device a transaction: message number, publishing period in 1/32 ms, first
    /// discrete variable and number of variables) into the items' DiscreteDeviceDownstreamPeriods
    /// (one period), which the downstream communication screen shows. A device that publishes no
    /// discrete variables downstream (the gateway refuses it) keeps none; the gateway's own entry
    /// (I/O card 251) is skipped.
    /// </summary>
    internal class CMethodReadDownstreamPeriods : CMethodBase
    {
        private enum enumMethodState
        {
            Idle,
            Start,
            WaitDeviceValues,
            Final
        }

        private const int _ciGatewayIoCard = 251;

        private enumMethodState _enState = enumMethodState.Idle;
        private InstrumentItemList _InstrumentList = null;
        private int _iCurrentDeviceIndex = 0;

        public CMethodReadDownstreamPeriods(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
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
                    Progress.Start("Reading downstream periods. Please wait...|jp|ダウンストリーム周期の読み込み中です。 お待ちください…。");
                    Progress.RangeStart(0, 100, _InstrumentList.InstrumentItems.Length);
                    ChangeState(enumMethodState.WaitDeviceValues);
                    _iCurrentDeviceIndex = -1;
                    RequestNextDevice();
                    break;

                case enumMethodState.WaitDeviceValues:
                    if (ComSuccess)
                    {
                        _InstrumentList.InstrumentItems[_iCurrentDeviceIndex].DiscreteDeviceDownstreamPeriods = new DiscreteDeviceDownstreamPeriodType[] { GetDevicePeriod() };
                    }
                    else if (ResponseCode != 0)
                    {
                        // The gateway answered but the device has no downstream period.
                        _InstrumentList.InstrumentItems[_iCurrentDeviceIndex].DiscreteDeviceDownstreamPeriods = null;
                        Db.CurrentResponseCodeMessage = null;
                    }
                    else
                    {
                        UserMessage(MergeLangs("Reading the downstream periods failed:|jp|ダウンストリーム周期の読み込みは失敗しました：", ComErrorText()));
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
        /// Asks for the values of the next device after the current one; after the last device the
        /// list is written and the method ends.
        /// </summary>
        private void RequestNextDevice()
        {
            while (++_iCurrentDeviceIndex < _InstrumentList.InstrumentItems.Length)
            {
                InstrumentItemType item = _InstrumentList.InstrumentItems[_iCurrentDeviceIndex];
                if (item.IOCard != _ciGatewayIoCard)
                {
                    SetValue(TOnOfflineIndex, enumTLO.var_device_longaddress, UniqueId(item));
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_downstream_publishing_period), null, false);
                    return;
                }
            }
            WriteList();
            RunNewState(enumMethodState.Final);
        }

        /// <summary>
        /// The period just read.
        /// </summary>
        private DiscreteDeviceDownstreamPeriodType GetDevicePeriod()
        {
            DiscreteDeviceDownstreamPeriodType period = new DiscreteDeviceDownstreamPeriodType();
            period.DownstreamMessageNumber = (byte)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_message_number, 0u);
            period.DownstreamPublishingPeriod = GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_publishing_period, 0u);
            period.IndexOfFirstDiscreteVariable = (ushort)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_first_variable_index, 0u);
            period.NumberOfDiscreteVariables = (byte)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_number_of_variables, 0u);
            return period;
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

        private void WriteList()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
            StringWriter stringWriter = new StringWriter();
            XmlWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, _InstrumentList);
            SetMenuItemValue(TOnOfflineIndex, enumTLO.var_instrument_item_list, stringWriter.ToString());
            writer.Close();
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
                    bValid = newState == enumMethodState.WaitDeviceValues || newState == enumMethodState.Final;
                    break;
                case enumMethodState.WaitDeviceValues:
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
