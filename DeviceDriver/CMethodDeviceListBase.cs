using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Base for the methods that work on the gateway's instrument item list (white list,
    /// substitution values, downstream periods). It runs the four state machine Idle, Start,
    /// WaitResponse, Final (Final stops the progress and finishes the method), reads and writes the
    /// list as XML in var_instrument_item_list, and walks the list one device a transaction for
    /// the methods that read or write values device by device (StartDeviceWalk,
    /// HandleDeviceResponse). The gateway's own entry (I/O card 251) is never a device to ask.
    /// </summary>
    internal abstract class CMethodDeviceListBase : CMethodBase
    {
        #region Fields
        protected enum enumMethodState
        {
            Idle,
            Start,
            WaitResponse,
            Final
        }

        protected const int _ciGatewayIoCard = 251;

        private enumMethodState _enState = enumMethodState.Idle;
        /// <summary>
        /// The list as read by ReadInstrumentList; null until then or when there is none.
        /// </summary>
        protected InstrumentItemList _InstrumentList = null;
        private int _iCurrentDeviceIndex = 0;

        /// <summary>
        /// What the device walk sends for each device, set by StartDeviceWalk.
        /// </summary>
        private enumTLO _enDeviceCommand;
        private bool _bWriteDevices = false;
        private string _sDeviceFailedFormat = string.Empty;
        #endregion

        public CMethodDeviceListBase(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region State machine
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
                    Handle_StartState();
                    break;

                case enumMethodState.WaitResponse:
                    Handle_ResponseState();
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
        /// The Start state: sends the first transaction after ChangeState(WaitResponse), or goes
        /// to Final with RunNewState.
        /// </summary>
        protected abstract void Handle_StartState();

        /// <summary>
        /// The WaitResponse state, once per completed transaction: sends the next one or goes to
        /// Final with RunNewState.
        /// </summary>
        protected abstract void Handle_ResponseState();

        protected void RunNewState(enumMethodState newState)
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
        protected bool ChangeState(enumMethodState newState)
        {
            bool bValid = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    bValid = newState == enumMethodState.Start || newState == enumMethodState.Final;
                    break;
                case enumMethodState.Start:
                    bValid = newState == enumMethodState.WaitResponse || newState == enumMethodState.Final;
                    break;
                case enumMethodState.WaitResponse:
                    bValid = newState == enumMethodState.Final;
                    break;
                case enumMethodState.Final:
                    bValid = newState == enumMethodState.Idle;
                    break;
            }
            _enState = bValid ? newState : enumMethodState.Final;
            return bValid;
        }
        #endregion

        #region Instrument list
        /// <summary>
        /// Reads var_instrument_item_list into _InstrumentList; false when it holds no device.
        /// </summary>
        protected bool ReadInstrumentList()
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

        /// <summary>
        /// Writes _InstrumentList back into var_instrument_item_list, where the screens read it.
        /// </summary>
        protected void WriteList()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
            StringWriter stringWriter = new StringWriter();
            XmlWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, _InstrumentList);
            SetMenuItemValue(TOnOfflineIndex, enumTLO.var_instrument_item_list, stringWriter.ToString());
            writer.Close();
        }

        /// <summary>
        /// The device's 5 byte unique id: expanded device type (2) and device id (3).
        /// </summary>
        protected static byte[] UniqueId(InstrumentItemType item)
        {
            byte[] abUniqueId = new byte[5];
            CAttrVarValue.ConvertIntToByteArray((UInt64)item.ExpandedDeviceTypeCode, 2).CopyTo(abUniqueId, 0);
            CAttrVarValue.ConvertIntToByteArray((UInt64)item.DeviceId, 3).CopyTo(abUniqueId, 2);
            return abUniqueId;
        }
        #endregion

        #region Device walk
        /// <summary>
        /// For Handle_StartState: reads the list (none ends the method) and sends the command of
        /// enDeviceCommand for the first device. Reading (bWrite false) asks every device, keeps
        /// what StoreDeviceValues makes of each answer and writes the list back at the end; a
        /// device the gateway refuses (response code) keeps no values. Writing asks the devices
        /// IsDeviceToWrite accepts, with the values SetDeviceValues sets, and writes no list.
        /// A failed transaction ends the method with an error and the message sFailedFormat,
        /// in which {0} is the device's long tag.
        /// </summary>
        protected void StartDeviceWalk(string sProgressText, string sFailedFormat, enumTLO enDeviceCommand, bool bWrite)
        {
            if (!ReadInstrumentList())
            {
                RunNewState(enumMethodState.Final);
                return;
            }
            _enDeviceCommand = enDeviceCommand;
            _bWriteDevices = bWrite;
            _sDeviceFailedFormat = sFailedFormat;
            Progress.Start(sProgressText);
            Progress.RangeStart(0, 100, _InstrumentList.InstrumentItems.Length);
            ChangeState(enumMethodState.WaitResponse);
            _iCurrentDeviceIndex = -1;
            RequestNextDevice();
        }

        /// <summary>
        /// For Handle_ResponseState: takes the answer for the current device and asks the next.
        /// </summary>
        protected void HandleDeviceResponse()
        {
            InstrumentItemType item = _InstrumentList.InstrumentItems[_iCurrentDeviceIndex];
            if (ComSuccess)
            {
                if (!_bWriteDevices)
                {
                    StoreDeviceValues(item, true);
                }
            }
            else if (!_bWriteDevices && ResponseCode != 0)
            {
                // The gateway answered but has no values for the device.
                StoreDeviceValues(item, false);
                Db.CurrentResponseCodeMessage = null;
            }
            else
            {
                UserMessage(MergeLangs(string.Format(_sDeviceFailedFormat, item.LongTag), ComErrorText()));
                MethodExecStatus = Types.eMethodExecStatus.Error;
                RunNewState(enumMethodState.Final);
                return;
            }
            Progress.RangeStep();
            RequestNextDevice();
        }

        /// <summary>
        /// Reading: the answer just received for the device into the item (bHasValues), or no
        /// values (the gateway refused the device).
        /// </summary>
        protected virtual void StoreDeviceValues(InstrumentItemType item, bool bHasValues)
        {
        }

        /// <summary>
        /// Writing: whether the item holds values to write.
        /// </summary>
        protected virtual bool IsDeviceToWrite(InstrumentItemType item)
        {
            return true;
        }

        /// <summary>
        /// Writing: sets the item's values into the command's variables.
        /// </summary>
        protected virtual void SetDeviceValues(InstrumentItemType item)
        {
        }

        /// <summary>
        /// Sends the command for the next device after the current one; after the last device the
        /// list is written (reading) and the method ends.
        /// </summary>
        private void RequestNextDevice()
        {
            while (++_iCurrentDeviceIndex < _InstrumentList.InstrumentItems.Length)
            {
                InstrumentItemType item = _InstrumentList.InstrumentItems[_iCurrentDeviceIndex];
                if (item.IOCard != _ciGatewayIoCard && (!_bWriteDevices || IsDeviceToWrite(item)))
                {
                    SetValue(TOnOfflineIndex, enumTLO.var_device_longaddress, UniqueId(item));
                    if (_bWriteDevices)
                    {
                        SetDeviceValues(item);
                    }
                    AddMethodTransaction(CConsts.GetEnumDescription(_enDeviceCommand), null, _bWriteDevices);
                    return;
                }
                if (_bWriteDevices)
                {
                    Progress.RangeStep();
                }
            }
            if (!_bWriteDevices)
            {
                WriteList();
            }
            RunNewState(enumMethodState.Final);
        }
        #endregion
    }
}
