// Stand-in for the gateway's serializable list types "ZenbeFen.Wgw.Pf.Serializable": the XML
// documents that the device driver and the screens exchange through list variables (instrument
// list, device list with topology/KPI/measurement/burst data, shadow list, DTM list). They are
// plain XmlSerializer classes (public parameterless constructor, public fields); an optional
// value type has a "...Specified" flag as XmlSerializer expects. The "...Extend" classes are
// helpers that build such a list one device at a time.
using System.Xml.Serialization;

namespace ZenbeFen.Wgw.Pf.Serializable
{
    #region Instrument list

    /// <summary>The instrument (sub-device) list of the gateway.</summary>
    public class InstrumentItemList
    {
        [XmlArrayItem("InstrumentItem")]
        public InstrumentItemType[] InstrumentItems;
    }

    /// <summary>One instrument of the instrument list.</summary>
    public class InstrumentItemType
    {
        /// <summary>Position in the list (0 is the gateway itself).</summary>
        public int Index;
        public int IOCard;
        public int Channel;
        public string LongTag;
        public string ProjectTag;
        public int ManufacturerId;
        public string ManufacturerName;
        public int ExpandedDeviceTypeCode;
        public string DeviceTypeName;
        public int DeviceId;
        /// <summary>The unique id as text (expanded device type and device id).</summary>
        public string ExpandedUniqueId;
        public int UniversalCommandRevisionLevel;
        public byte DeviceRevisionLevel;
        public byte SoftwareRevisionLevel;
        public byte HardwareRevisionLevel;
        public byte PhysicalSignalingCode;
        /// <summary>Communication status bits of the instrument.</summary>
        public uint CommunicationStatus;
        public int DeviceStatus;
        public int StartingModbusRegister;
        public float Xcoordinate;
        public float Ycoordinate;
        public float Zcoordinate;
        [XmlArrayItem("ModBus")]
        public ModBusType[] ModBusList;
        public DeviceSubstitutionValuesType SubstitutionValues;
        public WhiteListStatusType WhiteListStatus;
        [XmlArrayItem("DiscreteDeviceDownstreamPeriod")]
        public DiscreteDeviceDownstreamPeriodType[] DiscreteDeviceDownstreamPeriods;
    }

    /// <summary>One Modbus register mapping of an instrument.</summary>
    public class ModBusType
    {
        public uint RegisterType;
        public uint RegisterNumber;
        public uint InformationCode;
        public uint MappingCode;
        public uint SwapOption;
    }

    /// <summary>The substitution values of an instrument's variables.</summary>
    public class DeviceSubstitutionValuesType
    {
        public SubstitutionValueType LoopCurrent;
        public SubstitutionValueType PV;
        public SubstitutionValueType SV;
        public SubstitutionValueType TV;
        public SubstitutionValueType QV;
        public ushort WarningStaleThreshold;
        [XmlIgnore]
        public bool WarningStaleThresholdSpecified;
        public ushort ErrorStaleThreshold;
        [XmlIgnore]
        public bool ErrorStaleThresholdSpecified;
    }

    /// <summary>One substitution value: a code, or a user-defined value.</summary>
    public class SubstitutionValueType
    {
        public SubstitutionValueCode SubstitutionValueCode;
        public float UserDefined;
    }

    /// <summary>
    /// How a variable is substituted; the codes below UserDefined are numbered like the options
    /// the substitution value screen shows.
    /// </summary>
    public enum SubstitutionValueCode
    {
        KeepLastValue = 0,
        NaN1 = 1,
        NaN2 = 2,
        UserDefined = 3,
    }

    /// <summary>Whether an instrument is on the white list.</summary>
    public class WhiteListStatusType
    {
        public bool Active;
    }

    /// <summary>The downstream (discrete variables) publishing of an instrument.</summary>
    public class DiscreteDeviceDownstreamPeriodType
    {
        public byte DownstreamMessageNumber;
        /// <summary>Publishing period in 1/32 ms.</summary>
        public uint DownstreamPublishingPeriod;
        public ushort IndexOfFirstDiscreteVariable;
        public byte NumberOfDiscreteVariables;
    }

    /// <summary>Builds an instrument list one instrument at a time.</summary>
    public class InstrumentItemListExtend
    {
        /// <summary>The list being built.</summary>
        public InstrumentItemList _List;

        public InstrumentItemListExtend()
            : this(new InstrumentItemList())
        {
        }

        public InstrumentItemListExtend(InstrumentItemList list)
        {
            _List = list ?? new InstrumentItemList();
        }

        /// <summary>The list being built.</summary>
        public InstrumentItemList List
        {
            get { return _List; }
        }

        /// <summary>Appends an instrument to the list.</summary>
        public void AddDevice(InstrumentItemType item)
        {
            _List.InstrumentItems = Lists.Append(_List.InstrumentItems, item);
        }

        /// <summary>Makes the list complete: an empty list has an empty (not null) array.</summary>
        public void UpdateDeviceList()
        {
            _List.InstrumentItems = Lists.OrEmpty(_List.InstrumentItems);
        }
    }

    #endregion

    #region Device list (topology, KPI, measurements, burst lists)

    /// <summary>The device list: the devices and the paths between them.</summary>
    public class DeviceList
    {
        [XmlElement("Device")]
        public Device[] Device;

        [XmlElement("Path")]
        public PathType[] Path;
    }

    /// <summary>One device of the device list.</summary>
    public class Device
    {
        public int Id;
        public string LongTag;
        /// <summary>The long tag as hex text of 32 bytes.</summary>
        public string LongTagHex;
        /// <summary>Expanded device type (4 hex digits) and device id (6 hex digits).</summary>
        public string LongAddress;
        public string DeviceName;
        public string DeviceType;
        public int IOCard;
        public int Channel;
        public uint CommunicationStatus;
        public int DeviceStatus;
        public int NumberOfJoins;
        /// <summary>Date and time of the last join, as the gateway gives it.</summary>
        public string RecentJoinDate;
        public int Unitscode;
        public float Range;
        public float Xcoordinate;
        public float Ycoordinate;
        public float Zcoordinate;

        /// <summary>
        /// The device's data of one kind: measurements, burst list, KPIs, instrument list settings,
        /// or the error met while reading the device.
        /// </summary>
        [XmlElement("DeviceVariables", typeof(DeviceVariablesType))]
        [XmlElement("BurstList", typeof(BurstListType))]
        [XmlElement("KPIList", typeof(KPIListType))]
        [XmlElement("InstrumentList", typeof(InstrumentListType))]
        [XmlElement("Error", typeof(ErrorType))]
        public object Item;
    }

    /// <summary>The routing settings of a device in the instrument list screen.</summary>
    public class InstrumentListType
    {
        /// <summary>0 when the device routes for others.</summary>
        public int RoutingDevice;
        /// <summary>0 when the fast pipe is off.</summary>
        public int FastPipe;
    }

    /// <summary>An error met while reading a device.</summary>
    public class ErrorType
    {
        public string Error;
    }

    /// <summary>A path (radio link) between two devices of the device list.</summary>
    public class PathType
    {
        /// <summary>Long address of one end.</summary>
        public string DeviceAID;
        /// <summary>Long address of the other end.</summary>
        public string DeviceBID;
        public int RSSIA;
        public int RSSIB;
        public int Stability;
        public int NumberOfLinks;
    }

    /// <summary>The key performance indicators of a device.</summary>
    public class KPIListType
    {
        public string Reliability;
        public string AverageComLatency;
    }

    /// <summary>The burst commands of a device.</summary>
    public class BurstListType
    {
        public int NumBurstCmd;
        [XmlElement("BurstCmd")]
        public int[] BurstCmd;
        [XmlElement("BurstPackets")]
        public int[] BurstPackets;
    }

    /// <summary>The measured values of a device.</summary>
    public class DeviceVariablesType
    {
        public float Loopcurrent;
        public float PV;
        public uint PVUnit;
        public float SV;
        public uint SVUnit;
        public float TV;
        public uint TVUnit;
        public float QV;
        public uint QVUnit;
        /// <summary>Age of the PV as text.</summary>
        public string PVAge;
        public PVStaleStatusType PVStaleStatus;
    }

    /// <summary>How stale a device's PV is.</summary>
    public enum PVStaleStatusType
    {
        Unknown = 0,
        Off = 1,
        Yellow = 2,
        Red = 3,
    }

    /// <summary>Builds a device list one device at a time.</summary>
    public class DeviceListExtend
    {
        /// <summary>The list being built.</summary>
        public DeviceList _DeviceList;

        public DeviceListExtend()
            : this(new DeviceList())
        {
        }

        public DeviceListExtend(DeviceList list)
        {
            _DeviceList = list ?? new DeviceList();
        }

        /// <summary>Appends a device to the list.</summary>
        public void AddDevice(Device device)
        {
            _DeviceList.Device = Lists.Append(_DeviceList.Device, device);
        }

        /// <summary>Makes the list complete: an empty list has an empty (not null) array.</summary>
        public void UpdateDeviceList()
        {
            _DeviceList.Device = Lists.OrEmpty(_DeviceList.Device);
        }
    }

    #endregion

    #region Shadow list

    /// <summary>The shadow list (the instruments the gateway is to keep).</summary>
    public class ShadowItemList
    {
        [XmlArrayItem("ShadowItem")]
        public ShadowItemType[] ShadowItems;
    }

    /// <summary>One entry of the shadow list.</summary>
    public class ShadowItemType
    {
        public int Index;
        public int IOCard;
        public int Channel;
        public int ExpandedDeviceTypeCode;
        public int DeviceId;
        public string LongTag;
        public ulong MacAddress;
    }

    /// <summary>Builds a shadow list one entry at a time.</summary>
    public class ShadowItemListExtend
    {
        /// <summary>The list being built.</summary>
        public ShadowItemList _List;

        public ShadowItemListExtend()
            : this(new ShadowItemList())
        {
        }

        public ShadowItemListExtend(ShadowItemList list)
        {
            _List = list ?? new ShadowItemList();
        }

        /// <summary>Appends an entry to the list.</summary>
        public void AddDevice(ShadowItemType item)
        {
            _List.ShadowItems = Lists.Append(_List.ShadowItems, item);
        }

        /// <summary>Makes the list complete: an empty list has an empty (not null) array.</summary>
        public void UpdateDeviceList()
        {
            _List.ShadowItems = Lists.OrEmpty(_List.ShadowItems);
        }
    }

    #endregion

    #region DTM list

    /// <summary>The DTMs of the project below the gateway.</summary>
    public class DtmItemList
    {
        [XmlArrayItem("DtmItem")]
        public DtmItemType[] DtmItems;
    }

    /// <summary>One DTM of the project.</summary>
    public class DtmItemType
    {
        public int Index;
        /// <summary>Index of the parent DTM; -1 for none.</summary>
        public int ParentIndex;
        public string Tag;
        public string ProjectTag;
        public int ManufacturerId;
        public int DeviceTypeId;
        public bool Wireless;
    }

    /// <summary>Builds a DTM list one DTM at a time.</summary>
    public class DtmItemListExtend
    {
        /// <summary>The list being built.</summary>
        public DtmItemList _List;

        public DtmItemListExtend()
            : this(new DtmItemList())
        {
        }

        public DtmItemListExtend(DtmItemList list)
        {
            _List = list ?? new DtmItemList();
        }

        /// <summary>Appends a DTM to the list.</summary>
        public void AddDevice(DtmItemType item)
        {
            _List.DtmItems = Lists.Append(_List.DtmItems, item);
        }

        /// <summary>Makes the list complete: an empty list has an empty (not null) array.</summary>
        public void UpdateDeviceList()
        {
            _List.DtmItems = Lists.OrEmpty(_List.DtmItems);
        }
    }

    #endregion

    /// <summary>Array helpers of the Extend classes.</summary>
    internal static class Lists
    {
        internal static T[] Append<T>(T[] items, T item)
        {
            int count = items == null ? 0 : items.Length;
            T[] result = new T[count + 1];
            if (count > 0)
            {
                System.Array.Copy(items, result, count);
            }
            result[count] = item;
            return result;
        }

        internal static T[] OrEmpty<T>(T[] items)
        {
            return items ?? new T[0];
        }
    }
}
