/*
 * Builds the gateway's instrument list by walking its sub-device entries one transaction at a
 * time, then serializes the list to XML and stores it as var_instrument_item_list. Handle_Start
 * enters Start, which skips simulated connections and opens the ini data file; if the connection
 * is not yet online, OnConnectWait polls it once a second for up to 60 ticks. IsOnline resets the
 * entry index and queues the first read, and WaitSubDeviceEntry adds one item per reply until the
 * walk ends. For one attribute, a second pass in WaitSubDeviceCommand0 reads command 0 from each
 * selected wireless device to fill its revision fields. Final writes the list, stops progress and
 * returns to Idle, with ChangeState guarding every move.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using SDKTYPELIBLib;

namespace DeviceDriver
{
    class CmethodReadInstrumentList : CMethodBase
    {
        /// <summary>
        /// States of the read; the legal moves between them are listed in ChangeState.
        /// </summary>
        private enum enumMethodState
        {
            Idle,
            Start,
            IsOnline,
                WaitSubDeviceEntry,
                WaitSubDeviceCommand0,
            Final
        }
        /// <summary>
        /// Current state, changed only through ChangeState.
        /// </summary>
        private enumMethodState _enState = enumMethodState.Idle;

        /// <summary>
        /// Name of the ini file, looked up in the SDK data path, that supplies manufacturer names
        /// and device type descriptions to CreateInstrumentItem.
        /// </summary>
        private const string _cstrIniFileName = "whagwconfig.ini";
        private const int _ciOneSecond = 1000;
        /// <summary>
        /// Number of one-second timer ticks OnConnectWait waits for the connection before it gives
        /// up.
        /// </summary>
        private const int _ciConnectTimeout = 60;

        /// <summary>
        /// Holds the entry number during the entry walk. After it is reset to 0, it holds the
        /// position in InstrumentItems of the device whose command 0 reply is pending.
        /// </summary>
        private int m_CurrentSubDeviceIndex = 0;

        /// <summary>
        /// Ticks left while waiting to connect; set to the timeout in Start and counted down by
        /// OnConnectWait.
        /// </summary>
        private int _iWaitConnect = 0;
        private System.Threading.Timer _waitTimer = null;

        /// <summary>
        /// List being built; IsOnline creates it anew, so items from an earlier run are dropped.
        /// </summary>
        private ZenbeFen.Wgw.Pf.Serializable.InstrumentItemListExtend _InstrumentList = null;
        /// <summary>
        /// Created on the first Start and kept for later runs; CreateInstrumentItem skips the ini
        /// lookups while it is null.
        /// </summary>
        private IniFile.CIniFileDataBase _IniFileDataBase = null;

        public CmethodReadInstrumentList(Int32 attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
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
                    {
                        bRetVal = false;
                        break;
                    }

                case enumMethodState.Start:
                    {
                        // Do not run this if the DP is simulate mode.
                        if (Db.ConnectionStatus == SDKTYPELIBLib.enumSDKConnectionState.SDKConnectionState_Simulated)
                        {
                            Progress.Stop();
                            MethodExecutionFinished();
                            ChangeState(enumMethodState.Idle);
                        }
                        else
                        {
                            Progress.Start("Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。");
                            Progress.RangeStart(0, 100, 255);
                            Progress.RangeStep();

                            if (_IniFileDataBase == null)
                            {
                                // The path is the SDK data path, then the directory separator,
                                // then the ini file name.
                                _IniFileDataBase = new IniFile.CIniFileDataBase(Db.SDKManager.DDInformation.DataPath + System.IO.Path.DirectorySeparatorChar + _cstrIniFileName);
                            }

                            if (Db.ConnectionStatus == SDKTYPELIBLib.enumSDKConnectionState.SDKConnectionState_Online)
                            {
                                // Already online, so the entry walk starts without waiting.
                                RunNewState(enumMethodState.IsOnline);
                            }
                            else
                            {
                                // The state moves to IsOnline without running it; OnConnectWait
                                // runs it later, once the connection is up or the wait runs out.
                                // The timer first fires after one second and then every second.
                                ChangeState(enumMethodState.IsOnline);

                                _iWaitConnect = _ciConnectTimeout;
                                //// wait for the unit to connect.
                                _waitTimer = new System.Threading.Timer(new TimerCallback(OnConnectWait), null, _ciOneSecond, _ciOneSecond);
                            }
                        }
                        break;
                    }

                case enumMethodState.IsOnline:
                    {
                        // Stop if the connection is gone.
                        if (Db.ConnectionStatus != SDKTYPELIBLib.enumSDKConnectionState.SDKConnectionState_Online)
                        {
                            Progress.Stop();
                            MethodExecutionFinished();
                            ChangeState(enumMethodState.Idle);
                        }
                        else
                        {
                            Progress.RangeStart(0, 100, 255);

                            m_CurrentSubDeviceIndex = 0;// start list from first entry
                            // The entry index is written to the online value before each request,
                            // so the transaction reads that entry; entry 0 is read first.
                            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_index, m_CurrentSubDeviceIndex);              
                            _InstrumentList = new ZenbeFen.Wgw.Pf.Serializable.InstrumentItemListExtend();
                            // The state changes before the request is queued, so its reply is
                            // handled by WaitSubDeviceEntry.
                            ChangeState(enumMethodState.WaitSubDeviceEntry);

                            // request starting register
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null, false);
                        }
                        break;
                    }

                case enumMethodState.WaitSubDeviceEntry:
                    {
                        // A response code of 2 or a failed exchange ends the entry walk; any other
                        // successful reply means the entry at m_CurrentSubDeviceIndex was read.
                        if (this.ResponseCode == 2 || !ComSuccess)
                        {
                            // Only a run whose attribute id equals attribute 2 of
                            // method_read_instrument_list goes on to the command 0 pass; any other
                            // attribute writes the list as read.
                            if (AttrId != Db.GetTLOAttributeId(Db.GetTLOId(enumTLO.method_read_instrument_list), 2))
                            {
                                RunNewState(enumMethodState.Final);
                            }
                            else
                            {
                                // UpdateDeviceList runs before the count, so the length checked
                                // below is the length after that update.
                                _InstrumentList.UpdateDeviceList();

                                // Count of 1 means the gateway only
                                if (_InstrumentList._List.InstrumentItems.Length <= 1)
                                    RunNewState(enumMethodState.Final);
                                else
                                {// read command 0 and fill in fields about the device
                                    m_CurrentSubDeviceIndex = 0;// start at first device
                                    // Starting from 0, GetNextActiveWirelessDevice checks index 1
                                    // first, so the item at index 0 never gets a command 0 read.
                                    ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType inst = GetNextActiveWirelessDevice(ref m_CurrentSubDeviceIndex, _InstrumentList._List.InstrumentItems);
                                    if (inst == null)
                                        RunNewState(enumMethodState.Final);
                                    else
                                    {
                                        ChangeState(enumMethodState.WaitSubDeviceCommand0);
                                        // Loads the device's I/O card, channel, type code and id,
                                        // plus fixed values, into the online sub-device values
                                        // before the command 0 transaction is queued.
                                        SetActiveWirelessDevice(inst);
                                        // Read Command 0 to Modbus registers starting with modbus base address for this device
                                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_cmd_0_hart_4_response_data), null, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Each successful reply adds one item built from the values just read,
                            // then advances the index and requests the next entry. For example,
                            // entries 0, 1 and 2 read before a code-2 reply give three items.
                            _InstrumentList.AddDevice(CreateInstrumentItem());
                            m_CurrentSubDeviceIndex++;
                            Progress.RangeStep();
                            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_index, m_CurrentSubDeviceIndex);
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null, false);// run again
                        }
                        break;
                    }

                case enumMethodState.WaitSubDeviceCommand0:
                    {
                        // Fields are filled only when the reply succeeded with code 0 and its
                        // first data byte is 0; otherwise the device keeps its entry values and
                        // the walk moves on.
                        if (ResponseCode == 0 && ComSuccess)
                        {
                            // unpack the command 0
                            byte[] bData = GetValueByteArray(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_cmd_0_hart_4_response_data);
                            if (bData[0] == 0)
                            {
                                ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType inst = _InstrumentList._List.InstrumentItems[m_CurrentSubDeviceIndex];
                                inst.DeviceRevisionLevel = bData[7];
                                inst.SoftwareRevisionLevel = bData[8];
                                // Byte 9 is split in two: the top five bits go to
                                // HardwareRevisionLevel and the low three bits to
                                // PhysicalSignalingCode, e.g. 0x4A gives 9 and 2.
                                inst.HardwareRevisionLevel = (byte)(bData[9] >> 3);
                                inst.PhysicalSignalingCode = (byte)(bData[9] & 0x07);
                                // The wrapper is rebuilt around the same item list, and
                                // UpdateDeviceList runs again after each filled device.
                                _InstrumentList = new ZenbeFen.Wgw.Pf.Serializable.InstrumentItemListExtend(_InstrumentList._List);
                                _InstrumentList.UpdateDeviceList();
                            }
                        }

                        // Get the next device
                        ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType instNext = GetNextActiveWirelessDevice(ref m_CurrentSubDeviceIndex, _InstrumentList._List.InstrumentItems);
                        // The search continues from the current index, so each selected device is
                        // read at most once; when none remains, Final writes the list.
                        if (instNext == null)
                            RunNewState(enumMethodState.Final);
                        else
                        {
                            SetActiveWirelessDevice(instNext);
                            // Read Command 0 to Modbus registers starting with modbus base address for this device
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_cmd_0_hart_4_response_data), null, false);
                        }
                        break;
                    }

                case enumMethodState.Final:
                    {
                        // Final is also reached after a failed exchange in WaitSubDeviceEntry, so
                        // the entries read up to then are still written.
                        WriteList();
                        Progress.Stop();
                        MethodExecutionFinished();
                        ChangeState(enumMethodState.Idle);
                        break;
                    }


                default:
                    {
                        bRetVal = false;
                        break;
                    }
            }
            return bRetVal;
        }


        /// <summary>
        /// This method returns the next device that is in the instrument list
        /// within the subdevice.
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="instruments"></param>
        /// <returns></returns>
        private ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType GetNextActiveWirelessDevice(ref int deviceIndex, ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType[] instruments)
        {
            ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType inst = null;
            // The index is incremented before each check, so the search starts just after
            // deviceIndex and stops on the match; if nothing is found, deviceIndex ends at
            // instruments.Length and null is returned. A device qualifies when its channel is even
            // and its communication status is 0, e.g. an item left with Channel 0 and status 0 by
            // CreateInstrumentItem.
            while (++deviceIndex < instruments.Length)
            {
                ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType instOne = instruments[deviceIndex];
                if ((instOne.Channel & 1) == 0 && instOne.CommunicationStatus == 0)
                {
                    inst = instOne;
                    break;
                }
            }

            return inst;
        }

        private void SetActiveWirelessDevice(ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType instrument)
        {
            // Narrows I/O card, channel and type code to the widths these values take; the
            // preamble count, delimiter, command number and byte count are fixed.
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_iocard, (byte) instrument.IOCard);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_channel, (byte) instrument.Channel);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_preamble_count, (byte) 5);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_delimiter, (byte) 130);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_expanded_device_type_code, (UInt16) instrument.ExpandedDeviceTypeCode);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_id, instrument.DeviceId);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_command, (byte) 0);
            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_byte_count, (byte) 0);
        }
        /// <summary>
        /// Builds one list item from the online values filled by the entry read, uses
        /// m_CurrentSubDeviceIndex as its index, and adds names from the ini data when they are
        /// found.
        /// </summary>
        private ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType CreateInstrumentItem()
        {
            ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType inst = new ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType();

            inst.Index = m_CurrentSubDeviceIndex;
            inst.IOCard = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_iocard, 0);
            inst.Channel = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_channel, 0);
            inst.ManufacturerId = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_manufacturer, 0);
            inst.ExpandedDeviceTypeCode = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_devicetype, 0);
            inst.DeviceId = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_deviceid, 0);
            inst.UniversalCommandRevisionLevel = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_commandrevision, 0);
            inst.LongTag = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_longtag, string.Empty);
            inst.StartingModbusRegister = (int) GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_sub_device_modbus_base_address, 0);

            if (_IniFileDataBase != null)
            {
                IniFile.CIniFileDeviceType devInfo = null;
                string sTetemp = _IniFileDataBase.Name((UInt32)inst.ManufacturerId);
                // An empty name from the ini data leaves ManufacturerName unset.
                if (sTetemp != "")
                {
                    inst.ManufacturerName = sTetemp;
                }
                // The device type lookup is skipped for manufacturer id 0, which leaves
                // DeviceTypeName unset.
                if (inst.ManufacturerId != 0)
                    devInfo = _IniFileDataBase.DeviceData((UInt32)inst.ManufacturerId, (UInt32)inst.ExpandedDeviceTypeCode);
                if (devInfo != null)
                    inst.DeviceTypeName = devInfo.Description;
            }

            // For any I/O card except 251, the channel value carries two fields: bits 1 to 5 (mask
            // 0x3E) become CommunicationStatus and bit 0 stays as Channel. For example, 0x06 gives
            // status 6 and channel 0, while 0x01 gives status 0 and channel 1. Items on card 251
            // keep the raw channel.
            if (inst.IOCard != 251)
            {
                inst.CommunicationStatus = (UInt32) (inst.Channel & 0x3E);
                inst.Channel &= 1;
            }

            return inst;
        }

        private void WriteList()
        {
            // Update device list might change list type. Need to call it before serializing the list.
            _InstrumentList.UpdateDeviceList();
            // Serializes the inner item list, not the wrapper, into an XML string.
            XmlSerializer serializer = new XmlSerializer(typeof(ZenbeFen.Wgw.Pf.Serializable.InstrumentItemList));
            StringWriter stringWriter = new StringWriter();
            XmlWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, _InstrumentList._List);
            string data = stringWriter.ToString();
            // The XML always goes to the online value; the offline copy is written only when this
            // run's attribute is attribute 2 of method_read_instrument_list_upload.
            SetMenuItemValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_instrument_item_list, data);
            // Set local attribute.
            if (AttrId == Db.GetTLOAttributeId(Db.GetTLOId(enumTLO.method_read_instrument_list_upload), 2))
            {
                SetMenuItemValue(Types.eOnOfflineIdx.eOfflineIdx, enumTLO.var_instrument_item_list, data);
            }
        }

        /// <summary>
        /// Moves to newState and runs it at once; an illegal move or a false return from the state
        /// marks the method failed and finishes it. States call this from within
        /// Handle_ExecuteState, so one call can run several states, e.g. WaitSubDeviceEntry into
        /// Final.
        /// </summary>
        private void RunNewState(enumMethodState newState)
        {
            bool success = false;
            success = ChangeState(newState);
            if (success)
            {
                success = ExecuteState();
            }
            if (!success)
            {
                MethodExecStatus = Types.eMethodExecStatus.eMethodFailed;
                MethodExecutionFinished();
            }
        }
        /// <summary>
        /// Checks newState against the table for the current state and stores it on a legal move;
        /// otherwise it forces Final and returns false. Start and IsOnline may go back to Idle,
        /// which their early exits use. WaitSubDeviceCommand0 may only go to Final, so that pass
        /// queues each next request without changing state.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool validChange = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.Start:
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.Start:
                    switch (newState)
                    {
                        case enumMethodState.Idle:
                        case enumMethodState.IsOnline:
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.IsOnline:
                    switch (newState)
                    {
                        case enumMethodState.Idle:
                        case enumMethodState.WaitSubDeviceEntry:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.WaitSubDeviceEntry:
                    switch (newState)
                    {
                        case enumMethodState.WaitSubDeviceCommand0:
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.WaitSubDeviceCommand0:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;

                case enumMethodState.Final:
                    validChange = (newState == enumMethodState.Idle);
                    break;
            }

            if (validChange)
                _enState = newState;
            else
            {
                _enState = enumMethodState.Final;// cancel operation.
            }

            return validChange;
        }
        /// <summary>
        /// This method handles the reply after delay elapses
        /// </summary>
        protected void OnConnectWait(object sender)
        {
            // Called by the timer on a thread-pool thread once a second. The counter starts at 60,
            // so the wait ends on the 60th tick or on the first tick that finds the connection
            // online. The timer is then stopped and disposed, and the current state, IsOnline,
            // decides whether to go on or stop.
            if ((--_iWaitConnect == 0) || (Db.ConnectionStatus == SDKTYPELIBLib.enumSDKConnectionState.SDKConnectionState_Online))
            {
                _waitTimer.Change(-1, -1);
                _waitTimer.Dispose();
                ExecuteState();// keep going or abort
            }
            else if (_iWaitConnect > 0)
            {
				Progress.RangeStep(); // keep step barber pole alive
            }
        }
    }
}
