// Stand-in for the gateway client utilities "ZenbeFen.WgwClientUtilities" (outside code, no
// package is served): the explorer list service behind the gateway's list screens. A list screen
// asks for its list by writing a refresh request ("REFRESH…") to its request variable; the service
// reads the list from the gateway through the device driver's own methods and HART commands and
// writes it, as a ZenbeFen.Wgw.Pf.Serializable.DeviceList document, to the screen's list variable:
//
//   request variable                 list variable                    each device's item
//   var_operating_modes_control      var_sub_device_status            InstrumentList (routing flag, fast pipe)
//   var_Observer_Status_KpiList      var_device_kpi_list              KPIList (reliability 171, latency), joins, last join;
//                                                                     the list's paths (174, as many as 840's neighbours)
//   var_Observer_Status_BurstList    var_device_burst_list            BurstList (commands, packets)
// (A method's results are read through the driver's queue, after the values the method wrote.)
//   var_Observer_Status_Measurement  var_sub_device_read_device_data  DeviceVariables (loop current, PV..QV, units)
//   var_Observer_Status_Topology     var_device_Topology              KPIList; position (176), every device
//
// Every list starts from the gateway's instrument list (method_read_instrument_list); a device's
// long address is its expanded device type (4 hex digits) and device id (6 hex digits). The
// instrument list's progress goes to var_operating_modes_status (READS, then FINISHED); a status
// request variable is set back to empty (offline: the storages are kept equal) when its list is
// written, so that the next request is a change. Only a request (from an online function's
// screen) talks to the device: attaching a screen asks for no connection. Lists are read one at
// a time on the service's own thread; while the service reads a list, the list variable's
// observers are held (CSdkDeviceDriverLink.Hold), so a screen sees only the finished list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using DeviceDriverAccess;
using Types;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.Wgw.Pf.Serializable;

namespace ZenbeFen.WgwClientUtilities.Templates.WgwEvents.Explorer
{
    /// <summary>The explorer list service of one device driver (see the top of this file).</summary>
    public class CExplorerListService : IDisposable
    {
        private enum ListKind
        {
            Instrument,
            Kpi,
            Burst,
            Measurement,
            Topology,
        }

        private const short AttrMethodExecute = 2;
        private const short AttrValue = 7;
        private const int GatewayIoCard = 251;
        private const int MethodTimeoutMs = 20000;

        private static readonly Dictionary<CSdkDeviceDriverLink, CExplorerListService> _services = new Dictionary<CSdkDeviceDriverLink, CExplorerListService>();

        private readonly CSdkDeviceDriverLink _link;
        private readonly IDeviceDriver _driver;
        private readonly Queue<ListKind> _queue = new Queue<ListKind>();
        private readonly List<KeyValuePair<int, tObserverCallBack>> _observed = new List<KeyValuePair<int, tObserverCallBack>>();
        private readonly Dictionary<ListKind, string> _lastRequest = new Dictionary<ListKind, string>();
        private readonly object _sync = new object();
        private Thread _worker;
        private byte[] _fastPipe;
        private readonly List<PathType> _paths = new List<PathType>();
        private bool _stopped;
        private int _users;

        private CExplorerListService(CSdkDeviceDriverLink link)
        {
            _link = link;
            _driver = link.Driver;
        }

        /// <summary>Raised (on the service's thread) with the list variable's name after a list was written.</summary>
        public event Action<string> ListWritten;

        /// <summary>The service of the link, started at the first Attach (each Attach needs a Detach).</summary>
        public static CExplorerListService Attach(CSdkDeviceDriverLink link)
        {
            lock (_services)
            {
                CExplorerListService service;
                if (!_services.TryGetValue(link, out service))
                {
                    service = new CExplorerListService(link);
                    _services[link] = service;
                    service.Start();
                }
                service._users++;
                return service;
            }
        }

        public static void Detach(CSdkDeviceDriverLink link)
        {
            lock (_services)
            {
                CExplorerListService service;
                if (_services.TryGetValue(link, out service) && --service._users <= 0)
                {
                    _services.Remove(link);
                    service.Dispose();
                }
            }
        }

        private void Start()
        {
            Observe("var_operating_modes_control", ListKind.Instrument);
            Observe("var_Observer_Status_KpiList", ListKind.Kpi);
            Observe("var_Observer_Status_BurstList", ListKind.Burst);
            Observe("var_Observer_Status_Measurement", ListKind.Measurement);
            Observe("var_Observer_Status_Topology", ListKind.Topology);
            _worker = new Thread(Work) { IsBackground = true, Name = "Explorer lists" };
            _worker.Start();
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _stopped = true;
                Monitor.PulseAll(_sync);
            }
            foreach (KeyValuePair<int, tObserverCallBack> o in _observed)
            {
                _driver.StopObserve(o.Key, eOnOfflineIdx.Offline, o.Value);
            }
            _observed.Clear();
        }

        #region Requests

        private void Observe(string requestVariable, ListKind kind)
        {
            int attr = ValueAttr(requestVariable);
            if (attr == 0)
            {
                return;
            }
            tObserverCallBack callback = (value, a, p, id, set) => OnRequest(kind, CSdkDeviceDriverLink.ToObject(value) as string);
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            // Observed offline: a request written online is seen there too (the storages are kept
            // equal); an online observation would ask for the connection for every screen.
            _driver.StartObserve(attr, eOnOfflineIdx.Offline, callback, out attrFlags, out paramFlags);
            _observed.Add(new KeyValuePair<int, tObserverCallBack>(attr, callback));
        }

        private void OnRequest(ListKind kind, string request)
        {
            if (request == null || !request.StartsWith("REFRESH", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            lock (_sync)
            {
                string last;
                // The same request seen again is one request.
                if (_lastRequest.TryGetValue(kind, out last) && last == request && _queue.Contains(kind))
                {
                    return;
                }
                _lastRequest[kind] = request;
                if (!_queue.Contains(kind))
                {
                    _queue.Enqueue(kind);
                    Monitor.PulseAll(_sync);
                }
            }
        }

        private void Work()
        {
            while (true)
            {
                ListKind kind;
                lock (_sync)
                {
                    while (_queue.Count == 0 && !_stopped)
                    {
                        Monitor.Wait(_sync);
                    }
                    if (_stopped)
                    {
                        return;
                    }
                    kind = _queue.Peek();
                }
                try
                {
                    Refresh(kind);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("explorer list " + kind + ": " + e.Message);
                }
                lock (_sync)
                {
                    _queue.Dequeue();
                    _lastRequest.Remove(kind);
                }
            }
        }

        #endregion

        #region Lists

        private void Refresh(ListKind kind)
        {
            string listVariable = ListVariable(kind);
            using (_link.Hold(listVariable))
            {
                if (kind == ListKind.Instrument)
                {
                    Write("var_operating_modes_status", eOnOfflineIdx.Offline, "READS");
                }
                _fastPipe = null;
                _paths.Clear();
                DeviceList list = new DeviceList { Device = new Device[0], Path = new PathType[0] };
                InstrumentItemList instruments = ReadInstrumentList();
                List<Device> devices = new List<Device>();
                if (instruments != null && instruments.InstrumentItems != null)
                {
                    foreach (InstrumentItemType item in instruments.InstrumentItems)
                    {
                        Device device = DeviceOf(item);
                        if (kind == ListKind.Topology)
                        {
                            device.Item = ReadPosition(item, device);
                        }
                        else if (item.IOCard != GatewayIoCard && (item.CommunicationStatus & 2) == 0)
                        {
                            device.Item = ReadItem(kind, item, device);
                        }
                        devices.Add(device);
                    }
                }
                list.Device = devices.ToArray();
                list.Path = _paths.ToArray();
                Write(listVariable, eOnOfflineIdx.Online, Serialize(list));
                // The observers are told also when the list is as before (the screens keep their
                // selection then): the driver notifies them of the variable's value.
                int attr = ValueAttr(listVariable);
                if (attr != 0)
                {
                    tAttributeFlags attrFlags;
                    tParamFlags paramFlags;
                    _driver.TriggerObserve(attr, eOnOfflineIdx.Online, out attrFlags, out paramFlags);
                }
            }
            if (kind == ListKind.Instrument)
            {
                Write("var_operating_modes_status", eOnOfflineIdx.Offline, "FINISHED");
            }
            else
            {
                Write(RequestVariable(kind), eOnOfflineIdx.Offline, string.Empty);
            }
            Action<string> written = ListWritten;
            if (written != null)
            {
                written(listVariable);
            }
        }

        private static string ListVariable(ListKind kind)
        {
            switch (kind)
            {
                case ListKind.Kpi:
                    return "var_device_kpi_list";
                case ListKind.Burst:
                    return "var_device_burst_list";
                case ListKind.Measurement:
                    return "var_sub_device_read_device_data";
                case ListKind.Topology:
                    return "var_device_Topology";
                default:
                    return "var_sub_device_status";
            }
        }

        private static string RequestVariable(ListKind kind)
        {
            switch (kind)
            {
                case ListKind.Kpi:
                    return "var_Observer_Status_KpiList";
                case ListKind.Burst:
                    return "var_Observer_Status_BurstList";
                case ListKind.Measurement:
                    return "var_Observer_Status_Measurement";
                case ListKind.Topology:
                    return "var_Observer_Status_Topology";
                default:
                    return "var_operating_modes_control";
            }
        }

        private InstrumentItemList ReadInstrumentList()
        {
            if (!RunMethod("method_read_instrument_list"))
            {
                return null;
            }
            string xml = ReadQueued("var_instrument_item_list", eOnOfflineIdx.Online) as string;
            return string.IsNullOrEmpty(xml) ? null : Deserialize<InstrumentItemList>(xml);
        }

        private static string LongAddressOf(InstrumentItemType item)
        {
            return item.ExpandedDeviceTypeCode.ToString("X4") + item.DeviceId.ToString("X6");
        }

        private static Device DeviceOf(InstrumentItemType item)
        {
            return new Device
            {
                Id = item.Index,
                LongTag = (item.LongTag ?? string.Empty).TrimEnd('\0', ' '),
                LongAddress = LongAddressOf(item),
                DeviceName = item.DeviceTypeName ?? string.Empty,
                DeviceType = item.ExpandedDeviceTypeCode.ToString("X4"),
                IOCard = item.IOCard,
                Channel = item.Channel,
                CommunicationStatus = item.CommunicationStatus,
                DeviceStatus = item.DeviceStatus & 0xFF,
                RecentJoinDate = string.Empty,
            };
        }

        private object ReadItem(ListKind kind, InstrumentItemType item, Device device)
        {
            switch (kind)
            {
                case ListKind.Instrument:
                    return ReadOperatingModes(item);
                case ListKind.Kpi:
                    return ReadKpi(device);
                case ListKind.Burst:
                    return ReadBursts(device);
                case ListKind.Measurement:
                    return ReadDeviceVariables(item);
            }
            return null;
        }

        /// <summary>The routing flag (command 843, property flags) and whether the device has the fast pipe (command 147).</summary>
        private InstrumentListType ReadOperatingModes(InstrumentItemType item)
        {
            InstrumentListType modes = new InstrumentListType { RoutingDevice = 2, FastPipe = 0 };
            byte[] address = AddressBytes(LongAddressOf(item));
            // Writing the request sends 843; its reply is in the response when the write is done.
            if (WriteAndWait("Var_request843", address))
            {
                byte[] flags = Bytes(_link.Read("Var_response843", eOnOfflineIdx.Online) as string);
                if (flags != null && flags.Length >= 6)
                {
                    modes.RoutingDevice = flags[5];
                }
            }
            if (_fastPipe == null)
            {
                // 147 names the one device that has the fast pipe; read once a list.
                _fastPipe = ReadBytes("var_fast_pipe_response147") ?? new byte[0];
            }
            if (_fastPipe.Length >= 6 && SameAddress(_fastPipe, address))
            {
                modes.FastPipe = _fastPipe[5];
            }
            return modes;
        }

        /// <summary>Joins, last join and latency of a device (method_read_device_statistics, command 840).</summary>
        private KPIListType ReadKpi(Device device)
        {
            Write("var_device_longaddress_hex", eOnOfflineIdx.Online, device.LongAddress);
            Write("var_device_iocard", eOnOfflineIdx.Online, (byte)device.IOCard);
            if (!RunMethod("method_read_device_statistics"))
            {
                return new KPIListType { Reliability = string.Empty, AverageComLatency = string.Empty };
            }
            device.NumberOfJoins = ToInt(ReadQueued("var_device_number_of_joins_ascii", eOnOfflineIdx.Online));
            DateTime joined;
            string joinText = ReadQueued("var_device_recent_join_date_ascii", eOnOfflineIdx.Online) as string;
            if (TryParseJoin(joinText, out joined))
            {
                // Seconds since 1970 (UTC) as 8 hex digits, as the gateway's lists give it.
                device.RecentJoinDate = ((long)(joined - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString("X8");
            }
            // Each neighbour's path (174: its unique id, the link's RSSI and stability); a path read
            // from both ends is listed once, with the RSSI of each end. The replies are read from the
            // offline storage (no command).
            byte[] address = AddressBytes(device.LongAddress);
            int neighbours = ToInt(ReadQueued("var_device_number_of_neighbours_ascii", eOnOfflineIdx.Online));
            for (int n = 0; n < neighbours; n++)
            {
                byte[] path = WriteAndWait("var_request_cmd174", new byte[] { address[0], address[1], address[2], address[3], address[4], (byte)(n >> 8), (byte)n, 0 })
                    ? Bytes(_link.Read("var_path_value", eOnOfflineIdx.Offline) as string) : null;
                if (path == null || path.Length < 18)
                {
                    continue;
                }
                string neighbour = BitConverter.ToString(path, 8, 5).Replace("-", string.Empty);
                PathType known = _paths.Find(p => p.DeviceAID == neighbour && p.DeviceBID == device.LongAddress);
                if (known != null)
                {
                    known.RSSIB = path[13];
                }
                else
                {
                    _paths.Add(new PathType { DeviceAID = device.LongAddress, DeviceBID = neighbour, RSSIA = path[13], RSSIB = path[13], Stability = (int)Math.Round(Float(path, 14)) });
                }
            }
            // The reliability of the current period (171).
            byte[] statistics = WriteAndWait("Var_request_cmd171", new byte[] { address[0], address[1], address[2], address[3], address[4], 0, 0 })
                ? Bytes(_link.Read("Var_response_cmd171", eOnOfflineIdx.Offline) as string) : null;
            return new KPIListType
            {
                Reliability = statistics != null && statistics.Length >= 11 ? Float(statistics, 7).ToString(CultureInfo.InvariantCulture) : string.Empty,
                AverageComLatency = LatencyMilliseconds(ReadQueued("var_device_communication_latency_ascii", eOnOfflineIdx.Online) as string),
            };
        }

        /// <summary>
        /// The burst commands of a device (method_read_burst_list, command 835): the method's
        /// document &lt;Cmds&gt;&lt;Cmd id="1" cmd="9" packets="…"/&gt;…&lt;/Cmds&gt;.
        /// </summary>
        private BurstListType ReadBursts(Device device)
        {
            Write("var_device_longaddress_hex", eOnOfflineIdx.Online, device.LongAddress);
            Write("var_device_iocard", eOnOfflineIdx.Online, (byte)device.IOCard);
            BurstListType bursts = new BurstListType { NumBurstCmd = 0, BurstCmd = new int[0], BurstPackets = new int[0] };
            if (!RunMethod("method_read_burst_list"))
            {
                return bursts;
            }
            string xml = ReadQueued("var_device_burst_list", eOnOfflineIdx.Online) as string;
            if (string.IsNullOrEmpty(xml))
            {
                return bursts;
            }
            List<int> cmds = new List<int>();
            List<int> packets = new List<int>();
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(xml);
                foreach (XmlElement cmd in doc.SelectNodes("/Cmds/Cmd"))
                {
                    cmds.Add(ToInt(cmd.GetAttribute("cmd")));
                    packets.Add(ToInt(cmd.GetAttribute("packets")));
                }
            }
            catch (XmlException)
            {
                return bursts;
            }
            bursts.NumBurstCmd = cmds.Count;
            bursts.BurstCmd = cmds.ToArray();
            bursts.BurstPackets = packets.ToArray();
            return bursts;
        }

        /// <summary>
        /// The position of a device (command 176, addressed by 0xFF..FF and its long tag): units,
        /// range and X, Y, Z, with the long tag as hex, as the topology screen writes them back (177).
        /// </summary>
        private KPIListType ReadPosition(InstrumentItemType item, Device device)
        {
            byte[] request = new byte[37];
            byte[] tag = System.Text.Encoding.GetEncoding(1252).GetBytes((item.LongTag ?? string.Empty).PadRight(32));
            for (int i = 0; i < request.Length; i++)
            {
                request[i] = i < 5 ? (byte)0xFF : tag[i - 5];
            }
            device.LongTagHex = BitConverter.ToString(request, 5, 32).Replace("-", string.Empty);
            // Writing the request sends 176; its reply is in the response when the write is done.
            byte[] reply = WriteAndWait("var_request_cmd176", request) ? Bytes(_link.Read("var_coordinate_value", eOnOfflineIdx.Online) as string) : null;
            if (reply != null && reply.Length >= 54)
            {
                device.Unitscode = reply[37];
                device.Range = Float(reply, 38);
                device.Xcoordinate = Float(reply, 42);
                device.Ycoordinate = Float(reply, 46);
                device.Zcoordinate = Float(reply, 50);
            }
            return new KPIListType { Reliability = string.Empty, AverageComLatency = string.Empty };
        }

        /// <summary>Loop current and dynamic variables of a device (method_read_device_variables, command 144).</summary>
        private DeviceVariablesType ReadDeviceVariables(InstrumentItemType item)
        {
            // Written offline (the storages are kept equal): online the index would send 144 itself.
            Write("var_device_index", eOnOfflineIdx.Offline, (ushort)item.Index);
            Write("var_device_iocard", eOnOfflineIdx.Offline, (byte)item.IOCard);
            // Cleared first: a device that does not answer leaves no values of the one before.
            Write("var_read_device_variables", eOnOfflineIdx.Offline, string.Empty);
            if (!RunMethod("method_read_device_variables"))
            {
                return null;
            }
            string xml = ReadQueued("var_read_device_variables", eOnOfflineIdx.Offline) as string;
            DeviceVariablesType values = string.IsNullOrEmpty(xml) ? null : Deserialize<DeviceVariablesType>(xml);
            if (values != null)
            {
                // The method gives the values; their units came with the same command (144): read
                // from the offline storage, as an online read would send 144 again.
                values.PVUnit = (uint)ToInt(_link.Read("var_device_pv_unit", eOnOfflineIdx.Offline));
                values.SVUnit = (uint)ToInt(_link.Read("var_device_sv_unit", eOnOfflineIdx.Offline));
                values.TVUnit = (uint)ToInt(_link.Read("var_device_tv_unit", eOnOfflineIdx.Offline));
                values.QVUnit = (uint)ToInt(_link.Read("var_device_qv_unit", eOnOfflineIdx.Offline));
            }
            return values;
        }

        #endregion

        #region Driver access

        private int ValueAttr(string name)
        {
            short tlo = _link.TloOf(name);
            return tlo == 0 ? 0 : _driver.GetTLOAttributeId(tlo, AttrValue);
        }

        /// <summary>Runs a method (online) and waits for its end; true when it succeeded. A busy driver is tried again.</summary>
        private bool RunMethod(string name)
        {
            short tlo = _link.TloOf(name);
            int attr = tlo == 0 ? 0 : _driver.GetTLOAttributeId(tlo, AttrMethodExecute);
            if (attr == 0)
            {
                return false;
            }
            for (int attempt = 0; attempt < 50; attempt++)
            {
                eMethodExecStatus result = eMethodExecStatus.Running;
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    _driver.MethodMenuItemExecute(attr, eOnOfflineIdx.Online, s =>
                    {
                        result = s;
                        done.Set();
                    });
                    if (!done.WaitOne(MethodTimeoutMs))
                    {
                        return false;
                    }
                }
                if (result == eMethodExecStatus.Success)
                {
                    return true;
                }
                if (result != eMethodExecStatus.Error)
                {
                    return false;
                }
                // Error at once: another method runs (the driver runs one at a time).
                Thread.Sleep(200);
            }
            return false;
        }

        private void Write(string name, eOnOfflineIdx dataSet, object value)
        {
            WriteAndWait(name, dataSet, value);
        }

        private bool WriteAndWait(string name, object value)
        {
            return WriteAndWait(name, eOnOfflineIdx.Online, value);
        }

        private bool WriteAndWait(string name, eOnOfflineIdx dataSet, object value)
        {
            int attr = ValueAttr(name);
            if (attr == 0)
            {
                return false;
            }
            bool ok = false;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                _driver.ValueMenuItemSetValue(attr, dataSet, value, (v, flags, id, set) =>
                {
                    ok = (flags & tParamFlags.ENF_COMM_ERROR) == 0;
                    done.Set();
                });
                return done.WaitOne(MethodTimeoutMs) && ok;
            }
        }

        /// <summary>
        /// A variable's value read through the driver's queue: after everything queued before
        /// (the values a finished method wrote); for a device value, after reading it from the
        /// device. Null when it does not come in time.
        /// </summary>
        private object ReadQueued(string name, eOnOfflineIdx dataSet)
        {
            int attr = ValueAttr(name);
            if (attr == 0)
            {
                return null;
            }
            object result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                tAttributeFlags attrFlags;
                tParamFlags paramFlags;
                _driver.TriggerObserve(attr, dataSet, (v, a, p, id, set) =>
                {
                    result = CSdkDeviceDriverLink.ToObject(v);
                    done.Set();
                }, out attrFlags, out paramFlags);
                done.WaitOne(MethodTimeoutMs);
            }
            return result;
        }

        private byte[] ReadBytes(string name)
        {
            return Bytes(ReadQueued(name, eOnOfflineIdx.Online) as string);
        }

        private static byte[] Bytes(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            string hex = text.Replace("-", string.Empty).Replace(" ", string.Empty);
            try
            {
                return AddressBytes(hex, hex.Length / 2);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static byte[] AddressBytes(string hex, int count = 5)
        {
            byte[] b = new byte[count];
            for (int i = 0; i < count && i * 2 + 1 < hex.Length; i++)
            {
                b[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return b;
        }

        private static bool SameAddress(byte[] a, byte[] address)
        {
            for (int i = 0; i < 5; i++)
            {
                if (a[i] != address[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A HART float (IEEE 754, most significant byte first).</summary>
        private static float Float(byte[] b, int index)
        {
            byte[] value = { b[index + 3], b[index + 2], b[index + 1], b[index] };
            return BitConverter.ToSingle(value, 0);
        }

        private static int ToInt(object value)
        {
            if (value == null)
            {
                return 0;
            }
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return 0;
            }
            catch (OverflowException)
            {
                return 0;
            }
        }

        private static bool TryParseJoin(string text, out DateTime joined)
        {
            joined = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            string[] formats = { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm:ss.fff", "dd.MM.yyyy H:mm:ss", "yyyy-MM-dd HH:mm:ss", "MM/dd/yyyy HH:mm:ss" };
            return DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out joined)
                || DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out joined);
        }

        /// <summary>A latency text ("00:00:01.500" or seconds) as whole milliseconds; empty when unknown.</summary>
        private static string LatencyMilliseconds(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }
            TimeSpan span;
            if (TimeSpan.TryParse(text.Trim(), CultureInfo.InvariantCulture, out span))
            {
                return ((long)span.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
            }
            double seconds;
            if (double.TryParse(text.Trim().Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                return ((long)(seconds * 1000)).ToString(CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        private static string Serialize(DeviceList list)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DeviceList));
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, list);
                return writer.ToString();
            }
        }

        private static T Deserialize<T>(string xml) where T : class
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)) { XmlResolver = null })
                {
                    return serializer.Deserialize(reader) as T;
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        #endregion
    }
}
