using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the gateway's white list entry by entry (command 178, from index 0 until response
    /// code 2) and marks every device of the instrument item list as on the list or not
    /// (WhiteListStatus.Active), which is what the white list screen shows. The gateway's own
    /// entry (I/O card 251) gets no status.
    /// </summary>
    internal class CMethodReadWhiteList : CMethodBase
    {
        private enum enumMethodState
        {
            Idle,
            Start,
            WaitWhiteListEntry,
            Final
        }

        private const int _ciGatewayIoCard = 251;

        private enumMethodState _enState = enumMethodState.Idle;
        private InstrumentItemList _InstrumentList = null;
        private ArrayList _WhiteList = null;
        private int _iEntryIndex = 0;

        public CMethodReadWhiteList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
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
                    // Without an instrument list there is no device to mark.
                    if (!ReadInstrumentList())
                    {
                        RunNewState(enumMethodState.Final);
                        break;
                    }
                    Progress.Start("Reading white list. Please wait...|jp|ホワイトリストの読み込み中です。 お待ちください…。");
                    Progress.RangeStart(0, 100, 255);
                    _WhiteList = new ArrayList();
                    _iEntryIndex = 0;
                    ChangeState(enumMethodState.WaitWhiteListEntry);
                    RequestEntry();
                    break;

                case enumMethodState.WaitWhiteListEntry:
                    if (ResponseCode == 2)
                    {
                        // Past the last entry: the list is complete.
                        Db.CurrentResponseCodeMessage = null;
                        MarkDevices();
                        WriteList();
                        RunNewState(enumMethodState.Final);
                    }
                    else if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Reading the white list failed:|jp|ホワイトリストの読み込みは失敗しました：", ComErrorText()));
                        MethodExecStatus = Types.eMethodExecStatus.Error;
                        RunNewState(enumMethodState.Final);
                    }
                    else
                    {
                        _WhiteList.Add(GetValueByteArray(TOnOfflineIndex, enumTLO.var_white_list_unique_id));
                        _iEntryIndex++;
                        Progress.RangeStep();
                        // The reply tells the number of entries, so the last one needs no further
                        // request.
                        if (_iEntryIndex >= (int)GetValueUInt(TOnOfflineIndex, enumTLO.var_white_list_size, 0u))
                        {
                            MarkDevices();
                            WriteList();
                            RunNewState(enumMethodState.Final);
                        }
                        else
                        {
                            RequestEntry();
                        }
                    }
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

        private void RequestEntry()
        {
            SetValue(TOnOfflineIndex, enumTLO.var_white_list_index, (ushort)_iEntryIndex);
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_white_list_size), null, false);
        }

        /// <summary>
        /// A device is on the list when its unique id (expanded device type, device id) is; the
        /// master and burst bits of the first byte don't count.
        /// </summary>
        private void MarkDevices()
        {
            foreach (InstrumentItemType item in _InstrumentList.InstrumentItems)
            {
                if (item.IOCard == _ciGatewayIoCard)
                {
                    continue;
                }
                byte[] abUniqueId = UniqueId(item);
                bool bListed = false;
                foreach (byte[] abEntry in _WhiteList)
                {
                    if (abEntry != null && abEntry.Length == 5 && (abEntry[0] & 0x3F) == (abUniqueId[0] & 0x3F) &&
                        abEntry[1] == abUniqueId[1] && abEntry[2] == abUniqueId[2] && abEntry[3] == abUniqueId[3] && abEntry[4] == abUniqueId[4])
                    {
                        bListed = true;
                        break;
                    }
                }
                item.WhiteListStatus = new WhiteListStatusType();
                item.WhiteListStatus.Active = bListed;
            }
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
                    bValid = newState == enumMethodState.WaitWhiteListEntry || newState == enumMethodState.Final;
                    break;
                case enumMethodState.WaitWhiteListEntry:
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
