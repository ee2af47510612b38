// Stand-in for the device driver's IDL type library "Types" (Types.idl): the enums, flags,
// callbacks and value interfaces shared by the device driver (DeviceDriver) and the DTM that
// drives it. Only the members that the callers use are declared; several members carry the
// different spellings that the callers use for the same value.
namespace Types
{
    /// <summary>Which data set an access goes to.</summary>
    public enum eOnOfflineIdx
    {
        /// <summary>The stored (offline) data set; the data set that method transactions use.</summary>
        Offline = 0,
        OFFLINE = Offline,
        stOffline = Offline,
        enOffline = Offline,
        idxOffline = Offline,
        eOfflineIdx = Offline,
        /// <summary>The current data of the driver: the offline data set.</summary>
        eCURRENT = Offline,
        /// <summary>The driver's working (virtual) variables: the offline data set.</summary>
        eVirtual = Offline,

        /// <summary>The device (online) data set.</summary>
        Online = 1,
        ONLINE = Online,
        stOnline = Online,
        enOnline = Online,
        eOnlineIdx = Online,
        /// <summary>The copy that mirrors the device: the online data set.</summary>
        eDEVICE = Online,
    }

    /// <summary>Kind of a top level object (TLO).</summary>
    public enum eTLOKind
    {
        /// <summary>No TLO (the value 0 stands for "not found").</summary>
        unknown = 0,
        variable = 1,
        cKindVariable = variable,
        tkTLOvariable = variable,
        menu = 2,
        tkTLOmenu = menu,
        method = 3,
        tkTLOmethod = method,
        cKindRecord = 4,
    }

    /// <summary>
    /// Attribute type of a variable TLO. The numbering is fixed: attribute ids are built from
    /// the TLO id and these numbers, and the DTM passes the raw numbers (7 = value).
    /// </summary>
    public enum eAttributeTypeId
    {
        varLabel = 0,
        varHelp = 1,
        varHandling = 2,
        AttributeTypeId_variable_handling = varHandling,
        varValidity = 3,
        varRange = 4,
        varUnit = 5,
        varType = 6,
        varValue = 7,
        varEnums = 8,
        varDisplayFormat = 9,
        varEditFormat = 10,
    }

    /// <summary>Attribute type of a TLO as seen from outside (fixed numbering, 7 = value).</summary>
    public enum eTLOAttributeTypeId
    {
        ATTR_Value = 7,
        ATTR_Persist = 11,
    }

    /// <summary>Attribute type numbers the DTM asks for (fixed numbering).</summary>
    public enum tAttributeType
    {
        /// <summary>The TLO's first attribute (its label).</summary>
        attr_TLO_ATTR_None = 0,
        /// <summary>The TLO's value.</summary>
        attr_TLO_ATTR_StringValue = 7,
    }

    /// <summary>How a variable is handled (flags; 0 = no special handling).</summary>
    [System.Flags]
    public enum eHandling
    {
        eHdlConstant = 0x01,
        eHdlDynamic = 0x02,
        eHdlConfiguration = 0x04,
        eHdlVolatile = 0x08,
    }

    /// <summary>Qualifier of one item of a menu (flags).</summary>
    [System.Flags]
    public enum eMenuItemQualifier
    {
        eMiqHidden = 0x01,
        eMiqEditable = 0x02,
    }

    /// <summary>Result of a method execution, passed to tMethodExecCallBack.</summary>
    public enum eMethodExecStatus
    {
        Success = 0,
        Running = 1,
        /// <summary>The method failed.</summary>
        Error = 2,
        Err = Error,
        Failed = Error,
        FAILED = Error,
        eFailed = Error,
        eMethodFailed = Error,
        enMeStExeFatalError = Error,
        /// <summary>The method failed because the communication failed.</summary>
        COMM_ERROR = 3,
        /// <summary>The method was aborted.</summary>
        Aborted = 4,
        /// <summary>The method's state machine could not go on and was ended.</summary>
        eEXEC_STATUS_FINAL_STATE = 5,
    }

    /// <summary>Flags about an attribute, handed out with its value.</summary>
    [System.Flags]
    public enum tAttributeFlags
    {
        None = 0,
    }

    /// <summary>Flags about a parameter value, handed out with its value.</summary>
    [System.Flags]
    public enum tParamFlags
    {
        None = 0,
        /// <summary>The value was read from the device.</summary>
        aParamReadUpdate = 0x0001,
        /// <summary>The value was changed locally (not by the device).</summary>
        aParamLocalUpdate = 0x0002,
        /// <summary>The value is being edited.</summary>
        ENF_EDITACTIVE = 0x0004,
        /// <summary>The last communication for the value failed.</summary>
        ENF_COMM_ERROR = 0x0008,
        /// <summary>The value is cached data, not part of the data set.</summary>
        cacheddata = 0x0010,
        /// <summary>The value is not written to the offline copy.</summary>
        nowriteonofflinecopy = 0x0020,
    }

    /// <summary>Base of every attribute value handed out by the device driver.</summary>
    public interface IAttributeValueBase
    {
    }

    /// <summary>A parameter value that can be read as a string.</summary>
    public interface IParamValueString : IAttributeValueBase
    {
        string GetValueString();
    }

    /// <summary>An ASCII string parameter value.</summary>
    public interface IParamValueStringAscii : IParamValueString
    {
    }

    /// <summary>A text attribute (label, help) given as a string.</summary>
    public interface IAttrValueStringId : IAttributeValueBase
    {
        string GetValueString();
    }

    public interface IAttrValueUnsignedInteger1 : IAttributeValueBase
    {
        byte GetValue();
    }

    public interface IAttrValueUnsignedInteger2 : IAttributeValueBase
    {
        ushort GetValue();
    }

    public interface IAttrValueUnsignedInteger4 : IAttributeValueBase
    {
        uint GetValue();
    }

    public interface IAttrValueSignedInteger4 : IAttributeValueBase
    {
        int GetValue();
    }

    /// <summary>
    /// The items of a menu (a menu's items attribute): the TLO ids of its variables, menus and
    /// methods in order, and which of them are hidden or may be edited.
    /// </summary>
    public interface IAttrValueMenuItems : IAttributeValueBase
    {
        short[] Items { get; }

        bool IsHidden(short shTloId);

        bool IsEditable(short shTloId);
    }

    /// <summary>Called when an observed attribute changes.</summary>
    public delegate void tObserverCallBack(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus);

    /// <summary>Called when a method execution ends.</summary>
    public delegate void tMethodExecCallBack(eMethodExecStatus status);

    /// <summary>Called when a value set (or its device transaction) is done.</summary>
    public delegate void tSetValueCallBack(IAttributeValueBase value, tParamFlags enFlags, int iAttributeId, eOnOfflineIdx onOffline);

    /// <summary>Called when a menu scope was entered or left.</summary>
    public delegate void tChangeScopeCallback(short shTloId, eOnOfflineIdx onOffline);
}
