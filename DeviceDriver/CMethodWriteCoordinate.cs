/*
 * Writes per-device position data to a connected device as one 54-byte command-177 request per
 * device, driven by a small state machine. Start builds the device list, either from the current
 * instrument-item XML (the download variant, after an engineering-mode guard and a list check) or
 * from the device-side coordinate XML. WriteCoordinate then packs one device per call, skipping
 * entries whose IOCard is 0, and queues the request as a method transaction. It stays in
 * WriteCoordinate, with _iDeviceIndex and _instrumentList kept in fields between calls, until
 * every device has been sent; then Final stops progress and returns to Idle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DeviceDriverAccess;
using ZenbeFen.Wgw.Pf.Serializable;
using System.Xml;
using System.Xml.Serialization;

namespace DeviceDriver
{
    class CMethodWriteCoordinate : CMethodBase
    {
        #region Klasse: Konstruktor

        public CMethodWriteCoordinate(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }
        #endregion Klasse: Konstruktor

        #region Statemachine Definition

        /// <summary>
        /// States of the write sequence; ChangeState allows only the transitions listed there, and
        /// any other request forces Final.
        /// </summary>
        enum enumMethodState
        {
            Idle = 0,
            Start,
            WriteCoordinate,
            Final
        }

        #endregion Statemachine Definition

        #region Methoden-Variablen


        /// <summary>
        /// Position of the next device to examine in _instrumentList; Start resets it to 0 and so
        /// does the end of WriteCoordinate, so a later run begins from the first device.
        /// </summary>
        private int _iDeviceIndex;
        /// <summary>
        /// Device list built in Start and read by WriteCoordinate on every later call, so it must
        /// be set before that state runs.
        /// </summary>
        private DeviceListExtend _instrumentList = null;
        /// <summary>
        /// Deserialized topology from the download variant, kept so InstrumentListCheck can
        /// validate the same data that was copied into _instrumentList.
        /// </summary>
        private InstrumentItemList _dtmTopology = null;

        private enumMethodState _enState = enumMethodState.Idle;

        #endregion Methoden-Variablen

        #region Methoden-Overrides

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.Start);
        }

        /// <summary>
        /// Returns false in Idle or an unknown state, meaning no step ran; each other state runs
        /// one step and then moves state through ChangeState or RunNewState.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            byte[] _bArray1 = new byte[4];
            byte[] _bArray2 = new byte[4];
            byte[] _bArray3 = new byte[4];
            byte[] _bArray4 = new byte[4];
            byte[] _bArray5 = new byte[32];
            byte[] _bArrayCmd177 = new byte[54];

            bool bRet = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    bRet = false;
                    break;

                case enumMethodState.Start:

                    _iDeviceIndex = 0;
                    // The download variant is refused when engineering mode is currently disabled;
                    // the method then just finishes and goes back to Idle, with no message and no
                    // writes.
                    if ((ThisMethodIs(enumTLO.method_write_coordinate_download)) &&
                        ((int)GetValueUInt(Types.eOnOfflineIdx.eCURRENT, enumTLO.var_engineering_mode) == Db.GetValue(enumTLO.en_engineering_mode_disabled)))
                    {
                        Progress.Stop();
                        MethodExecutionFinished();
                        ChangeState(enumMethodState.Idle);
                        break;
                    }
                    Progress.Start("Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。");
                    Progress.RangeStart(0, 100, 255);
                    Progress.RangeStep();

                    if (ThisMethodIs(enumTLO.method_write_coordinate_download))
                    {
                        XmlSerializer _dtmXmlSerializer = new XmlSerializer(typeof(InstrumentItemList));
                        string _InstrumentItemQueryResultXmlString = GetValueString(Types.eOnOfflineIdx.eCURRENT, enumTLO.var_instrument_item_list);
                        System.IO.StringReader _dtmInstrumentItemQueryResultStringReader = new System.IO.StringReader(_InstrumentItemQueryResultXmlString);
                        XmlTextReader _dtmInstrumentItemQueryResultXmlReader = new XmlTextReader(_dtmInstrumentItemQueryResultStringReader);
                        // A null resolver keeps the reader from fetching external resources that
                        // the XML refers to.
                        _dtmInstrumentItemQueryResultXmlReader.XmlResolver = null;
                        _dtmTopology = (InstrumentItemList)_dtmXmlSerializer.Deserialize(_dtmInstrumentItemQueryResultXmlReader);
                        // Copying comes before the check, so _instrumentList is filled even when
                        // the check below aborts the method.
                        CopyToInstrumentList(_dtmTopology);
                        _dtmInstrumentItemQueryResultXmlReader.Close();
                        _dtmInstrumentItemQueryResultStringReader.Close();
                        if (CMethodWriteShadowList.InstrumentListCheck(_dtmTopology) != true)//Check the InstrumentItem list formating
                        {
                            Progress.Stop();
                            UserMessage("Instrument List has errors. Can't write topology into the device. The process will be aborted|jp|デバイスリストにはエラーがあります。 トポロジーをデバイスに書き込むことができません。 プロセスは中断されるでしょう。");
                            MethodExecutionFinished();
                            ChangeState(enumMethodState.Idle);
                            break;
                        }
                    }
                    else // method_write_coordinates
                    {

                        XmlSerializer _dtmXmlSerializer = new XmlSerializer(typeof(DeviceList));
                        string _InstrumentItemQueryResultXmlString = GetValueString(Types.eOnOfflineIdx.eDEVICE, enumTLO.var_coordinate);
                        System.IO.StringReader _dtmInstrumentItemQueryResultStringReader = new System.IO.StringReader(_InstrumentItemQueryResultXmlString);
                        XmlTextReader _dtmInstrumentItemQueryResultXmlReader = new XmlTextReader(_dtmInstrumentItemQueryResultStringReader);
                        _dtmInstrumentItemQueryResultXmlReader.XmlResolver = null;
                        DeviceList _dtmInstumentItemToCopy = (DeviceList)_dtmXmlSerializer.Deserialize(_dtmInstrumentItemQueryResultXmlReader);
                        _instrumentList = new DeviceListExtend(_dtmInstumentItemToCopy);
                        _dtmInstrumentItemQueryResultXmlReader.Close();
                        _dtmInstrumentItemQueryResultStringReader.Close();
                    }

                    // RunNewState runs WriteCoordinate at once, so the first request is built in
                    // this same call.
                    RunNewState(enumMethodState.WriteCoordinate);

                    break;

                case enumMethodState.WriteCoordinate:

                    // Entries with IOCard 0 are never sent; for example, with IOCard values 0, 3,
                    // 0, 5 the requests go out for the second and fourth entries only.
                    while ((_iDeviceIndex < _instrumentList._DeviceList.Device.Length) && (_instrumentList._DeviceList.Device[_iDeviceIndex].IOCard == 0))//Skip MENU as the device is internal
                    {
                        _iDeviceIndex++;
                    }

                    if (_iDeviceIndex < _instrumentList._DeviceList.Device.Length)
                    {
                        // add mash ID and stationary defice flag
                        for (int i = 0; i < 5; i++) //Mash ID and stationary flag is ignored
                        {
                            _bArrayCmd177[i] = 0xFF;
                        }

                        // If the hex conversion throws, _bArray5 keeps its 32 zero bytes from the
                        // start of the call, so the tag goes out as zeros while the rest of the
                        // request is still sent.
                        try
                        {
                            _bArray5 = CAttrVarValue.ConvertStringToByteArray(_instrumentList._DeviceList.Device[_iDeviceIndex].LongTagHex);
                        }
                        catch
                        {
                        }

                        // Bytes 5 to 36 hold the 32 tag bytes; _bArray5 index 0 goes to request
                        // byte 5.
                        for (int i = 5; i < 37; i++)
                        {
                            _bArrayCmd177[i] = _bArray5[i - 5];
                        }

                        _bArrayCmd177[37] = Convert.ToByte(_instrumentList._DeviceList.Device[_iDeviceIndex].Unitscode);
                        // Each 4-byte value is copied in reverse of BitConverter's order, so on a
                        // little-endian host the most significant byte lands first: Range in 38 to
                        // 41, then X, Y and Z in 42 to 45, 46 to 49 and 50 to 53.
                        _bArray1 = BitConverter.GetBytes(_instrumentList._DeviceList.Device[_iDeviceIndex].Range);
                        _bArrayCmd177[38] = _bArray1[3];
                        _bArrayCmd177[39] = _bArray1[2];
                        _bArrayCmd177[40] = _bArray1[1];
                        _bArrayCmd177[41] = _bArray1[0];

                        // Coordinates are cast to float so each one takes exactly four bytes.
                        _bArray2 = BitConverter.GetBytes((float)_instrumentList._DeviceList.Device[_iDeviceIndex].Xcoordinate);
                        _bArrayCmd177[42] = _bArray2[3];
                        _bArrayCmd177[43] = _bArray2[2];
                        _bArrayCmd177[44] = _bArray2[1];
                        _bArrayCmd177[45] = _bArray2[0];

                        _bArray3 = BitConverter.GetBytes((float)_instrumentList._DeviceList.Device[_iDeviceIndex].Ycoordinate);
                        _bArrayCmd177[46] = _bArray3[3];
                        _bArrayCmd177[47] = _bArray3[2];
                        _bArrayCmd177[48] = _bArray3[1];
                        _bArrayCmd177[49] = _bArray3[0];

                        _bArray4 = BitConverter.GetBytes((float)_instrumentList._DeviceList.Device[_iDeviceIndex].Zcoordinate);
                        _bArrayCmd177[50] = _bArray4[3];
                        _bArrayCmd177[51] = _bArray4[2];
                        _bArrayCmd177[52] = _bArray4[1];
                        _bArrayCmd177[53] = _bArray4[0];

                        // The index moves forward before the request is queued, so the next call
                        // to this state starts from the following device.
                        _iDeviceIndex++;

                        SetValue(Types.eOnOfflineIdx.eDEVICE, enumTLO.var_request_cmd177, _bArrayCmd177);
                        // Staying in WriteCoordinate is an allowed self-transition; the next call
                        // to this state builds the next device's request.
                        ChangeState(enumMethodState.WriteCoordinate);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_request_cmd177), null, true);
                    }
                    else
                    {
                        _iDeviceIndex = 0;
                        // Resetting the index and running Final at once ends the sequence in this
                        // call; an empty list comes straight here on the first pass.
                        RunNewState(enumMethodState.Final);
                    }
                    break;

                case enumMethodState.Final:

                    Progress.Stop();
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);

                    break;

                default:
                    bRet = false;
                    break;

            }
            return bRet;
        }


        #endregion Override

        #region Methoden-Funktionen

        /// <summary>
        /// Changes state and runs the new state's step at once through ExecuteState. If the
        /// transition is refused or the step returns false, the method is marked as in its final
        /// state and finished; for example, asking for WriteCoordinate while Idle fails, leaving
        /// _enState at Final.
        /// </summary>
        private void RunNewState(enumMethodState newState)
        {
            bool success = false;

            success = ChangeState(newState);

            if (success) success = ExecuteState();

            if (!success)
            {
                MethodExecStatus = Types.eMethodExecStatus.eEXEC_STATUS_FINAL_STATE;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Checks newState against the current state's allowed targets: Idle to Start or Final,
        /// Start to Idle, WriteCoordinate or Final, WriteCoordinate to itself or Final, and Final
        /// only to Idle. An allowed change is stored and returns true; a refused one still sets
        /// _enState to Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool success = false;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.Start:
                        case enumMethodState.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumMethodState.Start:
                    switch (newState)
                    {
                        case enumMethodState.Idle:
                        case enumMethodState.WriteCoordinate:
                        case enumMethodState.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumMethodState.WriteCoordinate:
                    switch (newState)
                    {
                        case enumMethodState.WriteCoordinate:
                        case enumMethodState.Final:
                            success = true;
                            break;
                    }
                    break;


                case enumMethodState.Final:
                    switch (newState)
                    {
                        case enumMethodState.Idle:
                            success = true;
                            break;
                    }
                    break;
            }

            if (success)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.Final;
            }

            return success;
        }

        /// <summary>
        /// Builds a fresh _instrumentList from the topology, one Device per instrument item; a null
        /// topology or item array leaves the list empty, but UpdateDeviceList still runs.
        /// </summary>
        private void CopyToInstrumentList(InstrumentItemList _dtmTopology)
        {
            _instrumentList = new DeviceListExtend();
            if (_dtmTopology != null && _dtmTopology.InstrumentItems != null)
            {
                for (int i = 0; i < _dtmTopology.InstrumentItems.Length; i++)
                {
                    Device _deviceToCopy = new Device();
                    _deviceToCopy.LongTag = _dtmTopology.InstrumentItems[i].LongTag;
                    // The long address joins the type code as 4 hex digits and the device id as 6,
                    // so 0x1234 and 0xABCDEF give "1234ABCDEF".
                    _deviceToCopy.LongAddress = _dtmTopology.InstrumentItems[i].ExpandedDeviceTypeCode.ToString("X4") + _dtmTopology.InstrumentItems[i].DeviceId.ToString("X6");
                    _deviceToCopy.IOCard = _dtmTopology.InstrumentItems[i].IOCard;
                    _deviceToCopy.Channel = _dtmTopology.InstrumentItems[i].Channel;
                    _deviceToCopy.Xcoordinate = _dtmTopology.InstrumentItems[i].Xcoordinate;
                    _deviceToCopy.Ycoordinate = _dtmTopology.InstrumentItems[i].Ycoordinate;
                    _deviceToCopy.Zcoordinate = _dtmTopology.InstrumentItems[i].Zcoordinate;
                    // The tag is turned into ASCII bytes with a length argument of 32 and stored
                    // as hex text, which WriteCoordinate later converts back into the 32 tag bytes
                    // of the request.
                    _deviceToCopy.LongTagHex = CAttrVarValue.ConvertByteArrayToString(CAttrVarValue.ConvertAsciiStringToByteArray(_dtmTopology.InstrumentItems[i].LongTag, 32));
                    _instrumentList.AddDevice(_deviceToCopy);//Add a device entry
                }
            }
            _instrumentList.UpdateDeviceList();
        }

        #endregion Methoden-Funktionen

    }
}
