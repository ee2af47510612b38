// Stand-in for the SDK type library "SDKTYPELIBLib" (the COM interop of the host SDK): the
// interfaces between a host (the SDK manager) and the modules it runs (device driver, screens),
// and the SDK's enums. Only the members the callers use are declared. Several enum members are
// different spellings that the callers use for the same value; each enum says what its values mean.

namespace SDKTYPELIBLib
{
    /// <summary>A module run by the SDK manager (the device driver is one).</summary>
    public interface ISDKModule
    {
        /// <summary>First call: the module id, function, initialization string and the manager.</summary>
        void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager);

        void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus);

        void OnLanguageIDChange(string bstrNewLanguageID);

        void LockGUI();

        void UnlockGUI();

        enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID);

        enumSDKQueryDisconnectResult QueryDisconnect();

        void Disconnect();

        void SetPersistentData(object varData);

        object GetPersistentData();

        bool OnIdle(int lCount);

        bool OnPrint(ref object PrintData, int lType);

        /// <summary>Print request of an FDT frame; the module may fill in the document.</summary>
        bool OnFdtPrint(ref string xmlDocument);

        object GetModuleKey();
    }

    /// <summary>The host side: the SDK manager a module talks to.</summary>
    public interface ISDKManager
    {
        /// <summary>Creates the object through which the module sends its device commands.</summary>
        ISDKCommServer CreateCommunicationObject();

        /// <summary>Information about the running device description (language, data folder).</summary>
        ISDKDDInformation DDInformation { get; }
    }

    /// <summary>Information about the running device description.</summary>
    public interface ISDKDDInformation
    {
        /// <summary>The language of the user interface, for example "en".</summary>
        string LanguageIdentifier { get; }

        /// <summary>The folder that holds the device description's data files.</summary>
        string DataPath { get; }
    }

    /// <summary>
    /// The communication object of a module (created by ISDKManager.CreateCommunicationObject).
    /// </summary>
    public interface ISDKCommServer
    {
        /// <summary>
        /// One HART transaction with the module's device, synchronously: sends the command with
        /// the request data bytes and returns when the reply is in. Returns 0 when the device
        /// answered (then the response code, the device status byte and the reply data bytes are
        /// set), else the communication error (no answer; the out values are 0 and empty).
        /// </summary>
        int Transaction(string moduleID, int command, byte[] request, out byte responseCode, out byte deviceStatus, out byte[] reply);
    }

    /// <summary>User interaction offered by the SDK manager (message boxes, progress).</summary>
    public interface ISDKUserInteraction
    {
        /// <summary>Shows a message box and returns the button pressed.</summary>
        enumSDKMessageBoxButton MessageBox(string moduleID, string text, enumSDKMessageBoxTypes type, enumSDKMessageBoxButtonGroup buttons, enumSDKMessageBoxButton defaultButton);

        /// <summary>Shows the progress of a running action.</summary>
        void ProgressBar(string moduleID, string text, short percent, bool validValue);

        /// <summary>Whether the module may open dialogs of its own (file dialogs and the like).</summary>
        bool PrivateDialogEnabled();
    }

    /// <summary>Lets a module ask the SDK manager for the online connection.</summary>
    public interface ISDKOnlineRequest
    {
        /// <summary>Asks for the connection; quiet means without asking the user.</summary>
        void RequestOnlineConnection(string moduleID, bool quiet, ISDKAsyncStatus status);
    }

    /// <summary>Status of an asynchronous SDK operation.</summary>
    public interface ISDKAsyncStatus
    {
        enumSDKAsyncStatus Status { get; set; }
    }

    /// <summary>Connection state of a module's device.</summary>
    public enum enumSDKConnectionState
    {
        /// <summary>Not connected.</summary>
        OFFLINE = 0,
        enOffline = OFFLINE,
        enumSDKConnectionNotAvailable = OFFLINE,
        enSDKConnectionStateDisconnected = OFFLINE,

        /// <summary>Connected to the device.</summary>
        SDKConnectionState_Online = 1,
        enOnline = SDKConnectionState_Online,
        enumSDKConnectionOnline = SDKConnectionState_Online,
        enSDKConnectionSuccess = SDKConnectionState_Online,
        SDK_cos_Connected = SDKConnectionState_Online,
        scsOnline = SDKConnectionState_Online,

        /// <summary>Connected to a simulated device.</summary>
        SDKConnectionState_Simulated = 2,

        /// <summary>The module runs inside its rack (the host owns the connection).</summary>
        INRACK = 3,
    }

    /// <summary>Answer of a module to QueryDisconnect / QueryDestroyModule.</summary>
    public enum enumSDKQueryDisconnectResult
    {
        /// <summary>The module agrees.</summary>
        OK = 0,
        enumSDKAgree = OK,
        /// <summary>The module agrees, but the user must confirm (and may cancel).</summary>
        enumSDKAgreeUserMustCancelDisconnect = 1,
        /// <summary>The module does not agree.</summary>
        ERROR = 2,
    }

    /// <summary>Icon of a message box.</summary>
    public enum enumSDKMessageBoxTypes
    {
        enSDKMessageBoxInformation = 0,
        enSDKMessageBoxQuestion = 1,
        enSDKMessageBoxWarning = 2,
        enSDKMessageBoxError = 3,
    }

    /// <summary>Buttons of a message box.</summary>
    public enum enumSDKMessageBoxButtonGroup
    {
        enSDKMessageBoxButtonGroupOk = 0,
        enSDKMessageBoxButtonGroupOkCancel = 1,
        enSDKMessageBoxButtonGroupYesNo = 2,
    }

    /// <summary>
    /// A message box button, counted from the left of its group: Button1 is Ok or Yes, Button2 is
    /// Cancel or No.
    /// </summary>
    public enum enumSDKMessageBoxButton
    {
        /// <summary>No button (the box could not be shown).</summary>
        enSDKMessageBoxButtonInvalid = 0,
        enSDKMessageBoxButton1 = 1,
        enSDKMessageBoxButtonOk = enSDKMessageBoxButton1,
        enSDKMessageBoxButtonYes = enSDKMessageBoxButton1,
        enSDKMessageBoxButton2 = 2,
        enSDKMessageBoxButtonCancel = enSDKMessageBoxButton2,
    }

    /// <summary>
    /// Access of a screen (its view container) or of an observer: 0 is the stored (offline) data
    /// set, 1 is the device (online). A screen with online access refreshes from the device, writes
    /// to it and follows the connection; with offline access it edits the data set.
    /// </summary>
    public enum enumSDKAccessType
    {
        /// <summary>The stored (offline) data set.</summary>
        Offline = 0,
        VAL_ACCESS_TYPE_MODIFY = Offline,
        saReadWrite = Offline,
        atEditing = Offline,
        enSDKAccessStandard = Offline,
        ENUM_SDK_ACCESS_TYPE_REMOTE = Offline,
        enumSDKAccessType_Read = Offline,
        SDK_read = Offline,
        SDKWrite = Offline,
        enumSDKWrite = Offline,
        AW = Offline,
        accWriteOnly = Offline,
        enumManual = Offline,

        /// <summary>The device (online).</summary>
        Online = 1,
        VAL_ACCESS_TYPE_READ = Online,
        saRead = Online,
        SDK_write = Online,
        enumSDKAccessType_Unspecified = Online,
        ENUM_SDK_ACCESS_TYPE_LOCAL = Online,
        SDK_ACCESS_DDN4 = Online,
        enSDKAccessDirect = Online,
        enumSDKAccessPending = Online,
        SDKRead = Online,
        enumSDKRead = Online,
        SDKACCESS_TYPE_READ = Online,
        AR = Online,
        atOperatorValue = Online,
        enumCallBack = Online,
    }

    /// <summary>
    /// What an observer of a variable wants to be told (flags). The aspect bits name the parts of
    /// the variable (value, value as text, label text, ranges, formats, locale, language); the
    /// notify bits say when (on change, on the initial values, cyclically). An observer without an
    /// aspect bit observes the value.
    /// </summary>
    [System.Flags]
    public enum enumSDKStdAttributeObserver
    {
        /// <summary>The value.</summary>
        enumSDKStdAttributeObserver_Value = 0x0001,
        valStd_VALUE = enumSDKStdAttributeObserver_Value,
        CurrentValue = enumSDKStdAttributeObserver_Value,
        OBSERVE_VARIABLE_VALUE = enumSDKStdAttributeObserver_Value,
        OBSERVER_STA_CURRENT_VALUE_GENERIC = enumSDKStdAttributeObserver_Value,
        SDKCV_LCL_VALUE = enumSDKStdAttributeObserver_Value,
        SDK_value = enumSDKStdAttributeObserver_Value,
        esValue = enumSDKStdAttributeObserver_Value,
        enumValue = enumSDKStdAttributeObserver_Value,
        enumActivObserver = enumSDKStdAttributeObserver_Value,
        STD_ATTR_OBSERVER_NOTIFY_PROCESS_VALUE = enumSDKStdAttributeObserver_Value,
        SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED = enumSDKStdAttributeObserver_Value,

        /// <summary>The value as text.</summary>
        enumSDKStdAttributeObserver_ValueString = 0x0002,
        ObserveStringValue = enumSDKStdAttributeObserver_ValueString,

        /// <summary>The label text (the short name).</summary>
        enumSDKStdAttributeObserver_Text = 0x0004,
        valStd_SHORTNAME = enumSDKStdAttributeObserver_Text,
        Text = enumSDKStdAttributeObserver_Text,
        enumTranslation = enumSDKStdAttributeObserver_Text,
        omLable = enumSDKStdAttributeObserver_Text,

        /// <summary>The ranges.</summary>
        OBSERVE_VARIABLE_RANGES = 0x0008,

        /// <summary>The display format.</summary>
        OBSERVE_FORMAT_STRING = 0x0010,

        /// <summary>The edit format.</summary>
        OBSERVE_EDIT_FORMAT_STRING = 0x0020,

        enumSDKStdAttributeObserver_Locale = 0x0040,

        enumSDKStdAttributeObserver_Language = 0x0080,

        /// <summary>Every aspect.</summary>
        esAll = 0x00FF,

        /// <summary>Notify when the observed part changes.</summary>
        STD_ATTR_OBSERVER_NOTIFY_ON_CHANGE = 0x0100,

        /// <summary>Notify with the initial values.</summary>
        STD_ATTR_OBSERVER_NOTIFY_ON_INITIAL_VALUES = 0x0200,

        /// <summary>Notify cyclically (the framework refreshes the value).</summary>
        OBSERVER_STA_OPTIMIZEDCYCLIC_NOTIFY = 0x0400,

        /// <summary>Also update the default value.</summary>
        enumUpdateDefaultValue = 0x0800,

        /// <summary>Treat the variable as read-only.</summary>
        enumSetAccessTypeForReadOnly = 0x1000,

        /// <summary>The value, notified on every change.</summary>
        enumValueChange = enumSDKStdAttributeObserver_Value | STD_ATTR_OBSERVER_NOTIFY_ON_CHANGE,
        enumAttributeValueChanged = enumValueChange,
        evOnChanged = enumValueChange,
        SDKSTDATTR_DD_OBSERVER_VALUE_CHANGED = enumValueChange,

        /// <summary>The value, refreshed cyclically.</summary>
        OBSERVER_STA_OPTIMIZEDCYCLIC = enumSDKStdAttributeObserver_Value | OBSERVER_STA_OPTIMIZEDCYCLIC_NOTIFY,
        omHeartbeat = OBSERVER_STA_OPTIMIZEDCYCLIC,

        /// <summary>The value and the label text.</summary>
        enSDKScToPV = enumSDKStdAttributeObserver_Value | enumSDKStdAttributeObserver_Text,
    }

    /// <summary>
    /// State of an asynchronous SDK operation (a method or write started through the SDK):
    /// not started, pending, in progress, then one of the end states.
    /// </summary>
    public enum enumSDKAsyncStatus
    {
        /// <summary>Not started (also the idle state).</summary>
        enumNotStarted = 0,
        SDK_as_NotStarted = enumNotStarted,

        /// <summary>Requested and waiting (for its turn or for an answer).</summary>
        enumSDKAsyncStatus_Pending = 1,
        SDK_CMD_PENDING = enumSDKAsyncStatus_Pending,
        enumSDKAsyncExecutionRequested = enumSDKAsyncStatus_Pending,
        enSDKAsyncStatusWaitingForMessage = enumSDKAsyncStatus_Pending,

        /// <summary>Running.</summary>
        enumSDKAsyncStatus_InProgress = 2,
        enumInProgress = enumSDKAsyncStatus_InProgress,
        enSDKAsyncStatusInProgress = enumSDKAsyncStatus_InProgress,
        enumSDKAsyncExecuting = enumSDKAsyncStatus_InProgress,
        SDK_CMD_START = enumSDKAsyncStatus_InProgress,

        /// <summary>Finished with success.</summary>
        enumSDKAsyncStatus_Success = 3,
        SDK_as_Succeeded = enumSDKAsyncStatus_Success,
        enumSDKAsyncExecutedWithSuccess = enumSDKAsyncStatus_Success,
        SDK_CMD_COMPLETED = enumSDKAsyncStatus_Success,
        asFinished = enumSDKAsyncStatus_Success,

        /// <summary>Finished, with warnings or information to show.</summary>
        enumSDKAsyncExecutedWithSuccessWithWarnings = 4,
        asWarning = enumSDKAsyncExecutedWithSuccessWithWarnings,
        SDK_CMD_COMPLETED_INVALID = enumSDKAsyncExecutedWithSuccessWithWarnings,
        enumSDKAsyncStatus_ProgressInfo = enumSDKAsyncExecutedWithSuccessWithWarnings,

        /// <summary>Finished with failure.</summary>
        SDK_as_Failed = 5,
    }

    /// <summary>Data type of a variable (each a value of its own).</summary>
    public enum enumSDKVariableType
    {
        SDK_TYPE_UDF = 0,
        SDK_TYPE_BOOLEAN,
        SDK_TYPE_INT8,
        SDK_TYPE_INT16,
        SDK_TYPE_INT32,
        SDK_TYPE_INT64,
        SDK_TYPE_UINT8,
        SDK_TYPE_UINT16,
        SDK_TYPE_UINT32,
        SDK_TYPE_UINT64,
        SDK_TYPE_ULONG,
        SDK_TYPE_FLOAT,
        SDK_TYPE_FLOATG_PT,
        SDK_TYPE_DOUBLE_FLOAT,
        SDK_TYPE_ENUMERATION,
        SDK_TYPE_BITSTR,
        SDK_TYPE_ASCII,
        SDK_TYPE_PACKED_ASCII,
        SDK_TYPE_PASSW_ASCII,
        SDK_TYPE_VISIBLE_STR,
        SDK_TYPE_PASSW_VISIBLE_STR,
        SDK_TYPE_DATE,
        SDK_TYPE_TIME,
        SDK_TYPE_TIME_VALUE,
        SDK_TYPE_HART_DURATION,
        SDK_TYPE_OBJECT_REFERENCE,
        /// <summary>A time given in UTC.</summary>
        SDKTimeUTC,
    }
}
