// Stand-in for the FDT frame application: the frame's side of one gateway DTM instance. It
// creates DDFDTFrameWork.DDFDTFrameWorkMain and drives it through the FDT interfaces as a frame
// does (the call order is at the top of stubs/CWGenericBase/CWBaseDTM.cs); it is the DTM's
// container (IFdtContainer, IDtmEvents, IFdtTopology, IFdtActiveX), owns the communication
// channel the DTM hangs on (FrameChannel, with the gateway device stand-in behind it), the child
// DTMs added to the DTM's channel (ChildDtm) and the function screens (ScreenHost). Each typed
// command (Execute) is one frame action; what comes back is printed as lines, the DTM's events
// as lines starting with "* ".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using DDFDTFrameWork;
using DeviceDriverAccess;
using Frame.Gateway;
using Jigfdt.Fdt100;
using Types;
using XPComponent.DDSDK1Manager;

namespace Frame
{
    public class FrameSession : IFdtContainer, IDtmEvents, IFdtTopology, IFdtActiveX, IDisposable
    {
        /// <summary>The system tag the frame gives the gateway DTM.</summary>
        public const string DefaultSystemTag = "WGW-1";

        private const string ScanRequestDocument = "<FDT xmlns=\"x-schema:FDTHART_ExtendedScanRequestSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">"
            + "<ScanMode fdt:busCategory=\"036D1498-387B-11D4-86E1-00E0987270B9\"/></FDT>";

        private static readonly string[] ProtocolNames = { "HART Basic", "", "HART Wireless", "HART RS485", "", "HART IP" };

        private readonly object _outLock = new object();
        private readonly List<string> _log = new List<string>();
        private readonly List<FrameEvent> _events = new List<FrameEvent>();
        private readonly List<ChildDtm> _children = new List<ChildDtm>();
        private readonly List<ScannedDevice> _scanned = new List<ScannedDevice>();
        private readonly Dictionary<string, string> _functionStatus = new Dictionary<string, string>();
        private readonly Dictionary<string, Command> _commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);
        private StringBuilder _current;
        private string _lastProgress;
        private long _sequence;
        private DDFDTFrameWorkMain _dtm;
        private DDSDKManager _sdkManager;
        private string _transferInvokeId;
        private bool _transferIsUpload;
        private long _transferMark;

        /// <param name="gatewaySettingsPath">The gateway stand-in's settings (gateway.xml); null: gateway.xml beside the frame.</param>
        public FrameSession(string gatewaySettingsPath = null)
        {
            GatewaySettingsPath = gatewaySettingsPath ?? Path.Combine(FrameFolder, "gateway.xml");
            Gateway = new GatewayDevice(GatewaySettingsPath);
            Channel = new FrameChannel(Gateway);
            Screens = new ScreenHost();
            SystemTag = DefaultSystemTag;
            UserLevel = "PlanningEngineer";
            Language = 0x0409;
            TimeoutMs = 60000;
            DefineCommands();
        }

        /// <summary>The folder of the frame program (the DTM's data, whagwconfig.ini, are found there).</summary>
        public static string FrameFolder
        {
            get { return Path.GetDirectoryName(typeof(FrameSession).Assembly.Location); }
        }

        public string GatewaySettingsPath { get; private set; }

        /// <summary>The gateway device stand-in behind the frame's channel.</summary>
        public GatewayDevice Gateway { get; private set; }

        /// <summary>The frame's communication channel the DTM hangs on.</summary>
        public FrameChannel Channel { get; private set; }

        /// <summary>The frame's ActiveX container (screens by ProgId).</summary>
        public ScreenHost Screens { get; private set; }

        /// <summary>The gateway DTM; null before Start and after release.</summary>
        public DDFDTFrameWorkMain Dtm
        {
            get { return _dtm; }
        }

        public string SystemTag { get; private set; }

        /// <summary>
        /// The user level the frame gives the DTM with its user information when it starts it
        /// (FDT names: Observer, Operator, Maintenance, PlanningEngineer, Administrator, OEMService).
        /// </summary>
        public string UserLevel { get; set; }

        /// <summary>The host's language (an LCID) the frame gives the DTM (IDtm.SetLanguage).</summary>
        public int Language { get; set; }

        /// <summary>How long a command waits for the DTM's answer (connect, upload, scan, …).</summary>
        public int TimeoutMs { get; set; }

        /// <summary>The child DTMs on the gateway DTM's channel.</summary>
        public IList<ChildDtm> Children
        {
            get
            {
                lock (_children)
                {
                    return _children.ToArray();
                }
            }
        }

        /// <summary>The devices of the last scan.</summary>
        public IList<ScannedDevice> Scanned
        {
            get
            {
                lock (_scanned)
                {
                    return _scanned.ToArray();
                }
            }
        }

        /// <summary>Every line printed so far.</summary>
        public IList<string> Log
        {
            get
            {
                lock (_outLock)
                {
                    return _log.ToArray();
                }
            }
        }

        /// <summary>Told of every printed line (from any thread).</summary>
        public event Action<string> Line;

        #region output and events

        private void Print(string line)
        {
            lock (_outLock)
            {
                _log.Add(line);
                if (_current != null)
                {
                    _current.AppendLine(line);
                }
                Action<string> handler = Line;
                if (handler != null)
                {
                    handler(line);
                }
            }
        }

        private void Record(string kind, string invokeId, bool success, string text)
        {
            lock (_events)
            {
                _events.Add(new FrameEvent { Sequence = ++_sequence, Kind = kind, InvokeId = invokeId, Success = success, Text = text });
                Monitor.PulseAll(_events);
            }
        }

        /// <summary>The sequence number of the last event so far (to wait for later ones).</summary>
        public long Mark()
        {
            lock (_events)
            {
                return _sequence;
            }
        }

        /// <summary>The first event after the mark that matches; null when none came in time.</summary>
        public FrameEvent WaitFor(long after, Func<FrameEvent, bool> match, int timeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (_events)
            {
                while (true)
                {
                    FrameEvent found = _events.FirstOrDefault(e => e.Sequence > after && match(e));
                    if (found != null)
                    {
                        return found;
                    }
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        return null;
                    }
                    Monitor.Wait(_events, left);
                }
            }
        }

        #endregion

        #region start and release

        /// <summary>
        /// Creates the DTM and brings it up as a frame does: information, environment, a new
        /// instance (or the stored one of the file), configuration, the HART protocol, the frame's
        /// communication, language. False (with the reason printed) if a step fails.
        /// </summary>
        public bool Start(string instanceFile = null)
        {
            if (_dtm != null)
            {
                ReleaseDtm();
            }
            byte[] stored = instanceFile == null ? null : File.ReadAllBytes(instanceFile);
            DDFDTFrameWorkMain dtm = new DDFDTFrameWorkMain();
            _dtm = dtm;
            dtm.Delegates.DelegateStateChanged += (oldState, newState) => Record("state", null, true, newState.ToString());
            _sdkManager = dtm.Components.GetComponent("SDKManager") as DDSDKManager;
            if (_sdkManager != null)
            {
                _sdkManager.MessageShown += text => Print("* message box: " + OneLine(text));
                _sdkManager.ProgressShown += (text, percent) => PrintProgress(text, percent);
            }

            XmlDocument info = Load(((IDtmInformation)dtm).GetInformation(""));
            XmlElement dtmInfo = info == null ? null : First(info, "DtmInfo");
            Print("DTM " + DDFDTFrameWorkMain.DTM_PROGID + ": " + (dtmInfo == null ? "no information" : dtmInfo.GetAttribute("name") + " " + dtmInfo.GetAttribute("version") + " (" + dtmInfo.GetAttribute("vendor") + ")"));
            // An FDT 1.2.1 frame hands its user information (the user level) over with Environment2.
            IDtm2 dtm2 = dtm as IDtm2;
            string userInfo = "<FDT xmlns=\"x-schema:FDTUserInformationSchema.xml\"><UserInformation userName=\"frame\" userLevel=\"" + UserLevel + "\"/></FDT>";
            if (!(dtm2 != null ? dtm2.Environment2(SystemTag, this, userInfo) : ((IDtm)dtm).Environment(SystemTag, this)))
            {
                Print("Environment refused");
                return false;
            }
            bool ok;
            if (stored != null)
            {
                try
                {
                    using (MemoryStream stream = new MemoryStream(stored))
                    {
                        ((IPersistStreamInit)dtm).Load(stream);
                    }
                    ok = true;
                    Print("instance data loaded from " + instanceFile + " (" + stored.Length + " bytes)");
                }
                catch (Exception e) when (e is XmlException || e is InvalidDataException || e is InvalidOperationException || e is FormatException)
                {
                    Print("instance data of " + instanceFile + " not loaded: " + OneLine(e.Message));
                    ReleaseDtm();
                    return false;
                }
            }
            else
            {
                ok = ((IDtm)dtm).InitNew(null);
                Print("new instance: " + (ok ? "device driver started" : "InitNew failed"));
            }
            if (!ok)
            {
                return false;
            }
            if (_sdkManager != null)
            {
                _sdkManager.DataPath = FrameFolder;
            }
            if (!((IDtm)dtm).Config(null))
            {
                Print("Config failed");
                return false;
            }
            Print("configured: channel " + string.Join(", ", ((IDtmChannel)dtm).GetChannels().Select(ChannelName)));
            ok = SelectProtocol(null) && SetCommunication();
            ((IDtm)dtm).SetLanguage(Language);
            ((IDtm)dtm).PrivateDialogEnabled(true);
            return ok;
        }

        /// <summary>Sets the DTM's HART protocol (index; null: keep a usable one, else HART) in its parameters.</summary>
        private bool SelectProtocol(int? index)
        {
            XmlDocument parameters = Load(((IDtmParameter)_dtm).GetParameters("FDT"));
            XmlElement entry = parameters == null ? null : parameters.SelectSingleNode("//*[local-name()='DtmVariable'][@name='activeProtocolId']//*[local-name()='EnumeratorEntry']") as XmlElement;
            if (entry == null)
            {
                Print("the DTM's parameters have no activeProtocolId");
                return false;
            }
            int current;
            int.TryParse(entry.GetAttribute("index"), NumberStyles.Integer, CultureInfo.InvariantCulture, out current);
            int chosen = index ?? (current == 0 || current == 3 || current == 5 ? current : 0);
            entry.SetAttribute("index", chosen.ToString(CultureInfo.InvariantCulture));
            entry.SetAttribute("name", chosen >= 0 && chosen < ProtocolNames.Length ? ProtocolNames[chosen] : "");
            bool ok = ((IDtmParameter)_dtm).SetParameters("FDT", parameters.OuterXml);
            Print("protocol: " + chosen + " " + (chosen >= 0 && chosen < ProtocolNames.Length ? ProtocolNames[chosen] : "") + (ok ? "" : " (refused)"));
            return ok;
        }

        private bool SetCommunication()
        {
            bool ok = ((IDtm)_dtm).SetCommunication(Channel);
            Print("communication: " + (ok ? "the frame's HART channel" : "refused by the DTM (protocol not offered by the channel)"));
            return ok;
        }

        private void ReleaseDtm()
        {
            Screens.CloseAll();
            foreach (ChildDtm child in Children)
            {
                child.Release();
            }
            lock (_children)
            {
                _children.Clear();
            }
            DDFDTFrameWorkMain dtm = _dtm;
            _dtm = null;
            lock (_functionStatus)
            {
                _functionStatus.Clear();
            }
            if (dtm != null)
            {
                bool ok = ((IDtm)dtm).Release();
                Print("DTM released" + (ok ? "" : " (Release failed)"));
            }
        }

        public void Dispose()
        {
            ReleaseDtm();
            Screens.Dispose();
        }

        #endregion

        #region commands

        /// <summary>
        /// Runs one command line; returns what it printed (its own lines and the events that came
        /// meanwhile). A wrong command or argument gets a message.
        /// </summary>
        public string Execute(string commandLine)
        {
            List<string> words = Split(commandLine ?? "");
            lock (_outLock)
            {
                _current = new StringBuilder();
            }
            try
            {
                if (words.Count > 0)
                {
                    Command command;
                    if (!_commands.TryGetValue(words[0], out command))
                    {
                        Print("unknown command '" + words[0] + "' (help lists the commands)");
                    }
                    else if (command.NeedsDtm && _dtm == null)
                    {
                        Print("no DTM (new or load starts one)");
                    }
                    else if (!command.Run(words.Skip(1).ToList()))
                    {
                        Print("usage: " + command.Usage);
                    }
                }
            }
            catch (Exception e)
            {
                Print("error: " + e.GetType().Name + ": " + OneLine(e.Message));
            }
            lock (_outLock)
            {
                string output = _current.ToString();
                _current = null;
                return output;
            }
        }

        /// <summary>Whether the command line is the one that ends the program.</summary>
        public static bool IsQuit(string commandLine)
        {
            string word = (commandLine ?? "").Trim();
            return word.Equals("quit", StringComparison.OrdinalIgnoreCase) || word.Equals("exit", StringComparison.OrdinalIgnoreCase);
        }

        private void Define(string name, string usage, string help, bool needsDtm, Func<List<string>, bool> run)
        {
            _commands[name] = new Command { Name = name, Usage = usage, Help = help, NeedsDtm = needsDtm, Run = run };
        }

        private void DefineCommands()
        {
            Define("help", "help", "this list", false, Help);
            Define("info", "info", "the DTM's information: device types, protocols, version", true, Info);
            Define("params", "params", "the DTM's parameters: tag, bus address, active HART protocol", true, Params);
            Define("protocol", "protocol 0|3|5", "the HART protocol (0 HART, 3 HART RS485, 5 HART-IP), then the frame's communication again", true, Protocol);
            Define("functions", "functions", "the DTM's function list (id, status, label, features, ProgId)", true, Functions);
            Define("progid", "progid <functionId>", "the ActiveX ProgId and GUID of a function's screen", true, ProgId);
            Define("invoke", "invoke <functionId>", "invokes a function: the DTM asks the frame to open its screen", true, Invoke);
            Define("open", "open <functionId>", "opens a function's screen (the class of its ProgId) in a window", true, Open);
            Define("close", "close <functionId>", "closes a function's screen", true, Close);
            Define("online", "online", "goes online: connect, validation with HART commands 0 and 106", true, Online);
            Define("offline", "offline", "goes offline", true, Offline);
            Define("state", "state", "the DTM's state, the open screens, the children", true, State);
            Define("upload", "upload [nowait]", "uploads the gateway's values into the offline data set", true, args => Transfer(args, true));
            Define("download", "download [nowait]", "downloads the changed offline values to the gateway", true, args => Transfer(args, false));
            Define("cancel", "cancel", "cancels the running upload or download", true, Cancel);
            Define("wait", "wait", "waits for the end of the running upload or download", true, WaitTransfer);
            Define("scan", "scan [topology]", "scans the sub-devices behind the gateway (FDT 1.2.1 scan; topology: FDT 1.2 sub-topology scan)", true, Scan);
            Define("add", "add [all|<n>...]", "adds child DTMs for devices of the last scan to the gateway's channel", true, Add);
            Define("children", "children", "the child DTMs on the gateway's channel", true, ListChildren);
            Define("child", "child <n|tag> connect|disconnect|cmd <command> [hex data]", "a child DTM: connects through the gateway's channel, sends a HART command to its sub-device (e.g. 0, 13, 20)", true, Child);
            Define("print", "print offline|online [file]", "the print document of the offline (function 4) or online (function 2) parameterization; file: the XML too", true, PrintDocument);
            Define("save", "save <file>", "saves the DTM's instance data", true, Save);
            Define("load", "load <file>", "releases the DTM and starts a new one from saved instance data", false, LoadInstance);
            Define("new", "new", "releases the DTM and starts a new instance", false, args => args.Count == 0 && (Start() || true));
            Define("get", "get <variable> [online|offline]", "a variable of the DTM's device driver (offline data set by default)", true, GetVariable);
            Define("set", "set <variable> <value> [online|offline]", "sets a variable of the DTM's device driver (offline data set by default)", true, SetVariable);
            Define("run", "run <method> [online|offline] | run <functionId> [<method>]", "runs a method of the DTM's device driver by name (online data set by default), e.g. method_read_instrument_list; or the method of a function's menu (its screen's button), e.g. run 30 (reset), run 36 (self test)", true, RunMethod);
            Define("gateway", "gateway [list|unplug|plug|<value>|sub <n> [<value>]]", "the gateway stand-in: its values, sub-devices; unplug: it stops answering", false, GatewayCommand);
            Define("user", "user [<level>]", "the user level given to the DTM at its next start (new, load): Observer, Operator, Maintenance, PlanningEngineer, Administrator, OEMService", false, UserCommand);
            Define("language", "language <lcid>", "the host's language given to the DTM, e.g. 0x0409 English, 0x0411 Japanese (kept for the next start)", true, LanguageCommand);
            Define("release", "release", "releases the DTM", true, args => { ReleaseDtm(); return true; });
            Define("quit", "quit", "ends the frame", false, args => true);
        }

        private bool Help(List<string> args)
        {
            Print("Commands (one a line; values with blanks in double quotes):");
            foreach (Command command in _commands.Values)
            {
                Print("  " + command.Usage.PadRight(40) + " " + command.Help);
            }
            return true;
        }

        private bool Info(List<string> args)
        {
            XmlDocument doc = Load(((IDtmInformation)_dtm).GetInformation(""));
            XmlElement info = doc == null ? null : First(doc, "DtmInfo");
            if (info == null)
            {
                Print("no information");
                return true;
            }
            Print("name " + info.GetAttribute("name") + ", vendor " + info.GetAttribute("vendor") + ", version " + info.GetAttribute("version") + ", date " + info.GetAttribute("date"));
            foreach (XmlElement type in doc.SelectNodes("//*[local-name()='DtmDeviceType']"))
            {
                Print("device type " + type.GetAttribute("name") + " (" + type.GetAttribute("vendor") + ", version " + type.GetAttribute("version") + ")");
                foreach (XmlElement bus in type.SelectNodes("*[local-name()='BusCategory']"))
                {
                    Print("  protocol " + bus.GetAttribute("name") + " " + bus.GetAttribute("busCategory") + " " + bus.GetAttribute("commType"));
                }
            }
            return true;
        }

        private bool Params(List<string> args)
        {
            XmlDocument doc = Load(((IDtmParameter)_dtm).GetParameters("FDT"));
            if (doc == null)
            {
                Print("no parameters");
                return true;
            }
            XmlElement device = First(doc, "DtmDevice");
            XmlElement address = First(doc, "SlaveAddress");
            XmlElement protocol = doc.SelectSingleNode("//*[local-name()='DtmVariable'][@name='activeProtocolId']//*[local-name()='EnumeratorEntry']") as XmlElement;
            Print("tag \"" + (device == null ? "" : device.GetAttribute("tag", "x-schema:FDTDataTypesSchema.xml")) + "\", slave address " + (address == null ? "-" : address.GetAttribute("slaveAddress"))
                + ", active protocol " + (protocol == null ? "-" : protocol.GetAttribute("index") + " " + protocol.GetAttribute("name")));
            foreach (XmlElement bus in doc.SelectNodes("//*[local-name()='BusCategory']"))
            {
                Print("  protocol " + bus.GetAttribute("name") + " " + bus.GetAttribute("busCategory"));
            }
            return true;
        }

        private bool Protocol(List<string> args)
        {
            int index;
            if (args.Count != 1 || !int.TryParse(args[0], out index) || (index != 0 && index != 3 && index != 5))
            {
                return false;
            }
            if (SelectProtocol(index))
            {
                SetCommunication();
            }
            return true;
        }

        private bool Functions(List<string> args)
        {
            XmlDocument doc = Load(((IDtm)_dtm).GetFunctions(0));
            XmlNodeList functions = doc == null ? null : doc.SelectNodes("//*[local-name()='Function']");
            if (functions == null || functions.Count == 0)
            {
                Print("no functions");
                return true;
            }
            foreach (XmlElement f in functions)
            {
                string label = f.GetAttribute("label") != "" ? f.GetAttribute("label") : f.GetAttribute("name");
                Print(f.GetAttribute("functionId").PadLeft(6) + "  " + f.GetAttribute("status").PadRight(8) + " " + label + "  [" + f.GetAttribute("features") + "]");
            }
            return true;
        }

        private bool ProgId(List<string> args)
        {
            int id;
            if (!OneFunctionId(args, out id))
            {
                return false;
            }
            string call = FunctionCall(id);
            Print("function " + id + ": ProgId " + Show(((IDtmActiveXInformation)_dtm).GetActiveXProgId(call)) + ", GUID " + Show(((IDtmActiveXInformation)_dtm).GetActiveXGuid(call)));
            return true;
        }

        private bool Invoke(List<string> args)
        {
            int id;
            if (!OneFunctionId(args, out id))
            {
                return false;
            }
            string invokeId = NewInvokeId();
            long mark = Mark();
            bool accepted = ((IDtm)_dtm).InvokeFunctionRequest(invokeId, FunctionCall(id));
            FrameEvent finished = WaitFor(mark, e => e.Kind == "invoked" && e.InvokeId == invokeId, Math.Min(TimeoutMs, 10000));
            Print("invoke function " + id + ": " + (accepted ? "accepted" : "refused") + (finished == null ? ", no end reported" : ", finished " + (finished.Success ? "ok" : "failed")));
            return true;
        }

        private bool Open(List<string> args)
        {
            int id;
            if (!OneFunctionId(args, out id))
            {
                return false;
            }
            OpenScreen(id, FunctionCall(id), NewInvokeId());
            return true;
        }

        /// <summary>Opens the screen of the function (its ProgId's class); false if there is none.</summary>
        private bool OpenScreen(int functionId, string functionCall, string invokeId)
        {
            if (_dtm.FindFunction(functionId) == null)
            {
                Print("function " + functionId + ": the DTM has no such function (functions lists them)");
                return false;
            }
            string progId = ((IDtmActiveXInformation)_dtm).GetActiveXProgId(functionCall);
            if (progId == "")
            {
                Print("function " + functionId + ": the DTM names no screen");
                return false;
            }
            Type type = Screens.Find(progId);
            if (type == null)
            {
                Print("function " + functionId + ": no class is registered for ProgId " + progId);
                return false;
            }
            string error = Screens.Open(functionId, SystemTag + " - function " + functionId, type, _dtm, invokeId, functionCall);
            Print("function " + functionId + ": " + (error ?? "screen " + type.FullName + " open in a window"));
            return error == null;
        }

        private bool Close(List<string> args)
        {
            int id;
            if (!OneFunctionId(args, out id))
            {
                return false;
            }
            Print("function " + id + ": " + (Screens.Close(id) ? "screen closed" : "no open screen"));
            return true;
        }

        private bool Online(List<string> args)
        {
            if (args.Count != 0)
            {
                return false;
            }
            if (_dtm.State == CWGenericBase.FDT_STATE.StateConnected)
            {
                Print("already online");
                return true;
            }
            long mark = Mark();
            if (!_dtm.Connect())
            {
                Print("connect not possible (no communication)");
                return true;
            }
            FrameEvent end = WaitFor(mark, e => (e.Kind == "online" && e.Success) || (e.Kind == "state" && e.Text == "StateDisconnected"), TimeoutMs);
            Print(end == null ? "connect: no answer in time" : end.Kind == "online" ? "connect: ok" : "connect: failed");
            return true;
        }

        private bool Offline(List<string> args)
        {
            if (args.Count != 0)
            {
                return false;
            }
            long mark = Mark();
            if (!_dtm.Disconnect())
            {
                Print("not online");
                return true;
            }
            FrameEvent end = WaitFor(mark, e => e.Kind == "state" && e.Text == "StateDisconnected", TimeoutMs);
            Print(end == null ? "disconnect: no answer in time" : "disconnect: ok");
            return true;
        }

        private bool State(List<string> args)
        {
            Print("state " + _dtm.State + (_dtm.State == CWGenericBase.FDT_STATE.StateConnected ? " (online)" : " (offline)")
                + ", open screens: " + (Screens.OpenFunctions.Length == 0 ? "none" : string.Join(", ", Screens.OpenFunctions))
                + ", children: " + Children.Count + ", channel transactions: " + Channel.Transactions);
            return true;
        }

        private bool Transfer(List<string> args, bool upload)
        {
            bool wait = args.Count == 0;
            if (!wait && !(args.Count == 1 && args[0] == "nowait"))
            {
                return false;
            }
            string invokeId = NewInvokeId();
            long mark = Mark();
            IDtmOnlineParameter online = _dtm;
            bool started = upload ? online.UploadRequest(invokeId) : online.DownloadRequest(invokeId);
            if (!started)
            {
                Print((upload ? "upload" : "download") + " refused (no communication)");
                return true;
            }
            _transferInvokeId = invokeId;
            _transferIsUpload = upload;
            _transferMark = mark;
            Print((upload ? "upload" : "download") + " started");
            if (wait)
            {
                WaitTransfer(new List<string>());
            }
            return true;
        }

        private bool WaitTransfer(List<string> args)
        {
            string invokeId = _transferInvokeId;
            if (invokeId == null)
            {
                Print("no upload or download running");
                return true;
            }
            string kind = _transferIsUpload ? "upload" : "download";
            FrameEvent end = WaitFor(_transferMark, e => e.Kind == kind && e.InvokeId == invokeId, TimeoutMs);
            if (end == null)
            {
                Print(kind + ": no end reported in time");
            }
            _transferInvokeId = null;
            return true;
        }

        private bool Cancel(List<string> args)
        {
            if (_transferInvokeId == null)
            {
                Print("no upload or download running");
                return true;
            }
            if (((IDtmOnlineParameter)_dtm).CancelAction(_transferInvokeId))
            {
                // A cancelled transfer reports no end.
                Print("cancel: the DTM cancelled it");
                _transferInvokeId = null;
            }
            else
            {
                Print("cancel: the DTM reports nothing cancelled");
            }
            return true;
        }

        private bool Scan(List<string> args)
        {
            bool topology = args.Count == 1 && args[0] == "topology";
            if (args.Count > 1 || (args.Count == 1 && !topology))
            {
                return false;
            }
            IFdtChannel channel = ((IDtmChannel)_dtm).GetChannels().FirstOrDefault();
            if (channel == null)
            {
                Print("the DTM has no channel");
                return true;
            }
            string invokeId = NewInvokeId();
            long mark = Mark();
            bool started = topology ? ((IFdtChannelSubTopology)channel).ScanRequest(invokeId) : ((IFdtChannelScan)channel).ScanRequest(invokeId, ScanRequestDocument);
            if (!started)
            {
                Print("scan refused");
                return true;
            }
            FrameEvent answer = WaitFor(mark, e => e.Kind == "scan" && e.InvokeId == invokeId, TimeoutMs);
            if (answer == null)
            {
                Print("scan: no answer in time");
                return true;
            }
            List<ScannedDevice> devices = ScannedDevice.Read(answer.Text);
            lock (_scanned)
            {
                _scanned.Clear();
                _scanned.AddRange(devices);
            }
            Print("scan: " + devices.Count + " device(s)");
            for (int i = 0; i < devices.Count; i++)
            {
                Print("  " + (i + 1) + ": " + devices[i]);
            }
            return true;
        }

        private bool Add(List<string> args)
        {
            IList<ScannedDevice> scanned = Scanned;
            List<int> chosen = new List<int>();
            if (args.Count == 0 || (args.Count == 1 && args[0] == "all"))
            {
                chosen.AddRange(Enumerable.Range(1, scanned.Count));
            }
            else
            {
                foreach (string arg in args)
                {
                    int n;
                    if (!int.TryParse(arg, out n) || n < 1 || n > scanned.Count)
                    {
                        Print("no scanned device " + arg + " (scan lists them)");
                        return true;
                    }
                    chosen.Add(n);
                }
            }
            if (chosen.Count == 0)
            {
                Print("no devices scanned (scan first)");
                return true;
            }
            IFdtChannel channel = ((IDtmChannel)_dtm).GetChannels().FirstOrDefault();
            IFdtChannelSubTopology subTopology = channel as IFdtChannelSubTopology;
            if (subTopology == null)
            {
                Print("the DTM has no channel for children");
                return true;
            }
            foreach (int n in chosen)
            {
                ScannedDevice device = scanned[n - 1];
                string childTag = SystemTag + "/" + device.Tag;
                if (Children.Any(c => c.SystemTag == childTag))
                {
                    Print("child " + childTag + " is already there");
                    continue;
                }
                ChildDtm child = new ChildDtm(childTag, device.Tag);
                child.Environment(childTag, this);
                child.InitNew(null);
                child.Config(null);
                child.Aborted += c => Print("* child " + c.SystemTag + ": connection aborted by the channel");
                lock (_children)
                {
                    _children.Add(child);
                }
                if (!subTopology.ValidateAddChild(childTag))
                {
                    lock (_children)
                    {
                        _children.Remove(child);
                    }
                    Print("child " + childTag + ": refused by the channel");
                    continue;
                }
                subTopology.OnAddChild(childTag);
                child.SetCommunication((IFdtCommunication)channel);
                Print("child " + Children.Count + ": " + childTag + " added (protocol index " + child.ProtocolIndex + ", addressing mode " + child.AddressingMode + ", long tag \"" + child.LongTag + "\")");
            }
            return true;
        }

        private bool ListChildren(List<string> args)
        {
            IList<ChildDtm> children = Children;
            if (children.Count == 0)
            {
                Print("no children");
            }
            for (int i = 0; i < children.Count; i++)
            {
                ChildDtm c = children[i];
                Print((i + 1) + ": " + c.SystemTag + ", tag \"" + c.Tag + "\", long tag \"" + c.LongTag + "\", address " + c.SlaveAddress + ", protocol index " + c.ProtocolIndex + (c.Connected ? ", connected" : ""));
            }
            return true;
        }

        private bool Child(List<string> args)
        {
            if (args.Count < 2)
            {
                return false;
            }
            ChildDtm child = FindChild(args[0]);
            if (child == null)
            {
                Print("no child " + args[0] + " (children lists them)");
                return true;
            }
            switch (args[1].ToLowerInvariant())
            {
                case "connect":
                    string refused = child.Connect(TimeoutMs);
                    Print("child " + child.SystemTag + ": " + (refused ?? "connected through the gateway's channel"));
                    return true;
                case "disconnect":
                    string failed = child.Disconnect(TimeoutMs);
                    Print("child " + child.SystemTag + ": " + (failed ?? "disconnected"));
                    return true;
                case "cmd":
                    int command;
                    if (args.Count < 3 || args.Count > 4 || !int.TryParse(args[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out command) || command < 0 || command > 255)
                    {
                        return false;
                    }
                    byte[] data = args.Count == 4 ? Hex.Parse(args[3]) : new byte[0];
                    if (!child.Connected)
                    {
                        Print("child " + child.SystemTag + ": not connected");
                        return true;
                    }
                    HartReply reply = child.Command(command, data, TimeoutMs);
                    Print("child " + child.SystemTag + ": " + (reply == null ? "command " + command + " not passed (refused or no answer)" : reply.Describe()));
                    return true;
                default:
                    return false;
            }
        }

        private bool PrintDocument(List<string> args)
        {
            if (args.Count < 1 || args.Count > 2 || (args[0] != "offline" && args[0] != "online"))
            {
                return false;
            }
            int functionId = args[0] == "offline" ? 4 : 2;
            string document = ((IDtmDocumentation)_dtm).GetDocumentation(FunctionCall(functionId));
            if (string.IsNullOrEmpty(document))
            {
                Print("print " + args[0] + ": no document");
                return true;
            }
            if (args.Count == 2)
            {
                File.WriteAllText(args[1], document, new UTF8Encoding(false));
            }
            XmlDocument doc = Load(document);
            if (doc == null)
            {
                Print("print " + args[0] + ": the document is not XML");
                return true;
            }
            int variables = 0;
            int groups = 0;
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                PrintDocumentElement(element, 0, ref variables, ref groups);
            }
            Print("print " + args[0] + ": " + variables + " variables in " + groups + " groups" + (args.Count == 2 ? ", saved to " + args[1] : ""));
            return true;
        }

        private void PrintDocumentElement(XmlElement element, int level, ref int variables, ref int groups)
        {
            const string fdt = "x-schema:FDTDataTypesSchema.xml";
            string indent = new string(' ', 2 * level);
            switch (element.LocalName)
            {
                case "DocumentInformation":
                    Print(indent + "document of " + element.GetAttribute("deviceName", fdt) + ", " + element.GetAttribute("systemTag", fdt) + ", " + element.GetAttribute("date", fdt));
                    break;
                case "DocumentVariables":
                    groups++;
                    Print(indent + "[" + element.GetAttribute("name", fdt) + "]");
                    foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
                    {
                        PrintDocumentElement(child, level + 1, ref variables, ref groups);
                    }
                    break;
                case "DocumentVariable":
                    variables++;
                    XmlElement unit = element.SelectSingleNode(".//*[local-name()='EnumeratorEntry']") as XmlElement;
                    Print(indent + element.GetAttribute("name", fdt) + " = " + element.GetAttribute("display", fdt) + (unit == null ? "" : " " + unit.GetAttribute("name")));
                    break;
            }
        }

        private bool Save(List<string> args)
        {
            if (args.Count != 1)
            {
                return false;
            }
            using (FileStream stream = new FileStream(args[0], FileMode.Create, FileAccess.Write))
            {
                ((IPersistStreamInit)_dtm).Save(stream);
                Print("instance data saved to " + args[0] + " (" + stream.Length + " bytes)");
            }
            return true;
        }

        private bool LoadInstance(List<string> args)
        {
            if (args.Count != 1)
            {
                return false;
            }
            if (!File.Exists(args[0]))
            {
                Print("no file " + args[0]);
                return true;
            }
            Start(args[0]);
            return true;
        }

        private bool GetVariable(List<string> args)
        {
            eOnOfflineIdx dataSet;
            if (args.Count < 1 || args.Count > 2 || !DataSet(args.Count == 2 ? args[1] : null, out dataSet))
            {
                return false;
            }
            string value = GetValue(args[0], dataSet == eOnOfflineIdx.Online);
            if (value != null)
            {
                Print(args[0] + " = " + value + " (" + DataSetName(dataSet) + ")");
            }
            return true;
        }

        private bool SetVariable(List<string> args)
        {
            eOnOfflineIdx dataSet = eOnOfflineIdx.Offline;
            if (args.Count < 2 || args.Count > 3 || (args.Count == 3 && !DataSet(args[2], out dataSet)))
            {
                return false;
            }
            bool? done = SetValue(args[0], args[1], dataSet == eOnOfflineIdx.Online);
            if (done.HasValue)
            {
                Print(args[0] + " = " + GetValue(args[0], dataSet == eOnOfflineIdx.Online) + " (" + DataSetName(dataSet) + (done.Value ? "" : ", the driver did not confirm the write") + ")");
            }
            return true;
        }

        /// <summary>A variable of the DTM's device driver as text (strings in quotes); null (reason printed) if there is none.</summary>
        public string GetValue(string variable, bool online = false)
        {
            int attr = Attribute(variable, eTLOKind.variable, 7);
            if (attr == 0)
            {
                return null;
            }
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            return Describe(_dtm.DeviceDriver.TriggerObserve(attr, online ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline, out attrFlags, out paramFlags));
        }

        /// <summary>
        /// Sets a variable of the DTM's device driver (as a screen does) and waits until the driver
        /// has handled it; null (reason printed) if there is no such variable.
        /// </summary>
        public bool? SetValue(string variable, object value, bool online = false)
        {
            int attr = Attribute(variable, eTLOKind.variable, 7);
            if (attr == 0)
            {
                return null;
            }
            return SetValue(attr, online ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline, value);
        }

        private static string DataSetName(eOnOfflineIdx dataSet)
        {
            return dataSet == eOnOfflineIdx.Online ? "online" : "offline";
        }

        /// <summary>Sets a value through the device driver and waits until it is handled.</summary>
        private bool SetValue(int attr, eOnOfflineIdx dataSet, object value)
        {
            using (ManualResetEvent handled = new ManualResetEvent(false))
            {
                _dtm.DeviceDriver.ValueMenuItemSetValue(attr, dataSet, value, (v, f, a, o) =>
                {
                    try
                    {
                        handled.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                return handled.WaitOne(Math.Min(TimeoutMs, 30000));
            }
        }

        private bool RunMethod(List<string> args)
        {
            eOnOfflineIdx dataSet = eOnOfflineIdx.Online;
            int functionId;
            if (args.Count >= 1 && args.Count <= 2 && int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out functionId))
            {
                return RunFunctionMethod(functionId, args.Count == 2 ? args[1] : null);
            }
            if (args.Count < 1 || args.Count > 2 || (args.Count == 2 && !DataSet(args[1], out dataSet)))
            {
                return false;
            }
            if (Attribute(args[0], eTLOKind.method, 2) != 0)
            {
                eMethodExecStatus? status = RunMethod(args[0], dataSet == eOnOfflineIdx.Online);
                Print("method " + args[0] + ": " + (status.HasValue ? status.Value.ToString() : "no end reported in time"));
            }
            return true;
        }

        /// <summary>
        /// Runs a method of a function's menu as the button of its screen does: the methods of the
        /// menu tree of the function's root menu (init string RootMenu=…), in the data set the
        /// function names (OnlineDataSet=True: online). With one method in the menu it needs no
        /// name; with several the method's name chooses (without one their labels are listed).
        /// </summary>
        private bool RunFunctionMethod(int functionId, string method)
        {
            CWGenericBase.FunctionEntry function = _dtm.FindFunction(functionId);
            if (function == null)
            {
                Print("no function " + functionId + " (functions lists them)");
                return true;
            }
            string rootMenu = null;
            bool online = false;
            foreach (string part in (function.InitString ?? "").Split('|'))
            {
                int eq = part.IndexOf('=');
                string key = eq < 0 ? part.Trim() : part.Substring(0, eq).Trim();
                string value = eq < 0 ? "" : part.Substring(eq + 1).Trim();
                if (key.Equals("RootMenu", StringComparison.OrdinalIgnoreCase))
                {
                    rootMenu = value;
                }
                else if (key.Equals("OnlineDataSet", StringComparison.OrdinalIgnoreCase))
                {
                    online = value.Equals("True", StringComparison.OrdinalIgnoreCase);
                }
            }
            IDeviceDriver driver = _dtm.DeviceDriver;
            short root = driver == null || string.IsNullOrEmpty(rootMenu) ? (short)0 : driver.GetTLOId(rootMenu);
            if (root == 0)
            {
                Print("function " + functionId + ": no menu of the device driver");
                return true;
            }
            eOnOfflineIdx dataSet = online ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline;
            List<short> methods = new List<short>();
            CollectMethods(driver, root, dataSet, methods, new HashSet<short>());
            short chosen = method == null ? (short)0 : driver.GetTLOId(method);
            if (methods.Count == 0 || (method == null && methods.Count > 1) || (method != null && !methods.Contains(chosen)))
            {
                Print("function " + functionId + " (" + rootMenu + "): " + (methods.Count == 0 ? "no methods" : "methods " + string.Join(", ", methods.Select(m => "\"" + Label(driver, m, dataSet) + "\""))
                    + (method == null ? "" : "; " + method + " is not one of them")));
                return true;
            }
            if (method == null)
            {
                chosen = methods[0];
            }
            eMethodExecStatus? status = RunMethod(driver.GetTLOAttributeId(chosen, 2), online);
            Print("function " + functionId + ": method \"" + Label(driver, chosen, dataSet) + "\": " + (status.HasValue ? status.Value.ToString() : "no end reported in time"));
            return true;
        }

        /// <summary>The label of a TLO (its attribute 0) in the data set; empty if none.</summary>
        private static string Label(IDeviceDriver driver, short tlo, eOnOfflineIdx dataSet)
        {
            int attr = driver.GetTLOAttributeId(tlo, 0);
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            IAttributeValueBase value = attr == 0 ? null : driver.TriggerObserve(attr, dataSet, out attrFlags, out paramFlags);
            return value == null ? "" : Describe(value).Trim('"');
        }

        /// <summary>The methods of a menu and its sub-menus (attribute 2, the menu items), in order, each once.</summary>
        private static void CollectMethods(IDeviceDriver driver, short menu, eOnOfflineIdx dataSet, List<short> methods, HashSet<short> seen)
        {
            if (!seen.Add(menu))
            {
                return;
            }
            int attr = driver.GetTLOAttributeId(menu, 2);
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            IAttrValueMenuItems items = attr == 0 ? null : driver.TriggerObserve(attr, dataSet, out attrFlags, out paramFlags) as IAttrValueMenuItems;
            foreach (short item in items == null ? new short[0] : items.Items)
            {
                if (items.IsHidden(item))
                {
                    continue;
                }
                eTLOKind kind = driver.GetTLOKind(item);
                if (kind == eTLOKind.method && !methods.Contains(item))
                {
                    methods.Add(item);
                }
                else if (kind == eTLOKind.menu)
                {
                    CollectMethods(driver, item, dataSet, methods, seen);
                }
            }
        }

        /// <summary>
        /// Runs a method of the DTM's device driver by name and waits for its end; online (the
        /// default, as the DTM's online screens run them) the driver asks for the connection
        /// first. Null if it did not end in time (or there is no such method, reason printed).
        /// </summary>
        public eMethodExecStatus? RunMethod(string method, bool online = true)
        {
            int attr = Attribute(method, eTLOKind.method, 2);
            return attr == 0 ? null : RunMethod(attr, online);
        }

        /// <summary>Runs the method of the attribute (its attribute 2) and waits for its end; null if it did not end in time.</summary>
        private eMethodExecStatus? RunMethod(int attr, bool online)
        {
            eMethodExecStatus? status = null;
            using (ManualResetEvent finished = new ManualResetEvent(false))
            {
                _dtm.DeviceDriver.MethodMenuItemExecute(attr, online ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline, s =>
                {
                    if (s == eMethodExecStatus.Running)
                    {
                        return;
                    }
                    status = s;
                    try
                    {
                        finished.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                finished.WaitOne(TimeoutMs);
            }
            return status;
        }

        private bool GatewayCommand(List<string> args)
        {
            if (args.Count == 0)
            {
                Print("gateway \"" + Gateway.Values["long_tag"] + "\", message \"" + Gateway.Values["message"] + "\", device id " + Gateway.Values["device_id"]
                    + ", " + Gateway.SubDevices.Count + " sub-devices, " + (Channel.DeviceAnswers ? "answering" : "not answering (unplugged)")
                    + ", " + Channel.Transactions + " transactions, settings " + GatewaySettingsPath);
                return true;
            }
            switch (args[0].ToLowerInvariant())
            {
                case "unplug":
                    Channel.DeviceAnswers = false;
                    Print("gateway unplugged: transactions are not answered");
                    return args.Count == 1;
                case "plug":
                    Channel.DeviceAnswers = true;
                    Print("gateway plugged in");
                    return args.Count == 1;
                case "list":
                    for (int i = 0; i < Gateway.SubDevices.Count; i++)
                    {
                        SubDevice d = Gateway.SubDevices[i];
                        Print("  " + (i + 1) + ": \"" + d.LongTag + "\" io card " + d.IoCard + " channel " + d.Channel + ", status " + d.Status + ", device type 0x" + d.ExpandedDeviceType.ToString("X4") + ", device id 0x" + d.DeviceId.ToString("X6"));
                    }
                    return args.Count == 1;
                case "sub":
                    int n;
                    if (args.Count < 2 || args.Count > 3 || !int.TryParse(args[1], out n))
                    {
                        return false;
                    }
                    if (n < 1 || n > Gateway.SubDevices.Count)
                    {
                        Print("no sub-device " + n + " (gateway list)");
                        return true;
                    }
                    SubDevice sub = Gateway.SubDevices[n - 1];
                    string name = args.Count == 3 ? args[2] : "long_tag";
                    Print("sub-device " + n + " " + name + " = " + GatewayValue(sub, name));
                    return true;
                default:
                    if (args.Count != 1)
                    {
                        return false;
                    }
                    Print("gateway " + args[0] + " = " + GatewayValue(Gateway.Values, args[0]));
                    return true;
            }
        }

        private bool LanguageCommand(List<string> args)
        {
            int lcid;
            string word = args.Count == 1 ? args[0] : "";
            bool hex = word.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
            if (!int.TryParse(hex ? word.Substring(2) : word, hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture, out lcid))
            {
                return false;
            }
            bool ok = ((IDtm)_dtm).SetLanguage(lcid);
            if (ok)
            {
                Language = lcid;
            }
            Print("language 0x" + lcid.ToString("X4") + (ok ? " (" + _dtm.LanguageId + ")" : ": refused by the DTM"));
            return true;
        }

        private bool UserCommand(List<string> args)
        {
            string[] levels = { "Observer", "Operator", "Maintenance", "PlanningEngineer", "Administrator", "OEMService" };
            if (args.Count > 1 || (args.Count == 1 && !levels.Contains(args[0], StringComparer.OrdinalIgnoreCase)))
            {
                return false;
            }
            if (args.Count == 1)
            {
                UserLevel = levels.First(l => string.Equals(l, args[0], StringComparison.OrdinalIgnoreCase));
            }
            Print("user level " + UserLevel + (args.Count == 1 ? " (given to the DTM at its next start: new or load)" : ""));
            return true;
        }

        private static string GatewayValue(HartValues values, string name)
        {
            try
            {
                return "\"" + values[name] + "\"";
            }
            catch (ArgumentException e)
            {
                return "(" + e.Message + ")";
            }
        }

        #endregion

        #region helpers of the commands

        private ChildDtm FindChild(string which)
        {
            IList<ChildDtm> children = Children;
            int n;
            if (int.TryParse(which, out n))
            {
                return n >= 1 && n <= children.Count ? children[n - 1] : null;
            }
            return children.FirstOrDefault(c => c.SystemTag == which || c.Tag == which || c.LongTag == which || c.SystemTag == SystemTag + "/" + which);
        }

        /// <summary>The attribute of a driver TLO by name (printing why not when there is none): 0 if none.</summary>
        private int Attribute(string name, eTLOKind kind, short attributeType)
        {
            IDeviceDriver driver = _dtm.DeviceDriver;
            if (driver == null)
            {
                Print("the DTM has no device driver");
                return 0;
            }
            short tlo = driver.GetTLOId(name);
            if (tlo == 0)
            {
                Print("the device driver has no " + name);
                return 0;
            }
            if (driver.GetTLOKind(tlo) != kind)
            {
                Print(name + " is a " + driver.GetTLOKind(tlo) + ", not a " + kind);
                return 0;
            }
            int attr = driver.GetTLOAttributeId(tlo, attributeType);
            if (attr == 0)
            {
                Print(name + " has no attribute " + attributeType);
            }
            return attr;
        }

        private static bool DataSet(string word, out eOnOfflineIdx dataSet)
        {
            dataSet = eOnOfflineIdx.Offline;
            if (word == null || word == "offline")
            {
                return true;
            }
            if (word == "online")
            {
                dataSet = eOnOfflineIdx.Online;
                return true;
            }
            return false;
        }

        /// <summary>A driver value as text.</summary>
        public static string Describe(IAttributeValueBase value)
        {
            if (value == null)
            {
                return "(no value)";
            }
            if (value is IParamValueString)
            {
                return "\"" + ((IParamValueString)value).GetValueString() + "\"";
            }
            if (value is IAttrValueStringId)
            {
                return "\"" + ((IAttrValueStringId)value).GetValueString() + "\"";
            }
            if (value is IAttrValueUnsignedInteger1)
            {
                return ((IAttrValueUnsignedInteger1)value).GetValue().ToString(CultureInfo.InvariantCulture);
            }
            if (value is IAttrValueUnsignedInteger2)
            {
                return ((IAttrValueUnsignedInteger2)value).GetValue().ToString(CultureInfo.InvariantCulture);
            }
            if (value is IAttrValueUnsignedInteger4)
            {
                return ((IAttrValueUnsignedInteger4)value).GetValue().ToString(CultureInfo.InvariantCulture);
            }
            if (value is IAttrValueSignedInteger4)
            {
                return ((IAttrValueSignedInteger4)value).GetValue().ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        private bool OneFunctionId(List<string> args, out int id)
        {
            id = 0;
            return args.Count == 1 && int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
        }

        public static string FunctionCall(int functionId)
        {
            return "<FDT><FunctionCall functionId=\"" + functionId.ToString(CultureInfo.InvariantCulture) + "\"/></FDT>";
        }

        private static string NewInvokeId()
        {
            return Guid.NewGuid().ToString().ToLowerInvariant();
        }

        private static string Show(string text)
        {
            return string.IsNullOrEmpty(text) ? "(none)" : text;
        }

        private static string OneLine(string text)
        {
            return (text ?? "").Replace("\r", "").Replace("\n\n", " - ").Replace("\n", " ");
        }

        private static string ChannelName(IFdtChannel channel)
        {
            XmlDocument doc = Load(channel.GetChannelParameters("", ""));
            XmlElement element = doc == null ? null : First(doc, "Channel");
            return element == null ? "?" : element.GetAttribute("name");
        }

        private string ChannelPath()
        {
            IFdtChannel channel = _dtm == null ? null : ((IDtmChannel)_dtm).GetChannels().FirstOrDefault();
            XmlDocument doc = channel == null ? null : Load(channel.GetChannelParameters("", ""));
            XmlElement element = doc == null ? null : First(doc, "Channel");
            return element == null ? "" : element.GetAttribute("channelPath");
        }

        internal static XmlDocument Load(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(xml);
                return doc;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        internal static XmlElement First(XmlDocument doc, string localName)
        {
            return doc.SelectSingleNode("//*[local-name()='" + localName + "']") as XmlElement;
        }

        /// <summary>Splits a command line into words; double quotes keep blanks in one word.</summary>
        public static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    word = word ?? new StringBuilder();
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (word != null)
                    {
                        words.Add(word.ToString());
                        word = null;
                    }
                }
                else
                {
                    (word = word ?? new StringBuilder()).Append(c);
                }
            }
            if (word != null)
            {
                words.Add(word.ToString());
            }
            return words;
        }

        /// <summary>Progress lines: the first of a title, then one a quarter (the driver reports many small steps).</summary>
        private void PrintProgress(string title, short percent)
        {
            string key = OneLine(title) + "/" + (percent < 0 ? -1 : percent / 25);
            lock (_outLock)
            {
                if (key == _lastProgress)
                {
                    return;
                }
                _lastProgress = key;
            }
            Print("* progress: " + OneLine(title) + (percent >= 0 ? " " + percent + "%" : ""));
        }

        #endregion

        #region IDtmEvents

        void IDtmEvents.OnErrorMessage(string systemTag, string errorMessage)
        {
            Print("* error message: " + OneLine(errorMessage));
            Record("error", null, false, errorMessage);
        }

        void IDtmEvents.OnProgress(string systemTag, string title, short percent, bool show)
        {
            if (show)
            {
                PrintProgress(title, percent);
            }
        }

        void IDtmEvents.OnUploadFinished(string systemTag, string invokeId, bool success)
        {
            Print("* upload finished: " + (success ? "ok" : "failed"));
            Record("upload", invokeId, success, null);
        }

        void IDtmEvents.OnDownloadFinished(string systemTag, string invokeId, bool success)
        {
            Print("* download finished: " + (success ? "ok" : "failed"));
            Record("download", invokeId, success, null);
        }

        /// <summary>As a frame does, the function list is read again; changes of a function's status are printed.</summary>
        void IDtmEvents.OnFunctionChanged(string systemTag)
        {
            DDFDTFrameWorkMain dtm = _dtm;
            XmlDocument doc = dtm == null ? null : Load(((IDtm)dtm).GetFunctions(0));
            if (doc != null)
            {
                List<string> changes = new List<string>();
                lock (_functionStatus)
                {
                    foreach (XmlElement f in doc.SelectNodes("//*[local-name()='Function']"))
                    {
                        string id = f.GetAttribute("functionId");
                        string status;
                        if (_functionStatus.TryGetValue(id, out status) && status != f.GetAttribute("status"))
                        {
                            changes.Add(id + " " + f.GetAttribute("status"));
                        }
                        _functionStatus[id] = f.GetAttribute("status");
                    }
                }
                if (changes.Count > 0)
                {
                    Print("* function list changed: " + string.Join(", ", changes));
                }
            }
            Record("functions", null, true, null);
        }

        void IDtmEvents.OnOnlineStateChanged(string systemTag, bool online)
        {
            Print("* " + (online ? "online" : "offline"));
            Record("online", null, online, null);
        }

        void IDtmEvents.OnScanResponse(string systemTag, string invokeId, string response)
        {
            Record("scan", invokeId, true, response);
        }

        void IDtmEvents.OnInvokedFunctionFinished(string systemTag, string invokeId, bool success)
        {
            Record("invoked", invokeId, success, null);
        }

        #endregion

        #region IFdtTopology, IFdtActiveX

        string IFdtTopology.GetChildNodes(string systemTag)
        {
            StringBuilder sb = new StringBuilder("<DtmSystemTagList>");
            if (systemTag == SystemTag)
            {
                string path = System.Security.SecurityElement.Escape(ChannelPath());
                foreach (ChildDtm child in Children)
                {
                    sb.Append("<DtmSystemTag systemTag=\"").Append(System.Security.SecurityElement.Escape(child.SystemTag)).Append("\" channelPath=\"").Append(path).Append("\"/>");
                }
            }
            return sb.Append("</DtmSystemTagList>").ToString();
        }

        IDtm IFdtTopology.GetDtmForSystemTag(string systemTag)
        {
            if (systemTag == SystemTag)
            {
                return _dtm;
            }
            return Children.FirstOrDefault(c => c.SystemTag == systemTag);
        }

        /// <summary>
        /// Only reports whether the tag belongs to the gateway DTM or to one of its children:
        /// nothing is released and the child stays in the list. In FDT this call hands back a DTM
        /// reference that was obtained through GetDtmForSystemTag, so that the frame can release
        /// it.
        /// </summary>
        bool IFdtTopology.ReleaseDtmForSystemTag(string systemTag)
        {
            return systemTag == SystemTag || Children.Any(c => c.SystemTag == systemTag);
        }

        bool IFdtActiveX.OpenActiveXControlRequest(string systemTag, string functionCall)
        {
            // A request from a child DTM is refused here (false), as is any request while no
            // gateway DTM is started. Only the gateway DTM's screens open. In FDT, the frame opens
            // the user interface of whichever DTM the system tag names.
            if (systemTag != SystemTag || _dtm == null)
            {
                return false;
            }
            return OpenScreen(CWGenericBase.CWBaseDTM.GetFunctionId(functionCall), functionCall, NewInvokeId());
        }

        #endregion

        private class Command
        {
            public string Name;
            public string Usage;
            public string Help;
            public bool NeedsDtm;
            public Func<List<string>, bool> Run;
        }
    }

    /// <summary>One event of the DTM as the frame got it.</summary>
    public class FrameEvent
    {
        public long Sequence;

        /// <summary>error, upload, download, functions, online, scan, invoked, state.</summary>
        public string Kind;

        public string InvokeId;

        public bool Success;

        public string Text;
    }

    /// <summary>A device of a scan answer (FDT 1.2.1 ScanIdentification or FDT 1.2 HARTDevice).</summary>
    public class ScannedDevice
    {
        public string Tag;
        public string Manufacturer;
        public string DeviceType;
        public string DeviceId;

        public override string ToString()
        {
            return "\"" + Tag + "\" manufacturer " + Manufacturer + ", device type " + DeviceType + (string.IsNullOrEmpty(DeviceId) ? "" : ", device id " + DeviceId);
        }

        internal static List<ScannedDevice> Read(string response)
        {
            List<ScannedDevice> devices = new List<ScannedDevice>();
            XmlDocument doc = FrameSession.Load(response);
            if (doc == null)
            {
                return devices;
            }
            foreach (XmlElement e in doc.SelectNodes("//*[local-name()='ScanIdentification']"))
            {
                devices.Add(new ScannedDevice
                {
                    Tag = Attr(e, "IdTag", "tag"),
                    Manufacturer = Attr(e, "IdManufacturer", "manufacturerIdentificationCode"),
                    DeviceType = Attr(e, "IdTypeID", "deviceTypeID"),
                    DeviceId = Attr(e, "IdSerialNumber", "deviceID"),
                });
            }
            foreach (XmlElement e in doc.SelectNodes("//*[local-name()='HARTDevice']"))
            {
                devices.Add(new ScannedDevice
                {
                    Tag = LocalAttribute(e, "tag"),
                    Manufacturer = LocalAttribute(e, "manufacturerId"),
                    DeviceType = LocalAttribute(e, "deviceTypeId"),
                });
            }
            return devices;
        }

        private static string Attr(XmlElement scan, string element, string attribute)
        {
            XmlElement e = scan.SelectSingleNode("*[local-name()='" + element + "']") as XmlElement;
            return e == null ? "" : LocalAttribute(e, attribute);
        }

        private static string LocalAttribute(XmlElement e, string localName)
        {
            foreach (XmlAttribute a in e.Attributes)
            {
                if (a.LocalName == localName)
                {
                    return a.Value;
                }
            }
            return "";
        }
    }
}
