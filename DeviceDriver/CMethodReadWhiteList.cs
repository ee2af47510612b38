using System.Collections;
using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the gateway's white list entry by entry (command 178, from index 0 until response
    /// code 2) and marks every device of the instrument item list as on the list or not
    /// (WhiteListStatus.Active), which is what the white list screen shows. The gateway's own
    /// entry (I/O card 251) gets no status.
    /// </summary>
    internal class CMethodReadWhiteList : CMethodDeviceListBase
    {
        #region Fields
        private ArrayList _WhiteList = null;
        private int _iEntryIndex = 0;
        #endregion

        public CMethodReadWhiteList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            // Without an instrument list there is no device to mark.
            if (!ReadInstrumentList())
            {
                RunNewState(enumMethodState.Final);
                return;
            }
            Progress.Start("Reading white list. Please wait...|jp|ホワイトリストの読み込み中です。 お待ちください…。");
            Progress.RangeStart(0, 100, 255);
            _WhiteList = new ArrayList();
            _iEntryIndex = 0;
            ChangeState(enumMethodState.WaitResponse);
            RequestEntry();
        }

        protected override void Handle_ResponseState()
        {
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
        }
        #endregion

        #region White list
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
        #endregion
    }
}
