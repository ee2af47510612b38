/*
 * Holds the constants, cached attribute ids and per-run state of a state machine that executes
 * device methods, and starts at most one run at a time. Initalize stores the database, builds the
 * progress object and looks up the attribute id of every supported method and several variables
 * once, so that later dispatch compares plain integers. StartMethodExecution is called for each
 * request. While a run is active it only forwards the variable-blocker callback and rejects
 * everything else. When idle it records the attribute and callback, checks lock status and user
 * role for most methods, and passes the matching start state to RunNewState, so Initalize must run
 * before the first request.
 */
using System.Threading;
using DeviceDriverAccess;


namespace DeviceDriver
{
    public partial class CMethod : SDKTYPELIBLib.ISDKAsyncStatus
    {
        #region constants declaration

        /// <summary>
        /// Response code 0x81 (129 decimal, top bit of the byte set), named for
        /// field-device-specific responses and declared as an int rather than a byte.
        /// </summary>
        private const int
            _ciHARTFieldDeviceSpecificeResponseCode = 0x81;

        /// <summary>
        /// Float values named for the loop current zero trim (4.0) and gain trim (20.0).
        /// </summary>
        const float _cfTrimLoopZero = 4.0f;
        const float _cfTrimLoopGain = 20.0f;
        /// <summary>
        /// The two loop current mode bytes: 0x00 means disabled and 0x01 means enabled, so any
        /// other byte matches neither constant.
        /// </summary>
        const byte _cbyLoopCurrentModeDisabled = 0x00;
        const byte _cbyLoopCurrentModeEnabled = 0x01;
        const byte _cbyStartScanStart = 0x01;  //target code in Start Scan Start Command96
        /// <summary>
        /// Response code 2, named invalid selection, for comparison against a received response
        /// code byte.
        /// </summary>
        const byte _cbyRespCodeInvalidSelection = 0x02;
        /// <summary>
        /// Highest polling address, 63, kept as a byte.
        /// </summary>
        const byte _cbyLastPollingAddress = 63;
        /// <summary>
        /// Command numbers for self test (41) and device reset (42); command 41 also owns the
        /// response code table _cCmd41RspCodes further down.
        /// </summary>
        const ushort _cuiCmdSelfTest = 41;
        const ushort _cuiCmdDeviceReset = 42;
        /// <summary>
        /// Durations of 10 and 60 named for reset and firmware update retry; _ciOneSecond holds
        /// 1000, the number of milliseconds in one second.
        /// </summary>
        const int _ciResetDuration     = 10;
        const int _ciTryUpdateDuration = 60;
        const int _ciOneSecond = 1000;

        /// <summary>
        /// Join mode byte values: 0 for do not attempt and 1 for join now. _byJoinMode starts at 0,
        /// which equals the first of them.
        /// </summary>
        const byte _cbyJoinModeDontAttempt = 0;
        const byte _cbyJoinModeJoinNow = 1;

        #endregion

        #region XML node and attribute

        /// <summary>
        /// Element names Devices and Device. XML names are case-sensitive, so these strings must
        /// match the document's spelling exactly.
        /// </summary>
        const string _cstrELEMENT_DEVICES = "Devices";
        const string _cstrELEMENT_DEVICE  = "Device";

        /// <summary>
        /// Attribute names used on device elements. newTag and newAddress are camel case, unlike
        /// the rest, and must be kept exactly as written for lookups to match.
        /// </summary>
        const string _cstrATTR_ID = "id" ;
        const string _cstrATTR_MANUFACTURERID = "manufacturerid";
        const string _cstrATTR_MANUFACTURER = "manufacturer";
        const string _cstrATTR_DEVICEID = "deviceid";
        const string _cstrATTR_DEVICE = "device";
        const string _cstrATTR_NAME = "name";
        const string _cstrATTR_ADDRESS = "address";
        const string _cstrATTR_TAG = "tag";
        const string _cstrATTR_NEWTAG = "newTag";
        const string _cstrATTR_NEWADDRESS = "newAddress";
        const string _cstrATTR_CHANNEL = "channel";
        const string _cstrATTR_IOCARD = "iocard";
        const string _cstrATTR_LONGADDRESS = "longaddress";
        const string _cstrATTR_PREAMBLE = "preamble";
        /// <summary>
        /// Long address length of 5, kept beside the longaddress attribute name.
        /// </summary>
        const int _ciLongAddressLen     = 5;

        #endregion

        #region update firmware constants

        /// <summary>
        /// Flash block size of 64, internal so other types in the assembly can read it. Flash ports
        /// begin at 0x80, the same value _byCurrentFlashPort is initialised with.
        /// </summary>
        internal const byte _cbyFlashBlockSize  = 64;
        const byte _cbyFlashStartPort           = 0x80;
        /// <summary>
        /// Delay of 8000 ms, i.e. eight seconds, between closing a port and opening it again.
        /// </summary>
        const int  _ciDelayCloseToOpenPortMS    = 8000;

        /// <summary>
        /// Progress percentages for the firmware update phases, rising from 0 to 99 in phase order.
        /// The block transfer starts at 12 and is given a span of 40, and the last values, 98 and
        /// 99, stay below 100.
        /// </summary>
        const int
           _ciProgressPercentStart             =  0,
           _ciProgressPercentResetPort         = 10,
           _ciProgressPercentResetTimeOut      = 11,
           _ciProgressPercentTransferBlockStart= 12,
           _ciProgressPercentTransferBlockSize = 40,
           _ciProgressPercentTryUpdate         = 88,
           _ciProgressPercentWaitReset         = 90,
           _ciProgressPercentWaitingForOk      = 98,
           _ciProgressPercentWaitUpdateOk      = 99;




        #endregion

        #region scan constants

        // Denote the steps in the loop for Start Scan
        const int
            _ciProgrStartScanRangeLower = 1,
            _ciProgrStartScanRangeUpper = 2,
            _ciProgrStartScanExecute    = 3,
            _ciProgrStartScanStartTimerFrom = 4,
            _ciProgrStartScanStartTimerTo   = 14,
            _ciProgrStartReadNumberDevices = 89;

        /// <summary>
        /// Scan timing in seconds: 10 for the start timeout, 2 per polled address, and at least 20
        /// for a whole scan.
        /// </summary>
        const int _ciScanStartTimeout = 10;
        const int _ciScanTimePerPollAddressInSeconds = 2;
        const int _ciMinTimeScanDuration = 20;

        #endregion
      
        #region scan time calculation constants
      
        /// <summary>
        /// Time given to the command 48 poll during a start scan.
        /// </summary>
        const int _ciStartScanPollcmd48Time = 10; //seconds
       
        #endregion

        #region private member declaration

        /// <summary>
        /// Buffer length of 1024 for file input and output, held as an instance field.
        /// </summary>
        int _ciFileIoBufLen = 1024;

        /// <summary>
        /// Database set by Initalize. It is null until then, and StartMethodExecution dereferences
        /// it without a null check.
        /// </summary>
        private CDataBase _db = null;
        /// <summary>
        /// Progress object built from the same database inside Initalize.
        /// </summary>
        private CProgress _Progress = null;

        /// <summary>
        /// Current state of the method state machine. Only enMsIdle lets StartMethodExecution begin
        /// a new run; any other state sends new requests to the blocker or rejection path.
        /// </summary>
        private enumMethodState _enState = enumMethodState.enMsIdle;

        /// <summary>
        /// Callback of the run in progress, stored as object. It is set on each request accepted
        /// while idle, including requests that go straight to enMsFinal.
        /// </summary>
        private object _CallBackOnFin = null;
        /// <summary>
        /// Callback supplied when the variable-blocker method arrives while another run is still
        /// active.
        /// </summary>
        private Types.tMethodExecCallBack _callBackMethodBlocker = null;
        
        /// <summary>
        /// Attribute of the current run, set at the same point as the completion callback.
        /// </summary>
        private CAttr _Attr = null;

        /// <summary>
        /// Result of the current run. It starts at failure, is set to success when a run begins,
        /// and is lowered to failure or notRunning by the rejection branches.
        /// </summary>
        private Types.eMethodExecStatus
            _eMethodExecStatus = Types.eMethodExecStatus.failure;

        /// <summary>
        /// Communication outcome flag and last response code, false and 0 until a run sets them.
        /// </summary>
        private bool _bComSuccess = false;
        private byte _byResponseCode = 0;

        /// <summary>
        /// Value read from the device, kept as an untyped object.
        /// </summary>
        private object _oDeviceValue = null;

        /// <summary>
        /// Two general-purpose counters, both starting at zero.
        /// </summary>
        private int _iCounter  = 0;
        private int _iCounter2 = 0;

        private bool _bAllDevicesKnown = false;

        /// <summary>
        /// Ini file data for a device type and for the database, both null until assigned.
        /// </summary>
        private IniFile.CIniFileDeviceType _dtMaxValues = null;
        private IniFile.CIniFileDataBase _IniFileDataBase = null;

        #endregion

        #region public member declaration

        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, not on the thread that
        /// created it, so state it touches can change alongside calls from the frame.
        /// </summary>
        private System.Threading.Timer _waitTimer = null;

        /// <summary>
        /// Response codes for command 41, each with its action and message. A message is a default
        /// text followed by pairs of a language id and a translation, all separated by '|'. Code 0
        /// is success and codes 6, 16 and 32 are errors; the note explains why code 1 has no entry.
        /// </summary>
        public readonly CResponseCode[] _cCmd41RspCodes = new CResponseCode[]
        {
            new CResponseCode(0 ,  
                 CResponseCode.enResponseAction.Success, 
                 "No command-specific errors|de|Keine befehlsspezifischen Fehler|" +
                             "fr|Pas d'erreurs spécifiques à la commande|" +
                             "es|No ha ocurrido ningún error específico de comando|" +
                             "it|Nessun errore specifico di comando"),
                //Note: Response code 1 is a manufacturer specific description. Please see the device description for further information.
            new CResponseCode(6,
                 CResponseCode.enResponseAction.Error, 
                 "Device-specific command error|de|Gerätespezifischer Befehlsfehler|" +
                             "fr|Erreur de commande spécifique à l'appareil|" +
                             "es|Error de comando específico de equipo|" +
                             "it|Errore di comando specifico del dispositivo"),
            new CResponseCode(16,
                 CResponseCode.enResponseAction.Error, 
                 "Access restricted|de|Zugang ist beschränkt|" +
                             "fr|Accès limité|" +
                             "es|Acceso restringido|" +
                             "it|Accesso con restrizioni"),
            new CResponseCode(32,
                 CResponseCode.enResponseAction.Error, 
                 "Busy (A DR could not be started)|de|Gerät ist ausgelastet|" +
                             "fr|Appareil surchargé|" +
                             "es|Ocupado (no ha podido iniciarse una respuesta retardada (DR))|" +
                             "it|Occupato (impossibile attivare una richiamata automatica)")
        };
        
        #endregion

        #region method state member declaration

        /// <summary>
        /// Whether the user may be prompted (true by default) and the language id (default en). The
        /// message strings in this class carry de, fr, es and it variants after their leading
        /// default text.
        /// </summary>
        private bool _bUserInteraction = true;
        private string _sLangId = "en";

        /// <summary>
        /// Join mode byte and a flag for writing the join key. The mode starts at 0, equal to
        /// _cbyJoinModeDontAttempt, and the flag starts at false.
        /// </summary>
        private byte _byJoinMode = 0;
        private bool _bWriteJoinKey = false;

        /// <summary>
        /// Firmware update state: the parsed image, the current block index, offset and address,
        /// and the flash port. The port starts at 0x80, like _cbyFlashStartPort.
        /// </summary>
        private CIntelHex _UpdateData = null;
        private int _iCurrentBlock = 0;
        private uint _uiCurrentOffset = 0;
        private uint _uiCurrentAddress = 0;
        private byte _byCurrentFlashPort = 0x80;

        #endregion

        #region attribute ids

        /// <summary>
        /// Cached attribute ids of variables, filled by Initalize from their enum descriptions. The
        /// zero defaults are overwritten there.
        /// </summary>
        private int _iAttrId_battery_type = 0;
        private int _iAttrId_country_code = 0;
        private int _iAttrId_join_mode = 0;
        private int _iAttrId_join_shed_time = 0;
        private int _iAttrId_network_id = 0;
        private int _iAttrId_simul_dev_var_code_local = 0;

        /// <summary>
        /// Ids of the ten edit-burst write methods. Initalize replaces the initial values 0 to 9
        /// with looked-up ids.
        /// </summary>
        private int _iAttrId_write_edit_burst_0 = 0;
        private int _iAttrId_write_edit_burst_1 = 1;
        private int _iAttrId_write_edit_burst_2 = 2;
        private int _iAttrId_write_edit_burst_3 = 3;
        private int _iAttrId_write_edit_burst_4 = 4;
        private int _iAttrId_write_edit_burst_5 = 5;
        private int _iAttrId_write_edit_burst_6 = 6;
        private int _iAttrId_write_edit_burst_7 = 7;
        private int _iAttrId_write_edit_burst_8 = 8;
        private int _iAttrId_write_edit_burst_9 = 9;

        /// <summary>
        /// Ids of the ten offline-burst write methods, also replaced in Initalize.
        /// </summary>
        private int _iAttrId_write_offline_burst_0 = 0;
        private int _iAttrId_write_offline_burst_1 = 1;
        private int _iAttrId_write_offline_burst_2 = 2;
        private int _iAttrId_write_offline_burst_3 = 3;
        private int _iAttrId_write_offline_burst_4 = 4;
        private int _iAttrId_write_offline_burst_5 = 5;
        private int _iAttrId_write_offline_burst_6 = 6;
        private int _iAttrId_write_offline_burst_7 = 7;
        private int _iAttrId_write_offline_burst_8 = 8;
        private int _iAttrId_write_offline_burst_9 = 9;

        /// <summary>
        /// Ids of the five edit-event write methods, replaced in Initalize like the burst ids.
        /// </summary>
        private int _iAttrId_write_edit_event_0 = 0;
        private int _iAttrId_write_edit_event_1 = 1;
        private int _iAttrId_write_edit_event_2 = 2;
        private int _iAttrId_write_edit_event_3 = 3;
        private int _iAttrId_write_edit_event_4 = 4;

        /// <summary>
        /// Ids of the five offline-event write methods, replaced in Initalize.
        /// </summary>
        private int _iAttrId_write_offline_event_0 = 0;
        private int _iAttrId_write_offline_event_1 = 1;
        private int _iAttrId_write_offline_event_2 = 2;
        private int _iAttrId_write_offline_event_3 = 3;
        private int _iAttrId_write_offline_event_4 = 4;

        /// <summary>
        /// Ids of the single methods dispatched by StartMethodExecution, each compared there
        /// against the incoming attribute id.
        /// </summary>
        private int _iAttrId_battery_changed_met = 0;
        private int _iAttrId_trim_loop_current_zero = 0;
        private int _iAttrId_trim_loop_current_gain = 0;
        private int _iAttrId_method_lintable_read = 0;
        private int _iAttrId_method_initial_lintable_read = 0;
        private int _iAttrId_method_lintable_read_udl = 0;
        private int _iAttrId_method_lintable_write = 0;
        private int _iAttrId_method_lintable_write_udl = 0;
        private int _iAttrId_method_startup_voltage = 0;
        private int _iAttrId_method_start_scan = 0;
        private int _iAttrId_method_start_scan_silent = 0;
        private int _iAttrId_method_execute_simulation = 0;
        private int _iAttrId_method_perform_self_test = 0;
        private int _iAttrId_method_device_reset = 0;
        private int _iAttrId_method_update_firmware = 0;
        private int _iAttrId_method_join_network = 0;
        private int _iAttrId_method_request_active_advertising = 0;
        private int _iAttrId_method_reset_temp_min_max = 0;
        private int _iAttrId_method_burst_edit_written = 0;
        private int _iAttrId_method_refresh_live_list = 0;
        private int _iAttrId_method_var_blocker = 0;
        /// <summary>
        /// Id of the top menu entry, looked up as a method-type attribute.
        /// </summary>
        private int _iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP = 0;

        /// <summary>
        /// Control code byte and offline-copy flag, 0 and false until set.
        /// </summary>
        private byte _byControlCode = 0;
        private bool _bCopyOffline = false;

        #endregion


        #region public methods

        /// <summary>
        /// For dummy use
        /// </summary>
        public CMethod()
        {
        }


        //  for use with FDT_IF.NET
        /// <summary>
        /// Initialize method
        /// Collects attributeIDs for variables used oftenly,
        ///                                 i.e. normally second time without array search
        /// </summary>
        /// <param name="db"></param>
        public void Initalize(CDataBase db)
        {
            // The database is stored first because the progress object on the next line is built
            // from it.
            _db = db;

            _Progress = new CProgress(_db );

            // Each id is found by the description of its enumTLO entry together with the attribute
            // type. Variables use eAttrType.variableParameter and methods use eAttrType.method.
            _iAttrId_battery_type = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_battery_type), eAttrType.variableParameter);
            _iAttrId_country_code = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_country_code), eAttrType.variableParameter);
            _iAttrId_join_mode = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_join_mode), eAttrType.variableParameter);
            _iAttrId_join_shed_time = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_join_shed_time), eAttrType.variableParameter);
            _iAttrId_network_id = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_network_id), eAttrType.variableParameter);
            _iAttrId_simul_dev_var_code_local = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_simul_dev_var_code_local), eAttrType.variableParameter);


            // Method ids, later matched by plain integer comparison in StartMethodExecution.
            // _iAttrId_method_device_reset is looked up from enumTLO.method_reset and
            // _iAttrId_method_burst_edit_written from enumTLO.method_edit_written, whose names
            // differ from the field names.
            _iAttrId_battery_changed_met = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_battery_changed), eAttrType.method);
            _iAttrId_trim_loop_current_zero = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_trim_loop_current_zero), eAttrType.method);
            _iAttrId_trim_loop_current_gain = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_trim_loop_current_gain), eAttrType.method);
            _iAttrId_method_lintable_read = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_lintable_read), eAttrType.method);
            _iAttrId_method_lintable_read_udl = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_lintable_read_udl), eAttrType.method);
            _iAttrId_method_initial_lintable_read = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_initial_lintable_read), eAttrType.method);
            _iAttrId_method_lintable_write = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_lintable_write), eAttrType.method);
            _iAttrId_method_lintable_write_udl = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_lintable_write_udl), eAttrType.method);
            _iAttrId_method_startup_voltage = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_startup_voltage), eAttrType.method);
            _iAttrId_method_start_scan = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_start_scan), eAttrType.method);
            _iAttrId_method_start_scan_silent = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_start_scan_silent), eAttrType.method);
            _iAttrId_method_execute_simulation = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_execute_simulation), eAttrType.method);
            _iAttrId_method_perform_self_test = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_perform_self_test), eAttrType.method);
            _iAttrId_method_device_reset = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_reset), eAttrType.method);
            _iAttrId_method_update_firmware = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_update_firmware), eAttrType.method);
            _iAttrId_method_join_network = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_join_network), eAttrType.method);
            _iAttrId_method_request_active_advertising = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_request_active_advertising), eAttrType.method);
            _iAttrId_method_reset_temp_min_max = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_reset_temp_min_max), eAttrType.method);
            _iAttrId_method_burst_edit_written = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_edit_written), eAttrType.method);
            _iAttrId_method_refresh_live_list = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_refresh_live_list), eAttrType.method);
            _iAttrId_method_var_blocker = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_var_blocker), eAttrType.method);

            // The top menu entry is looked up with the method attribute type, like the methods
            // above it.
            _iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP = GetAttrId(CConsts.GetEnumDescription(enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP), eAttrType.method);


            // Ten edit-burst ids, 0 to 9, each paired with its own enumTLO entry and, in
            // StartMethodExecution, with its own enMsWriteBurstNStart state.
            _iAttrId_write_edit_burst_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_0), eAttrType.method);
            _iAttrId_write_edit_burst_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_1), eAttrType.method);
            _iAttrId_write_edit_burst_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_2), eAttrType.method);
            _iAttrId_write_edit_burst_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_3), eAttrType.method);
            _iAttrId_write_edit_burst_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_4), eAttrType.method);
            _iAttrId_write_edit_burst_5 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_5), eAttrType.method);
            _iAttrId_write_edit_burst_6 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_6), eAttrType.method);
            _iAttrId_write_edit_burst_7 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_7), eAttrType.method);
            _iAttrId_write_edit_burst_8 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_8), eAttrType.method);
            _iAttrId_write_edit_burst_9 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_9), eAttrType.method);


            // Ten offline-burst ids, paired in dispatch with the enMsWriteOfflineBurstNStart
            // states of the same index.
            _iAttrId_write_offline_burst_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_0), eAttrType.method);
            _iAttrId_write_offline_burst_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_1), eAttrType.method);
            _iAttrId_write_offline_burst_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_2), eAttrType.method);
            _iAttrId_write_offline_burst_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_3), eAttrType.method);
            _iAttrId_write_offline_burst_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_4), eAttrType.method);
            _iAttrId_write_offline_burst_5 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_5), eAttrType.method);
            _iAttrId_write_offline_burst_6 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_6), eAttrType.method);
            _iAttrId_write_offline_burst_7 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_7), eAttrType.method);
            _iAttrId_write_offline_burst_8 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_8), eAttrType.method);
            _iAttrId_write_offline_burst_9 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_9), eAttrType.method);


            // Five edit-event ids, paired with enMsWriteEventNStart in dispatch.
            _iAttrId_write_edit_event_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_0), eAttrType.method);
            _iAttrId_write_edit_event_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_1), eAttrType.method);
            _iAttrId_write_edit_event_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_2), eAttrType.method);
            _iAttrId_write_edit_event_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_3), eAttrType.method);
            _iAttrId_write_edit_event_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_4), eAttrType.method);

            // Five offline-event ids, paired with enMsWriteOfflineEventNStart in dispatch.
            _iAttrId_write_offline_event_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_0), eAttrType.method);
            _iAttrId_write_offline_event_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_1), eAttrType.method);
            _iAttrId_write_offline_event_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_2), eAttrType.method);
            _iAttrId_write_offline_event_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_3), eAttrType.method);
            _iAttrId_write_offline_event_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_4), eAttrType.method);
        }


        // Called by frame for initialize a method execution
        /// <summary>
        /// Starts a method and sets it to active
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="callBack"></param>
        public void StartMethodExecution(CAttr attr, Types.tMethodExecCallBack callBack)
        {
            // Only one run can be active. Any state other than enMsIdle means a run is in
            // progress, so this request leaves _Attr, _CallBackOnFin and _eMethodExecStatus as
            // they are.
            if (enumMethodState.enMsIdle != _enState)
            {
                // The variable-blocker method is the only request accepted during a run. It starts
                // no new state; instead its callback is stored and the current state is executed
                // again.
                if (attr.AttrId == _iAttrId_method_var_blocker)
                {
                    _callBackMethodBlocker = callBack;
                    // ExecuteState is called with _enState unchanged, so the run already in
                    // progress continues.
                    ExecuteState();
                }
                else
                {
                    // Any other request during a run is answered at once through its own callback
                    // with notRunning, and the active run is not touched.
                    FinalCallBack(callBack, Types.eMethodExecStatus.notRunning, null);
                }
                // Returning here keeps the busy path away from MethodActivate and from overwriting
                // the current run's attribute and callback.
                return;
            }


            // From here the state is idle. The database is marked as having an active method
            // before any check, so the lock and role rejections below also reach enMsFinal after
            // activation.
            _db.MethodActivate(true);

            // The status starts at success for each run; the branches below lower it before
            // entering enMsFinal.
            _eMethodExecStatus = Types.eMethodExecStatus.success;

            // The attribute and callback are stored before any RunNewState call, including the
            // paths that go straight to enMsFinal.
            _Attr = attr;
            _CallBackOnFin = callBack;


            //--------------------------------------------
            //  Start the dedicated method
            //--------------------------------------------
            //  4.25.1 Read Linearization Table
            if      (attr.AttrId == _iAttrId_method_lintable_read ||
                     attr.AttrId == _iAttrId_method_initial_lintable_read)
                RunNewState(enumMethodState.enMsLinTabReadStart);
            //  4.25.2 Read Linearization Table UDL
            else if (attr.AttrId == _iAttrId_method_lintable_read_udl)
                RunNewState(enumMethodState.enMsLinTabReadStartUDL);
            //  4.25.3 Write Linearization Table UDL
            else if (attr.AttrId == _iAttrId_method_lintable_write_udl)
                RunNewState(enumMethodState.enMsLinTabWriteStartUDL);

            //  4.23.82 Burst: Edit written unconditionally
            else if (attr.AttrId == _iAttrId_method_burst_edit_written)
                RunNewState(enumMethodState.enMsBurstEditWrittenStart);

            //  4.12.20 Simulation: Refresh live list.
            else if (attr.AttrId == _iAttrId_method_refresh_live_list)
                RunNewState(enumMethodState.enMsRefreshLiveListStart);
            //----------------------------------------
            else
            {
                // Methods matched in the first chain (linearization table reads, UDL write, burst
                // edit written, refresh live list) skip these checks. All others first need the
                // online lock status and then the offline user level.
                CAttrVarValue av = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,
                    _db.GetTLOId(enumTLO.var_lock_status) );
                
                // Bit 0 of the lock status decides: 0x01 or 0x03 count as locked, 0x00 or 0x02 let
                // the run go on. The cast throws InvalidCastException if the stored value does not
                // implement IAttrValueBitEnum1.
                byte byLockStatus =
                    ((Types.IAttrValueBitEnum1)av).GetValue();

                if ((byLockStatus & 0x01) !=0 )
                {
                    // UserConfirm receives one string holding the default text plus de, fr, es and
                    // it variants separated by '|'.
                    UserConfirm("Device is locked. Method execution not possible at the moment.|" +
                        "de|Gerät ist gesperrt. Die Verwendung dieser Methode ist derzeit nicht möglich.|" +
                        "fr|L'appareil est verrouillé. Exécution de la méthode impossible en ce moment.|" +
                        "es|Equipo bloqueado. En este momento, no es posible ejecutar este método.|" +
                        "it|Il dispositivo è bloccato. Al momento, l'uso di questo metodo non è consentito.");

                    // A locked device ends the run as failure through enMsFinal, and the return
                    // keeps the user role check and the dispatch from running.
                    _eMethodExecStatus = Types.eMethodExecStatus.failure;
                    RunNewState(enumMethodState.enMsFinal);
                    return;
                }

                // Check user role: 0xFF00 denotes the lowest - read-only
                // - 0x00FF the highest - Engineer, as we need to perform various method like update firmware
                 
                av = _db.GetAttrVarValue(Types.eOnOfflineIdx.offline,
                    _db.GetTLOId(enumTLO.__DDC__FDTUserLevel) );

                // The user level comes from the offline index, while the lock status came from the
                // online index.
                int iUserRole =
                    ((Types.IAttrValueSignedInteger4)av).GetValue();

                // Only the value 0 is rejected; any other value, positive or negative, passes on
                // to dispatch.
                if (iUserRole == 0)         //0xFF00
                {
                    UserConfirm("Users with authorization observer are not allowed to execute methods.|" +
                        "de|Benutzer, die nur über eine Leseberechtigung verfügen, dürfen keine Methoden ausführen.|" +
                        "fr|Les utilisateurs disposant d'une autorisation d'\"observateur\" ne sont pas autorisés à exécuter les méthodes.|" +
                        "es|Los usuarios con perfil de observador no están habilitados para ejecutar ningún método.|" +
                        "it|Gli utenti con accesso di lettura non possono eseguire alcun metodo.");

                    // A rejected role ends the run exactly like the lock case: status failure,
                    // then enMsFinal, then return.
                    _eMethodExecStatus = Types.eMethodExecStatus.failure;
                    RunNewState(enumMethodState.enMsFinal);
                    return;
                }


                //  4.25.4 Write Linearization Table
                if (attr.AttrId == _iAttrId_method_lintable_write)
                    RunNewState(enumMethodState.enMsLinTabWriteStart);

                //  4.4.1 Battery Changed
                else if (attr.AttrId == _iAttrId_battery_changed_met)
                    RunNewState(enumMethodState.enMsBatteryChangedStart);
                //  4.5.1 Trim Loop Current Zero
                else if (attr.AttrId == _iAttrId_trim_loop_current_zero)
                    RunNewState(enumMethodState.enMsTrimZeroStart);
                //  4.10.20 Trim Loop Current Gain
                else if (attr.AttrId == _iAttrId_trim_loop_current_gain)
                    RunNewState(enumMethodState.enMsTrimGainStart);
                //  4.22.79 Measure Startup Voltage
                else if (attr.AttrId == _iAttrId_method_startup_voltage)
                    RunNewState(enumMethodState.enMsStartupVoltageStart);
                //  Start Scan
                else if (attr.AttrId == _iAttrId_method_start_scan)
                    RunNewState(enumMethodState.enMsStartScanStart);
                //  Start Scan (Silent)
                else if (attr.AttrId == _iAttrId_method_start_scan_silent)
                    RunNewState(enumMethodState.enMsStartScanStartSilent);
                //  4.12.21 Execute Simulation
                else if (attr.AttrId == _iAttrId_method_execute_simulation)
                    RunNewState(enumMethodState.enMsExecuteSimulationStart);
                //  4.42.111 Perform Self Test
                else if (attr.AttrId == _iAttrId_method_perform_self_test)
                    RunNewState(enumMethodState.enMsSelfTestStart);
                //  4.42.110 Device Reset
                else if (attr.AttrId == _iAttrId_method_device_reset)
                    RunNewState(enumMethodState.enMsDeviceResetStart);
                //  4.41.104 Update Firmware
                else if (attr.AttrId == _iAttrId_method_update_firmware)
                    RunNewState(enumMethodState.enMsUpdateFirmwareStart);
                //  4.29.92 Join Network
                else if (attr.AttrId == _iAttrId_method_join_network)
                    RunNewState(enumMethodState.enMsJoinNetworkStart);
                //  4.29.93 Request Active Advertising
                else if (attr.AttrId == _iAttrId_method_request_active_advertising)
                    RunNewState(enumMethodState.enMsRequestActiveAdvertisingStart);
                //  4.23.84: Reset Temp min max “Methode”
                else if (attr.AttrId == _iAttrId_method_reset_temp_min_max)
                    RunNewState(enumMethodState.enMsResetTempMinMaxStart);

                //  4.26.85 Write Burst (0-9)
                else if (_iAttrId_write_edit_burst_0 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst0Start);
                else if (_iAttrId_write_edit_burst_1 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst1Start);
                else if (_iAttrId_write_edit_burst_2 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst2Start);
                else if (_iAttrId_write_edit_burst_3 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst3Start);
                else if (_iAttrId_write_edit_burst_4 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst4Start);
                else if (_iAttrId_write_edit_burst_5 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst5Start);
                else if (_iAttrId_write_edit_burst_6 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst6Start);
                else if (_iAttrId_write_edit_burst_7 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst7Start);
                else if (_iAttrId_write_edit_burst_8 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst8Start);
                else if (_iAttrId_write_edit_burst_9 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteBurst9Start);


                else if (_iAttrId_write_offline_burst_0 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst0Start);
                else if (_iAttrId_write_offline_burst_1 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst1Start);
                else if (_iAttrId_write_offline_burst_2 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst2Start);
                else if (_iAttrId_write_offline_burst_3 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst3Start);
                else if (_iAttrId_write_offline_burst_4 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst4Start);
                else if (_iAttrId_write_offline_burst_5 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst5Start);
                else if (_iAttrId_write_offline_burst_6 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst6Start);
                else if (_iAttrId_write_offline_burst_7 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst7Start);
                else if (_iAttrId_write_offline_burst_8 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst8Start);
                else if (_iAttrId_write_offline_burst_9 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineBurst9Start);


                else if (_iAttrId_write_edit_event_0 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteEvent0Start);
                else if (_iAttrId_write_edit_event_1 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteEvent1Start);
                else if (_iAttrId_write_edit_event_2 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteEvent2Start);
                else if (_iAttrId_write_edit_event_3 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteEvent3Start);
                else if (_iAttrId_write_edit_event_4 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteEvent4Start);

                else if (_iAttrId_write_offline_event_0 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineEvent0Start);
                else if (_iAttrId_write_offline_event_1 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineEvent1Start);
                else if (_iAttrId_write_offline_event_2 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineEvent2Start);
                else if (_iAttrId_write_offline_event_3 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineEvent3Start);
                else if (_iAttrId_write_offline_event_4 == attr.AttrId)
                    RunNewState(enumMethodState.enMsWriteOfflineEvent4Start);

                //----------------------------------------
                // Change here to bookmark new methods

                else
                {
                    // An id matching none of the branches ends as notRunning rather than failure,
                    // which differs from the status the lock and role checks set. The burst and
                    // event branches above compare the cached ids in order, so if two ids were
                    // equal the first match would win.
                    _eMethodExecStatus = Types.eMethodExecStatus.notRunning;
                    RunNewState(enumMethodState.enMsFinal);
                }
            }
        }
        #endregion
    }
}
