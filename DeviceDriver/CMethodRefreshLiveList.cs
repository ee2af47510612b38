using System;
using System.Xml;
using SDKTYPELIBLib;

namespace DeviceDriver 
{
    /// <summary>
    /// Reads all Sub Device variables
    /// </summary>
    internal class CMethodRefreshLiveList : CMethodBase
    {
        //******************************
        //* Method states
        //******************************
        #region enumMethodState
        /// <summary>
        /// Possible states of the method
        /// </summary>
        private enum enumMethodState
        {
            /// <summary>
            /// Method not running
            /// </summary>
            Idle,
            /// <summary>
            /// Start of refresh live list method
            /// </summary>
            RefreshLiveListStart,
            /// <summary>
            /// waiting for the online connection
            /// </summary>
            WaitForOnlineConnected,
            /// <summary>
            /// waiting for (maybe) sub device modbus base address read
            /// </summary>
            WaitSubDeviceModbusRead,
            /// <summary>
            /// waiting for read sub device entry response
            /// </summary>
            WaitSubDeviceEntry,
            /// <summary>
            /// waiting for command 0 response
            /// </summary>
            WaitSubDeviceCommand0,
            /// <summary>
            /// End of method 
            /// </summary>
            Final
        }
        #endregion

        //******************************
        //* Defines
        //******************************
        #region Defines
        /// <summary>
        /// name of xml base element
        /// </summary>
        private const string _cstrELEMENT_DEVICES = "Devices";
        /// <summary>
        /// name of xml subl element
        /// </summary>
        private const string _cstrELEMENT_DEVICE = "Device";
        /// <summary>
        /// name of id attribute
        /// </summary>
        private const string _cstrATTR_ID = "id";
        /// <summary>
        /// name of manufacturerid attribute
        /// </summary>
        private const string _cstrATTR_MANUFACTURERID = "manufacturerid";
        /// <summary>
        /// name of manufacturer attribute
        /// </summary>
        private const string _cstrATTR_MANUFACTURER = "manufacturer";
        /// <summary>
        /// name of deviceid attribute
        /// </summary>
        private const string _cstrATTR_DEVICEID = "deviceid";
        /// <summary>
        /// name of devicetype attribute
        /// </summary>
        private const string _cstrATTR_DEVICETYPE = "devicetype";
        /// <summary>
        /// name of commandrevision attribute
        /// </summary>
        private const string _cstrATTR_CMDREV = "commandrevision";
        /// <summary>
        /// name of device attribute
        /// </summary>
        private const string _cstrATTR_DEVICE = "device";
        /// <summary>
        /// name of uniqueid attribute
        /// </summary>
        private const string _cstrATTR_UNIQUEID = "uniqueid";
        /// <summary>
        /// name of channel attribute
        /// </summary>
        private const string _cstrATTR_CHANNEL = "channel";
        /// <summary>
        /// name of iocard attribute
        /// </summary>
        private const string _cstrATTR_IOCARD = "iocard";
        /// <summary>
        /// name of longaddress attribute
        /// </summary>
        private const string _cstrATTR_LONGADDRESS = "longaddress";
        /// <summary>
        /// name of devicerevisionlevel attribute
        /// </summary>
        private const string _cstrATTR_DEVICEREVISIONLEVEL = "devicerevisionlevel";
        /// <summary>
        /// name of softwarerevisionlevel attribute
        /// </summary>
        private const string _cstrATTR_SOFTWAREREVISIONLEVEL = "softwarerevisionlevel";
        /// <summary>
        /// name of hardwarerevisionlevel attribute
        /// </summary>
        private const string _cstrATTR_HARDWAREREVISIONLEVEL = "hardwarerevisionlevel";
        /// <summary>
        /// name of physicalsignalingcode attribute
        /// </summary>
        private const string _cstrATTR_PHYSICALSIGNALINGCODE = "physicalsignalingcode";
        /// <summary>
        /// name of address attribute
        /// </summary>
        private const string _cstrATTR_ADDRESS = "address";
        /// <summary>
        /// name of tag attribute
        /// </summary>
        private const string _cstrATTR_TAG = "tag";
        /// <summary>
        /// name of state attribute
        /// </summary>
        private const string _cstrATTR_STATE = "state";
        /// <summary>
        /// name of new tag attribute
        /// </summary>
        private const string _cstrATTR_NEWTAG = "newTag";
        /// <summary>
        /// name of new address attribute
        /// </summary>
        private const string _cstrATTR_NEWADDRESS = "newAddress";
        /// <summary>
        /// name of new modbus base address attribute
        /// </summary>
        private const string _cstrATTR_MODBUSBASEADDRESS = "modbusBaseAddress";
        /// <summary>
        /// state ok
        /// </summary>
        private const string _cstr_STATE_OK = "ok";
        /// <summary>
        /// state transient
        /// </summary>
        private const string _cstr_STATE_TRANSIENT = "transient";
        /// <summary>
        /// no hart communication
        /// </summary>
        private const string _cstr_STATE_NO_HART_COMMUNICATION = "noHARTcommunication";
        /// <summary>
        /// no communication
        /// </summary>
        private const string _cstr_STATE_NOCOMMUNICATION = "nocommunication";
        /// <summary>
        /// name of .ini file
        /// </summary>
        private const string _cstrIniFileName = "whagwconfig.ini";
        /// <summary>
        /// milliseconds in one second
        /// </summary>
        private const int _ciOneSecond = 1000;
        /// <summary>
        /// Max. number of attempts to connect the DTM to the device (every second)
        /// </summary>
        private const int _ciConnectRetries = 20;
        #endregion
        //******************************
        //* Variables
        //******************************
        #region Variables
        /// <summary>
        /// current state of method
        /// </summary>
        private enumMethodState _enState = enumMethodState.Idle;
        /// <summary>
        /// xml device data object
        /// </summary>
        private XmlDocument m_XmlDeviceData = null;
        /// <summary>
        /// xml devices sub object
        /// </summary>
        private XmlElement m_XmlDevices = null;
        /// <summary>
        /// current read sub device index
        /// </summary>
        private int m_CurrentSubDeviceIndex = 0;
        /// <summary>
        /// data base of ini file dscription
        /// </summary>
        private IniFile.CIniFileDataBase m_IniFileDataBase = null;
        /// <summary>
        /// method lists by call
        /// </summary>
        private enumTLO m_Method = enumTLO.empty;
        #region Rev 18 changes
        /// <summary>
        /// Timer for D and W
        /// </summary>
        private System.Threading.Timer _waitTimer = null;
        /// <summary>
        /// checks if device is online for X seconds
        /// </summary>
        private int _iConnectRetriesToGo = _ciConnectRetries;
        #endregion
        #endregion
        //******************************
        //* Public methods
        //******************************
        #region public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attrid">Method attribute identifier</param>
        /// <param name="db">reference to data base</param>
        /// <param name="progress">reference to progress object</param>
        /// <param name="callBack">method execution call back</param>
        /// <param name="method">method list is called by</param>
        public CMethodRefreshLiveList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack, enumTLO method) : 
            base(attrid, db, progress, callBack) 
        {
            // The list kind chosen here decides the start index, whether a modbus read precedes
            // each entry, whether command 0 is read, which entries are filtered out and which
            // variable receives the XML.
            m_Method = method;
        }
        #endregion
        //******************************
        //* Base clas implementation
        //******************************
        #region CMethodBase implementation
        /// <summary>
        /// Handler for method start
        /// </summary>
        protected override void Handle_Start()
        {
            // Runs the start state at once instead of waiting for a transaction callback.
            RunNewState(enumMethodState.RefreshLiveListStart);
        }
        /// <summary>
        /// Main method handler
        /// </summary>
        /// <returns>execution status, false if an error occured</returns>
        protected override bool Handle_ExecuteState()
        {
            bool res = true;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    // Reporting false while idle makes RunNewState or the timer callback end the
                    // method with a fatal error.
                    res = false;
                    break;
                //***********************************
                case enumMethodState.RefreshLiveListStart:
                    // if state can not be suuccessfully reached, this method ends here in worst case, so no endless loop can occure here. 
                    if (m_Method == enumTLO.method_refresh_scan_list && Db.ConnectionStatus != SDKTYPELIBLib.enumSDKConnectionState.enOnline &&
                        _iConnectRetriesToGo > 0)
                    {

                        // The counter is reloaded on every pass through this branch, so each trip
                        // into the wait state gets the full 20 attempts.
                        _iConnectRetriesToGo = _ciConnectRetries;
                        // #9 show progress
                        Progress.Start("DTM connects to device. Please wait ...");
                        // One progress slice per connect attempt, 20 in total at one second each.
                        Progress.RangeStart(0, _ciConnectRetries, _ciConnectRetries);
                        Progress.RangeStep();

                        // Only the scan list insists on an online connection; the live list and
                        // shadow list go straight to reading.
                        RunNewState(enumMethodState.WaitForOnlineConnected);
                    }
                    else
                    {
                        // A fresh document per run, so entries from an earlier run never carry
                        // over.
                        XmlInitDeviceData();
                        // #9 show progress
                        Progress.Start("Reading live list. Please wait...");
                        // 255 steps are spread over a range of 100, one step per sub device entry
                        // read.
                        Progress.RangeStart(0, 100, 255); // #45 behavior in connect dialg is with less than 100 slices.
                        Progress.RangeStep();

                        // first entry to read for live list is entry with index 1
                        if (m_Method == enumTLO.method_refresh_live_list ||
                            m_Method == enumTLO.method_read_shadowlist)
                        {
                            // Entry 0 is skipped for the live list and the shadow list.
                            m_CurrentSubDeviceIndex = 1;
                        }
                        // first entry to read for scan list is entry with index 0
                        else
                        {
                            m_CurrentSubDeviceIndex = 0;
                        }
                        // The index has to be written before the transaction is queued, because
                        // the read is addressed by it.
                        SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_index, m_CurrentSubDeviceIndex);

                        // read result has the type var_sub_device_modbus_base_address
                        if (m_Method == enumTLO.method_read_shadowlist)
                        {
                            // For the shadow list the modbus base address comes first, and only
                            // after it the extended unique id.
                            ChangeState(enumMethodState.WaitSubDeviceModbusRead);
                        }
                        else
                        {
                            ChangeState(enumMethodState.WaitSubDeviceEntry);
                        }

                        // Trigger reading data
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null);
                    }
                    break;
                //***********************************
                case enumMethodState.WaitForOnlineConnected: 
                    // Reached from the timer callback about once a second until the gateway is
                    // online or the retries run out.
                    if (Db.ConnectionStatus != SDKTYPELIBLib.enumSDKConnectionState.enOnline)
                    {
                        // With 20 retries this gives at most 19 more connection requests before
                        // the method moves on regardless.
                        if (--_iConnectRetriesToGo > 0)
                        {
                            // next second
                            Progress.RangeStep();

                            // retry
                            ((ISDKOnlineRequest)Db.SDKManager).RequestOnlineConnection(Db.ModuleID, true, null);
                            // Waiting-to-waiting is allowed by ChangeState, so the timer can
                            // re-enter this state repeatedly.
                            ChangeState(enumMethodState.WaitForOnlineConnected); //stay at this state till we are online
 
                            // start timer for retry for a second
                            if (_waitTimer == null)
                            {
                                // Created only once; later passes reuse the same periodic timer
                                // instead of stacking new ones.
                                _waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnResetWait),
                                                        null, _ciOneSecond, _ciOneSecond);
                            }
                            break;
                        }
                    }

                    // Reached when the gateway is online or the retries are used up; the timer
                    // must stop so it no longer drives this state.
                    if (_waitTimer != null)
                    {
                        // disable timer
                        _waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                        _waitTimer.Dispose();

                        _waitTimer = null;
                    }

                    // The start state runs again; with the counter at 0 it skips the connect
                    // branch and reads whatever is reachable.
                    RunNewState(enumMethodState.RefreshLiveListStart);

                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceModbusRead:
                    // Any failed read ends the list here, so a gap in the entries closes the list
                    // and keeps what has been collected so far.
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    else
                    {
                        // read result has the type var_sub_device_extendeduniqueid
                        ChangeState(enumMethodState.WaitSubDeviceEntry);

                        // Trigger read of subdevice entry
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_extendeduniqueid), null);
                    }
                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceEntry:
                    // A failed entry read is how the walk through the indices ends, and no entry
                    // is added for that index.
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    // method is scan list and channel bits are 0: read command 0 data of the sub device
                    else if (m_Method == enumTLO.method_refresh_scan_list &&
                        (GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_channel, 0) & 0x07) == 0x0)
                        
                        {
                        // set constants for command 0 here. Do not use the enumTLO.var_sub_device_preamble_count constant because this device
                        // neeeds 5 bytes preamble. Otherwise we do not receive a response for command 0 
                        SetCommand0Constants();
                        // The entry is added only after the command 0 reply, and then the revision
                        // attributes are filled in.
                        ChangeState(enumMethodState.WaitSubDeviceCommand0);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_cmd_0_hart_4_response_data), null);
                    }
                    else
                    {
                        // No command 0 here, so the revision attributes stay out of this entry.
                        XmlAddSubDevice(false);

                        // next sub device entry
                        m_CurrentSubDeviceIndex++;

                        // #9 show progress
                        Progress.RangeStep();
                        // The new index must be set before the next read is queued.
                        SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_index, m_CurrentSubDeviceIndex);

                        // The live and scan lists stay in this state and handle the next entry
                        // reply here.
                        if (m_Method == enumTLO.method_read_shadowlist)
                        {
                            ChangeState(enumMethodState.WaitSubDeviceModbusRead);
                        }
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null); // read result has the type var_sub_device_modbus_base_address
                    }
                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceCommand0:
                    // A failed command 0 still adds the entry, just without the revision
                    // attributes, so the walk is not cut short.
                    XmlAddSubDevice(ComSuccess);

                    // next subdevice entry
                    m_CurrentSubDeviceIndex++;

                    // #9 show progress
                    Progress.RangeStep();
                    SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_index, m_CurrentSubDeviceIndex);

                    // For the scan list the next entry reply always comes back to the entry state,
                    // even with no modbus step.
                    ChangeState(enumMethodState.WaitSubDeviceEntry);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null);  // read result has the type var_sub_device_modbus_base_address
                    break;
                //***********************************
                case enumMethodState.Final:
                    // The result is stored before the callers are told the method has finished.
                    XmlUpdateDeviceVariable();

                    // #9 hide progress
                    Progress.Stop();

                    MethodExecutionFinished();
                    // Going back to Idle lets the same object be started again.
                    ChangeState(enumMethodState.Idle);
                    break;
                //***********************************
                default:
                    res = false;
                    break;
            }
            return res;
        }
        #endregion
        //******************************
        //* Command 0 handling
        //******************************
        #region Command 0
        /// <summary>
        /// Set the method command constants for command 0.
        /// These constants are sent with command 0 to the gateway and are not given from the device descption tables.
        /// The long address is the one of the entry just read.
        /// </summary>
        private void SetCommand0Constants()
        {
            // Sent with the command 0 request through the gateway; these values overwrite whatever
            // the shared variables held before.
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_expanded_device_type_code, (UInt16)GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_devicetype));
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_id, GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_deviceid));
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_preamble_count, (byte)5);
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_delimiter, (byte)130);
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_command, (byte)0);
            SetValue(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_byte_count, (byte)0);
        }
        #endregion
        //******************************
        //* XML handling
        //******************************
        #region XML Handling
        /// <summary>
        /// Initialize xml result
        /// </summary>
        private void XmlInitDeviceData()
        {
            // control if data base can be open
            if (m_IniFileDataBase == null)
            {
                // Opened only once per object and kept across runs; an earlier failed open is not
                // retried while the field stays null.
                m_IniFileDataBase = new IniFile.CIniFileDataBase(
                    Db.SDKManager.DDInformation.DataPath + System.IO.Path.DirectorySeparatorChar + _cstrIniFileName );
            }

            m_XmlDeviceData = new XmlDocument();
            // Empty encoding and standalone values leave those attributes out of the declaration.
            m_XmlDeviceData.AppendChild(m_XmlDeviceData.CreateXmlDeclaration("1.0", "", ""));
            m_XmlDevices = m_XmlDeviceData.CreateElement(_cstrELEMENT_DEVICES);
            m_XmlDeviceData.AppendChild(m_XmlDevices);
        }
        /// <summary>
        /// Add one sub device entry
        /// </summary>
        private void XmlAddSubDevice(bool addCommand0Info)
        {
            // Builds one Device element from the variables last read and appends it only if the
            // filters below let it through.
            XmlElement xmlDev = null;
            string address = "";
            byte[] bArr = null;
            uint varUInt = 0;
            uint manufacturerId = 0;
            uint channel = 0;
            string manufacturerString = "";
            IniFile.CIniFileDeviceType dknDev = null;
            uint devicetype = 0;
            uint iocardType = 0;
            bool add = true;

            // long address
            bArr = GetValueByteArray(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_devicetype);
            // The long address is 2 device type bytes plus 3 device id bytes in hex, for example
            // 00 1A and 01 02 03 give "001A010203". Both arrays must hold at least that many
            // bytes.
            address += bArr[0].ToString("X2");
            address += bArr[1].ToString("X2");

            bArr = GetValueByteArray(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_deviceid);
            address += bArr[0].ToString("X2");
            address += bArr[1].ToString("X2");
            address += bArr[2].ToString("X2");

            // create device entry
            xmlDev = m_XmlDeviceData.CreateElement(_cstrELEMENT_DEVICE);

            // identifier .. index
            xmlDev.SetAttribute(_cstrATTR_ID, m_CurrentSubDeviceIndex.ToString());

            iocardType = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_iocard, 0);
            channel = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_channel, 0);

            // I/O card type 251 skips the status decoding, so the state attribute is left out and
            // the channel stays unmasked.
            if (iocardType != 251)
            {
                // Bits 1 and 2 carry the communication state; 0x06 gives "nocommunication".
                switch (channel & 0x06)
                {
                    case 0x00:
                        xmlDev.SetAttribute(_cstrATTR_STATE, _cstr_STATE_OK);
                        break;
                    case 0x02:
                        xmlDev.SetAttribute(_cstrATTR_STATE, _cstr_STATE_NO_HART_COMMUNICATION);
                        // Only the shadow list keeps entries that are not ok; the live and scan
                        // lists drop them.
                        if (m_Method == enumTLO.method_refresh_scan_list || 
                            m_Method == enumTLO.method_refresh_live_list )
                        {
                            add = false; // #25
                        }
                        break;
                    case 0x04:
                        xmlDev.SetAttribute(_cstrATTR_STATE, _cstr_STATE_TRANSIENT);
                        if (m_Method == enumTLO.method_refresh_scan_list ||
                            m_Method == enumTLO.method_refresh_live_list)
                        {
                            add = false; // #25
                        }
                        break;
                    default:
                        xmlDev.SetAttribute(_cstrATTR_STATE, _cstr_STATE_NOCOMMUNICATION);
                        if (m_Method == enumTLO.method_refresh_scan_list ||
                            m_Method == enumTLO.method_refresh_live_list)
                        {
                            add = false;
                        }
                        break;
                }
                // From here on only bit 0 is kept as the channel number.
                channel &= 0x01;
            }
            if (add)
            {
                if (m_Method == enumTLO.method_refresh_scan_list ||
                    m_Method == enumTLO.method_refresh_live_list)
                { // #25  
                    // The live and scan lists keep only channel 0; for card type 251 this compares
                    // the whole raw channel value.
                    if (channel > 0) 
                    {
                        add = false;
                    }
                }
            }

            if (add)
            { // #25  
                xmlDev.SetAttribute(_cstrATTR_CHANNEL, channel.ToString());
                xmlDev.SetAttribute(_cstrATTR_IOCARD, iocardType.ToString());

                // manufacturer identification code
                manufacturerId = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_manufacturer, 0);
                // Hex with four digits, for example 26 becomes "001A".
                xmlDev.SetAttribute(_cstrATTR_MANUFACTURERID, manufacturerId.ToString("X04"));

                // device ID
                varUInt = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_deviceid, 0);
                xmlDev.SetAttribute(_cstrATTR_DEVICEID, varUInt.ToString());

                // device type
                devicetype = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_devicetype, 0);
                xmlDev.SetAttribute(_cstrATTR_DEVICETYPE, devicetype.ToString("X04"));

 
                if (m_Method == enumTLO.method_read_shadowlist)
                {
                    // unique id
                    xmlDev.SetAttribute(_cstrATTR_UNIQUEID, GetValueString(Types.eOnOfflineIdx.enOnline,
                        enumTLO.var_sub_device_extendeduniqueid, ""));
                }

                // command revision
                varUInt = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_commandrevision, 0);

                // #59  
                xmlDev.SetAttribute(_cstrATTR_CMDREV, varUInt.ToString());

                // get manufacturer and device name from inifile
                if (m_IniFileDataBase != null)
                {
                    // An empty name means it is not in the ini file, and then the attribute is
                    // left out.
                    manufacturerString = m_IniFileDataBase.Name(manufacturerId);
                    if (manufacturerString != "")
                    {
                        xmlDev.SetAttribute(_cstrATTR_MANUFACTURER, manufacturerString);
                    }

                    // The device name is looked up only when the manufacturer id is nonzero.
                    if (manufacturerId != 0)
                    { // #25  
                        // device name from ini file
                        dknDev = m_IniFileDataBase.DeviceData(manufacturerId, devicetype);

                        if (dknDev != null)
                        {
                            xmlDev.SetAttribute(_cstrATTR_DEVICE, dknDev.Description);
                        }
                    }
                }

                xmlDev.SetAttribute(_cstrATTR_LONGADDRESS, address);
                // add tag
                xmlDev.SetAttribute(_cstrATTR_TAG, GetValueString(Types.eOnOfflineIdx.enOnline,
                    enumTLO.var_sub_device_longtag, ""));

                // add modbus base address
                varUInt = GetValueUInt(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_modbus_base_address, 0);

                // #59  
                xmlDev.SetAttribute(_cstrATTR_MODBUSBASEADDRESS, varUInt.ToString());

                // add command 0 data
                if (addCommand0Info)
                {
                    byte[] baCmd0 = GetValueByteArray(Types.eOnOfflineIdx.enOnline, enumTLO.var_sub_device_cmd_0_hart_4_response_data);
                    // Byte 0 is the response code, and bytes 7 to 9 are read only when the array
                    // holds at least ten bytes.
                    if (baCmd0 != null && baCmd0.Length > 9 && baCmd0[0] == 0) // rsp code = success
                    {
                        xmlDev.SetAttribute(_cstrATTR_DEVICEREVISIONLEVEL, baCmd0[7].ToString());
                        xmlDev.SetAttribute(_cstrATTR_SOFTWAREREVISIONLEVEL, baCmd0[8].ToString());
                        // The upper five bits of byte 9 give the hardware revision and the lower
                        // three the signaling code, for example 0x2B gives 5 and 3.
                        xmlDev.SetAttribute(_cstrATTR_HARDWAREREVISIONLEVEL, (baCmd0[9] >> 3).ToString());
                        xmlDev.SetAttribute(_cstrATTR_PHYSICALSIGNALINGCODE, (baCmd0[9] & 0x07).ToString());
                    }
                }
                // append to current list
                m_XmlDevices.AppendChild(xmlDev);
            }
        }
        /// <summary>
        /// Update sub device entry variable
        /// </summary>
        private void XmlUpdateDeviceVariable()
        {
            // Each list kind writes to its own variable.
            switch (m_Method)
            {
                case enumTLO.method_refresh_live_list:
                    // write XML xml sub results
                    SetMenuItemValue(Types.eOnOfflineIdx.enOffline, enumTLO.var_sub_device_read_live_data, m_XmlDeviceData.InnerXml);
                    break;
                case enumTLO.method_refresh_scan_list:
                    // write XML xml sub results
                    SetMenuItemValue(Types.eOnOfflineIdx.enOffline, enumTLO.var_sub_device_read_scan_data, m_XmlDeviceData.InnerXml);
                    break;
                case enumTLO.method_read_shadowlist:
                    SetMenuItemValue(Types.eOnOfflineIdx.enOffline, enumTLO.var_shadowlist, m_XmlDeviceData.InnerXml);
                    break;
                default:
                    // write XML xml sub results
                    SetMenuItemValue(Types.eOnOfflineIdx.enOffline, enumTLO.var_sub_device_read_device_data, m_XmlDeviceData.InnerXml);
                    break;
            }
            // Releases the document; a later run rebuilds it through the start state.
            m_XmlDeviceData = null;
            m_XmlDevices = null;
        }
        #endregion

        //******************************
        //* Method Handling
        //******************************
        #region Method Handling
        /// <summary>
        /// Run state machine of method
        /// </summary>
        /// <param name="newState">requested new state</param>
        private void RunNewState(enumMethodState newState)
        {
            // A transition ChangeState refuses, or a state that returns false, ends the method as
            // a fatal error.
            bool ok = false;

            ok = ChangeState(newState);
            if (ok)
            {
                ok = ExecuteState();
            }
            if (!ok)
            {
                MethodExecStatus = Types.eMethodExecStatus.enMeStExeFatalError;
                MethodExecutionFinished();
            }
        }
        /// <summary>
        /// Change internal state of method
        /// </summary>
        /// <param name="newState">state variable with requested new state</param>
        /// <returns>false if the state transition is not applicable</returns>
        private bool ChangeState(enumMethodState newState)
        {
            bool applicable = false;
            switch (_enState)
            {
                //***********************************
                case enumMethodState.Idle:
                    if (newState == enumMethodState.RefreshLiveListStart ||
                        newState == enumMethodState.Final)
                    {
                        applicable = true;
                    }
                    break;
                //***********************************
                case enumMethodState.RefreshLiveListStart:
                    switch (newState)
                    {
                        case enumMethodState.WaitForOnlineConnected:
                        case enumMethodState.WaitSubDeviceModbusRead:
                        case enumMethodState.WaitSubDeviceEntry:
                        case enumMethodState.Final:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.WaitForOnlineConnected:
                    switch (newState)
                    {
                        case enumMethodState.RefreshLiveListStart:
                        case enumMethodState.WaitForOnlineConnected:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceModbusRead:
                    switch (newState)
                    {
                        case enumMethodState.WaitSubDeviceEntry:
                        case enumMethodState.Final:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceEntry:
                    switch (newState)
                    {
                        case enumMethodState.WaitSubDeviceModbusRead:
                        case enumMethodState.WaitSubDeviceCommand0:
                        case enumMethodState.Final:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.WaitSubDeviceCommand0:
                        // Command 0 can only lead back to the entry state, so the Final path has
                        // to go through it.
                        applicable = (newState == enumMethodState.WaitSubDeviceEntry);
                    break;
                //***********************************
                //***********************************
                //***********************************
                //***********************************
                case enumMethodState.Final:
                    applicable = (newState == enumMethodState.Idle);
                    break;
                //***********************************
                default:
                    break;
            }
            if (applicable)
            {
                _enState = newState;
            }
            else
            {
                // unexpected state while idle or final reached => request ends
                _enState = enumMethodState.Final;
            }
            return applicable;
        }
        #region Rev 18 changes
        /// <summary>
        /// Timer method for D and W
        /// </summary>
        /// <param name="sender">caller of timer</param>
        protected void OnResetWait(object sender)
        {
            // Runs on a thread pool thread on every timer tick, separate from the transaction
            // callbacks.
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.enMeStExeFatalError;
                MethodExecutionFinished();
            }
        }
        #endregion
        #endregion
    }
}
