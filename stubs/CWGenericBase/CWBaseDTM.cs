// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the base of a
// DTM. It implements the FDT 1.2 DTM interfaces (Jigfdt.Fdt100) and turns the frame's calls into
// the Handle*/Calculate*/On* overrides of the DTM, its communication module (CWBaseComm) and
// business object (CWBaseBusinessObject, which runs the device driver); it keeps the FDT state.
//
// HOW A FRAME DRIVES THIS DTM (calls in order; XML forms at each interface in
// stubs/Jigfdt.Fdt100/Fdt100.cs, HART transaction documents at the top of
// DDFDTFrameWork/CWHARTGWXmlConverter.cs):
//  1. dtm = new DDFDTFrameWork.DDFDTFrameWorkMain()  (IDtm, IDtm2, IDtmInformation, IDtmParameter,
//     IDtmOnlineParameter, IDtmDocumentation, IDtmActiveXInformation, IDtmChannel, IPersistStreamInit)
//  2. ((IDtmInformation)dtm).GetInformation("")            device types, protocols, version
//  3. ((IDtm)dtm).Environment(systemTag, frame)            frame: IFdtContainer, and IDtmEvents,
//     (or IDtm2.Environment2(systemTag, frame, userInfo))   IFdtTopology, IFdtActiveX if it has them
//  4. new instance: ((IDtm)dtm).InitNew(null)  (or IPersistStreamInit.InitNew())
//     stored instance: ((IPersistStreamInit)dtm).Load(stream)      -> device driver created, started
//  5. ((IDtm)dtm).Config(null)                             channels, labels, function list
//  6. the protocol: p = ((IDtmParameter)dtm).GetParameters("FDT"), set the index of activeProtocolId's
//     EnumeratorEntry to 0 (HART; 3 HART RS485, 5 HART-IP), ((IDtmParameter)dtm).SetParameters("FDT", p)
//     (the driver's default, 242 HART UDP, is refused by the DTM's SetCommunication);
//     ((IDtm)dtm).SetCommunication(parent)                 parent: the frame's IFdtCommunication, whose
//     GetSupportedProtocols must list that protocol (036D1498-387B-11D4-86E1-00E0987270B9 for HART)
//     ((IDtm)dtm).SetLanguage(0x0409); ((IDtm)dtm).PrivateDialogEnabled(true)
//  7. ((IDtm)dtm).GetFunctions(0)                          the function list (XML)
//     ((IDtmActiveXInformation)dtm).GetActiveXProgId / GetActiveXGuid(functionCall)
//     ((IDtm)dtm).InvokeFunctionRequest(invokeId, functionCall)  -> IFdtActiveX.OpenActiveXControlRequest;
//     the screen reports itself with dtm.ActiveX.ControlOpened(functionId, instanceId) and
//     ControlClosed(instanceId); dtm.FindFunction(functionId).InitString / .ProgId,
//     dtm.DeviceDriver and dtm.Components.GetComponent("SDKManager") are what it shows.
//  8. online: ((CWBaseDTM)dtm).Connect() -> parent.ConnectRequest(commEvents, invokeId, protocolId, frame);
//     the frame answers commEvents.OnConnectResponse(invokeId, answer), then the validation
//     transactions (HART commands 0 and 106) come as parent.TransactionRequest(invokeId, doc), each
//     answered with commEvents.OnTransactionResponse(invokeId, answer); IDtmEvents.OnOnlineStateChanged(true)
//     tells the end. While online the device driver's commands come the same way.
//     offline: ((CWBaseDTM)dtm).Disconnect() -> parent.DisconnectRequest(invokeId, commRef),
//     answered with commEvents.OnDisconnectResponse(invokeId, "").
//  9. ((IDtmOnlineParameter)dtm).UploadRequest(invokeId) / DownloadRequest(invokeId)  (connect first if
//     needed) -> IDtmEvents.OnUploadFinished / OnDownloadFinished; CancelAction(invokeId).
// 10. ((IDtmDocumentation)dtm).GetDocumentation(functionCall)   functions 4 (offline), 2 (online, uploads first)
// 11. channel: ((IDtmChannel)dtm).GetChannels()[0] is IFdtChannel, IFdtChannelScan, IFdtChannelSubTopology
//     and IFdtCommunication (for child DTMs); ScanRequest(invokeId, request) -> IDtmEvents.OnScanResponse.
// 12. ((IPersistStreamInit)dtm).Save(stream)               the instance data (device driver data set)
// 13. ((IDtm)dtm).Release()
// All answers may come on any thread and inside the request call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using DeviceDriverAccess;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using Types;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.JobManager;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    /// <summary>The identity of the device type a DTM validates a device against.</summary>
    public class DeviceTypeIdentity
    {
        internal DeviceTypeIdentity(uint manufacturerId, uint deviceTypeId, uint deviceTypeRev)
        {
            ManufacturerId = manufacturerId;
            DeviceTypeId = deviceTypeId;
            DeviceTypeRev = deviceTypeRev;
        }

        public uint ManufacturerId { get; private set; }

        public uint DeviceTypeId { get; private set; }

        public uint DeviceTypeRev { get; private set; }
    }

    /// <summary>The base of a DTM.</summary>
    public abstract class CWBaseDTM : IDtm, IDtmInformation, IDtmParameter, IDtmOnlineParameter, IDtmDocumentation, IDtmActiveXInformation, IDtmChannel, IPersistStreamInit
    {
        /// <summary>The component category of FDT DTMs (written at COM registration).</summary>
        private const string _cstrCatIdFdtDtm = "{036D1490-387B-11D4-86E1-00E0987270B9}";
        private const string _cstrInstanceDataElement = "DtmInstanceData";

        private readonly object _stateLock = new object();
        private readonly List<CWChannel> _channels = new List<CWChannel>();
        private FDT_STATE _state = FDT_STATE.StateStart;
        private FunctionInfo _functions;
        private string _dtmDeviceName;
        private string _tag;
        private int? _slaveAddress;
        private bool _channelsInitialized;
        private bool _configured;
        private bool _released;

        protected CWBaseDTM()
        {
            Tracer = new CWTracer(GetType().Name);
            Events = new CWEvents(this);
            Components = new Components();
            Resource = new Resource();
            Configuration = new DtmConfiguration();
            Topology = new Topology(this);
            Delegates = new DtmDelegates();
            ActiveX = new CWActiveX(this);
            JobManager = new clsJobManager();
            LanguageId = "en-US";
            DtmDataPath = Path.GetDirectoryName(GetType().Assembly.Location) ?? AppDomain.CurrentDomain.BaseDirectory;
        }

        #region library objects

        public CWTracer Tracer { get; private set; }

        public CWEvents Events { get; private set; }

        public Components Components { get; private set; }

        public Resource Resource { get; private set; }

        public DtmConfiguration Configuration { get; private set; }

        public Topology Topology { get; private set; }

        public DtmDelegates Delegates { get; private set; }

        public CWActiveX ActiveX { get; private set; }

        public clsJobManager JobManager { get; private set; }

        public CWBaseComm CommModule { get; private set; }

        public CWBaseBusinessObject BusinessObject { get; private set; }

        #endregion

        #region DTM data

        /// <summary>The DTM's system tag (IDtm.Environment).</summary>
        public string SystemTag { get; private set; }

        /// <summary>The frame (IDtm.Environment).</summary>
        public IFdtContainer FdtContainer { get; private set; }

        /// <summary>The frame's user information (IDtm2.Environment2).</summary>
        public string UserInfo { get; private set; }

        /// <summary>The label the frame shows for the DTM (IDtm2.SetSystemGuiLabel).</summary>
        public string SystemGuiLabel { get; private set; }

        /// <summary>The folder of the DTM's data (its assembly's folder).</summary>
        public string DtmDataPath { get; protected set; }

        /// <summary>The folder of the XML schemas of the DTM's documents.</summary>
        public string XMLSchemaPath
        {
            get { return Path.Combine(DtmDataPath, "Schema"); }
        }

        /// <summary>The user interface culture name (IDtm.SetLanguage), e.g. "en-US".</summary>
        public string LanguageId { get; private set; }

        /// <summary>Whether the DTM may open dialogs of its own (IDtm.PrivateDialogEnabled).</summary>
        public bool PrivateDialogsEnabled { get; private set; }

        public Version AssemblyVersion
        {
            get { return GetType().Assembly.GetName().Version; }
        }

        /// <summary>The device type the instance is for (InitNew), else the first of the information.</summary>
        public string DtmDeviceName
        {
            get
            {
                if (_dtmDeviceName == null)
                {
                    InformationInfo info = Information();
                    _dtmDeviceName = info.DeviceTypes.Count > 0 ? info.DeviceTypes[0].Name : (info.Name ?? GetType().Name);
                }
                return _dtmDeviceName;
            }
        }

        /// <summary>The identity of the device type, from the device driver (zeros without one).</summary>
        public DeviceTypeIdentity ThisDeviceType
        {
            get
            {
                IDeviceType deviceType = DeviceDriverOf() as IDeviceType;
                return deviceType == null ? new DeviceTypeIdentity(0, 0, 0) : new DeviceTypeIdentity(deviceType.ManufacturerId, deviceType.DeviceTypeId, deviceType.DeviceRevisionId);
            }
        }

        /// <summary>The FDT state.</summary>
        public FDT_STATE State
        {
            get { return _state; }
        }

        public CWChannel Channel(string name)
        {
            lock (_channels)
            {
                return _channels.Find(c => c.Name == name);
            }
        }

        /// <summary>The function of the id in the current function list; null if there is none.</summary>
        public FunctionEntry FindFunction(int functionId)
        {
            FunctionInfo functions = _functions ?? CalculateFunctionList();
            return functions.Find(functionId);
        }

        /// <summary>The function id of a function call document (any functionId attribute; a plain number will do); -1 if none.</summary>
        public static int GetFunctionId(string functionCall)
        {
            int id;
            if (string.IsNullOrEmpty(functionCall))
            {
                return -1;
            }
            if (int.TryParse(functionCall.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                return id;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(functionCall);
                XmlNode attribute = doc.SelectSingleNode("//@*[local-name()='functionId']");
                if (attribute != null && int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    return id;
                }
            }
            catch (XmlException)
            {
            }
            return -1;
        }

        #endregion

        #region setup by the DTM

        /// <summary>Links the DTM's communication module and business object (in the DTM's constructor).</summary>
        protected bool InitializeComponents(CWBaseComm communication, CWBaseBusinessObject businessObject)
        {
            if (communication == null || businessObject == null)
            {
                return false;
            }
            CommModule = communication;
            BusinessObject = businessObject;
            businessObject.Initialize(this);
            communication.Initialize(this);
            return true;
        }

        protected void AddChannel(CWChannel channel)
        {
            lock (_channels)
            {
                _channels.Add(channel);
            }
        }

        protected void AddDeviceTypeAssemblies(ref InformationInfo DtmInfo, DeviceTypeInfo deviceType)
        {
            DtmInfo.AddDeviceType(deviceType);
        }

        /// <summary>Recalculates the function list; bNotify also tells the frame (OnFunctionChanged).</summary>
        protected void RecalculateFunctions(bool bNotify)
        {
            CalculateFunctionList();
            if (bNotify)
            {
                Events.OnFunctionChanged();
            }
        }

        /// <summary>
        /// The print document of a root menu of the device driver (the FDT form described at
        /// DocumentationWriter). Values come from the online data set for a menu whose name says
        /// "online", else from the offline one.
        /// </summary>
        protected string CreateDocumentation(string deviceName, string rootMenu)
        {
            IDeviceDriver driver = DeviceDriverOf();
            if (driver == null)
            {
                return "";
            }
            eOnOfflineIdx dataSet = rootMenu != null && rootMenu.IndexOf("online", StringComparison.OrdinalIgnoreCase) >= 0 ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline;
            DocumentationWriter writer = new DocumentationWriter(deviceName, SystemTag);
            new DDBrowser(driver, dataSet).Browse(new[] { rootMenu }, writer);
            return writer.Document;
        }

        /// <summary>Browses root menus of the device driver for an IBrowseModuleEvents (e.g. a text export).</summary>
        public void BrowseMenus(string[] rootMenus, eOnOfflineIdx dataSet, IBrowseModuleEvents events)
        {
            IDeviceDriver driver = DeviceDriverOf();
            if (driver != null)
            {
                new DDBrowser(driver, dataSet).Browse(rootMenus, events);
            }
        }

        internal IDeviceDriver DeviceDriverOf()
        {
            CWDDBusinessObject bo = BusinessObject as CWDDBusinessObject;
            return bo == null ? null : bo.DeviceDriver;
        }

        internal void SetState(FDT_STATE newState)
        {
            FDT_STATE oldState;
            lock (_stateLock)
            {
                oldState = _state;
                if (oldState == newState)
                {
                    return;
                }
                _state = newState;
            }
            Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.INFO, "State " + oldState + " -> " + newState);
            Delegates.RaiseStateChanged(Tracer, oldState, newState);
        }

        #endregion

        #region overridables

        /// <summary>The DTM's information (GetInformation).</summary>
        protected virtual void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
        }

        /// <summary>The DTM's parameters (GetParameters).</summary>
        protected virtual bool CalculateParameters(ref ParameterInfo ParamInfo)
        {
            return true;
        }

        /// <summary>The DTM's functions (GetFunctions, RecalculateFunctions).</summary>
        protected virtual bool CalculateFunctions(ref FunctionInfo FuncInfo)
        {
            return true;
        }

        /// <summary>Adds the DTM's channels (once, at the first Config).</summary>
        protected virtual bool InitializeChannels(string deviceName)
        {
            return true;
        }

        /// <summary>
        /// IDtm.Config: the base starts the data model (device driver), adds the channels and
        /// calls OnConfigured the first time.
        /// </summary>
        protected virtual bool HandleIDtm_Config(string userInfo)
        {
            if (!StartDataModel())
            {
                return false;
            }
            if (!_channelsInitialized)
            {
                _channelsInitialized = true;
                InitializeChannels(DtmDeviceName);
            }
            if (!_configured)
            {
                _configured = true;
                OnConfigured();
            }
            return true;
        }

        /// <summary>Called once, at the end of the first Config; the base calculates the function list.</summary>
        protected virtual void OnConfigured()
        {
            CalculateFunctionList();
        }

        /// <summary>IDtm.SetCommunication: the base hands the parent's communication to the communication module.</summary>
        protected virtual bool HandleIDtm_SetCommunication(IFdtCommunication communication)
        {
            if (CommModule == null)
            {
                return false;
            }
            CommModule.SetCommunication(communication);
            return true;
        }

        /// <summary>
        /// IDtm.InvokeFunctionRequest: the base asks the frame to open the function's screen; the
        /// function must exist and be enabled.
        /// </summary>
        protected virtual bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
        {
            FunctionEntry function = FindFunction((int)functionId);
            if (function == null || function.Status != STATUS.enabled)
            {
                Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Function " + functionId + (function == null ? " unknown" : " disabled"));
                return false;
            }
            IFdtActiveX frame = FdtContainer as IFdtActiveX;
            return frame != null && frame.OpenActiveXControlRequest(SystemTag, functionCall);
        }

        /// <summary>The ProgId of the function's screen; the base gives the function's registered ProgId.</summary>
        protected virtual bool HandleIDtmActiveXInformation_GetActiveXProgId(string functionCall, int iFunctionId, ref string ProgId)
        {
            FunctionEntry function = FindFunction(iFunctionId);
            if (function == null)
            {
                return false;
            }
            ProgId = function.ProgId;
            return true;
        }

        /// <summary>The class GUID of the function's screen; the base knows none (false).</summary>
        protected virtual bool HandleIDtmActiveXInformation_GetActiveXGuid(string functionCall, int iFunctionId, ref string Guid)
        {
            return false;
        }

        /// <summary>The print document of a function; the base has none (false).</summary>
        protected virtual bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
        {
            return false;
        }

        /// <summary>IDtm.Release: the base releases channels, communication, data model and components.</summary>
        protected virtual bool ReleaseComponents()
        {
            CWChannel[] channels;
            lock (_channels)
            {
                channels = _channels.ToArray();
                _channels.Clear();
            }
            foreach (CWChannel channel in channels)
            {
                channel.Dispose();
            }
            if (CommModule != null)
            {
                CommModule.Release();
            }
            if (BusinessObject != null)
            {
                BusinessObject.Release();
            }
            Components.Release();
            return true;
        }

        #endregion

        #region online (for the frame)

        /// <summary>Goes online: connect request to the parent, then validation. True if under way.</summary>
        public bool Connect()
        {
            return CommModule != null && CommModule.ConnectRequest();
        }

        /// <summary>Goes offline. False if the DTM is not connected.</summary>
        public bool Disconnect()
        {
            return CommModule != null && CommModule.DisconnectRequest();
        }

        #endregion

        #region IDtm, IDtm2

        public bool Environment(string systemTag, IFdtContainer container)
        {
            return Environment2(systemTag, container, null);
        }

        public bool Environment2(string systemTag, IFdtContainer container, string userInfo)
        {
            SystemTag = systemTag;
            FdtContainer = container;
            UserInfo = userInfo;
            return true;
        }

        public bool SetSystemGuiLabel(string label)
        {
            SystemGuiLabel = label;
            return true;
        }

        public bool InitNew(string deviceType)
        {
            if (!string.IsNullOrEmpty(deviceType))
            {
                foreach (DeviceTypeInfo type in Information().DeviceTypes)
                {
                    if (type.Name == deviceType || deviceType.Contains("\"" + type.Name + "\""))
                    {
                        _dtmDeviceName = type.Name;
                    }
                }
            }
            return StartDataModel();
        }

        public bool Config(string userInfo)
        {
            return Guard(() => HandleIDtm_Config(userInfo));
        }

        public bool SetCommunication(IFdtCommunication communication)
        {
            return Guard(() => HandleIDtm_SetCommunication(communication));
        }

        public bool SetLanguage(int languageId)
        {
            try
            {
                LanguageId = new CultureInfo(languageId).Name;
            }
            catch (ArgumentException)
            {
                return false;
            }
            if (BusinessObject != null)
            {
                BusinessObject.OnLanguageChanged(new CultureInfo(languageId).TwoLetterISOLanguageName);
            }
            RecalculateFunctions(true);
            return true;
        }

        public string GetFunctions(int operationPhase)
        {
            return CalculateFunctionList().ToXml();
        }

        public bool InvokeFunctionRequest(string invokeId, string functionCall)
        {
            int functionId = GetFunctionId(functionCall);
            bool result = Guard(() => HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall));
            ThreadPool.QueueUserWorkItem(_ => Events.OnInvokedFunctionFinished(invokeId, result));
            return result;
        }

        public bool PrivateDialogEnabled(bool enabled)
        {
            PrivateDialogsEnabled = enabled;
            return true;
        }

        public bool Release()
        {
            if (_released)
            {
                return false;
            }
            _released = true;
            bool result = Guard(ReleaseComponents);
            if (Configuration.TriggerGCOnShutDown)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return result;
        }

        #endregion

        #region IDtmInformation, IDtmParameter

        public string GetInformation(string request)
        {
            return Information().ToXml();
        }

        public string GetParameters(string parameterPath)
        {
            ParameterInfo parameters = new ParameterInfo();
            CalculateParameters(ref parameters);
            if (parameters.BusInformation != null && _slaveAddress.HasValue)
            {
                parameters.BusInformation.SlaveAddress = _slaveAddress.Value;
            }
            CWDDBusinessObject bo = BusinessObject as CWDDBusinessObject;
            return parameters.ToXml(_tag ?? SystemTag, bo == null ? null : bo.ExportedVariablesXml());
        }

        public bool SetParameters(string parameterPath, string xmlDocument)
        {
            try
            {
                XmlParameters parameters = new XmlParameters(xmlDocument, Tracer, XMLSchemaPath, DtmDataPath);
                if (parameters.FDTTag != "")
                {
                    _tag = parameters.FDTTag;
                }
                int address;
                if (int.TryParse(parameters.SlaveAddress, NumberStyles.Integer, CultureInfo.InvariantCulture, out address))
                {
                    _slaveAddress = address;
                }
                CWDDBusinessObject bo = BusinessObject as CWDDBusinessObject;
                if (bo != null)
                {
                    bo.ApplyExportedVariables(parameters.Seeker);
                }
                return true;
            }
            catch (XmlException e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                return false;
            }
        }

        #endregion

        #region IDtmOnlineParameter

        public bool UploadRequest(string invokeId)
        {
            return StartTransfer(invokeId, true);
        }

        public bool DownloadRequest(string invokeId)
        {
            return StartTransfer(invokeId, false);
        }

        public bool CancelAction(string invokeId)
        {
            return CommModule != null && Guard(() => CommModule.HandleIDtmOnlineParameter_CancelAction(invokeId));
        }

        /// <summary>
        /// Upload or download: once connected, the communication module's transactions run as a
        /// block whose end is reported; a module that queues none reports the end itself.
        /// </summary>
        private bool StartTransfer(string invokeId, bool upload)
        {
            CWBaseDeviceComm comm = CommModule as CWBaseDeviceComm;
            if (comm == null || comm.FdtCommunication == null)
            {
                return false;
            }
            lock (_transfers)
            {
                _transfers.Add(invokeId);
            }
            comm.WhenConnected(connected =>
            {
                if (!connected)
                {
                    Finished(invokeId, upload, false);
                    return;
                }
                TransactionQueue queue = new TransactionQueue();
                ITransactionCallback callback = null;
                if (upload)
                {
                    comm.GetUploadTransactions(invokeId, ref queue, ref callback);
                }
                else
                {
                    comm.GetDownloadTransactions(invokeId, ref queue, ref callback);
                }
                if (queue.Count > 0)
                {
                    TransactionBlock block = new TransactionBlock(upload ? TRANSACTION_TYPE.TRANSACTION_UPLOAD : TRANSACTION_TYPE.TRANSACTION_DOWNLOAD, queue, callback ?? comm);
                    block.ActionInvokeId = invokeId;
                    block.Completed = b => Finished(invokeId, upload, b.BlockResult == BLOCK_RESULT.BLOCK_RESULT_OK);
                    if (!comm.TransactionManager.BlockRequest(block))
                    {
                        Finished(invokeId, upload, false);
                    }
                }
            });
            return true;
        }

        /// <summary>The invoke ids of the uploads and downloads that have not ended.</summary>
        private readonly HashSet<string> _transfers = new HashSet<string>();

        /// <summary>True while the upload or download of the invoke id runs.</summary>
        internal bool TransferRunning(string invokeId)
        {
            lock (_transfers)
            {
                return _transfers.Contains(invokeId);
            }
        }

        /// <summary>An upload or download ended (finished or cancelled).</summary>
        internal void TransferEnded(string invokeId)
        {
            lock (_transfers)
            {
                _transfers.Remove(invokeId);
            }
        }

        private void Finished(string invokeId, bool upload, bool success)
        {
            if (upload)
            {
                Events.OnUploadFinished(invokeId, success);
            }
            else
            {
                Events.OnDownloadFinished(invokeId, success);
            }
        }

        #endregion

        #region IDtmDocumentation, IDtmActiveXInformation, IDtmChannel

        public string GetDocumentation(string functionCall)
        {
            string document = "";
            int functionId = GetFunctionId(functionCall);
            bool result = Guard(() => HandleIDtmDocumentation_GetDocumentation(functionCall, functionId, ref document));
            return result && document != null ? document : "";
        }

        public string GetActiveXGuid(string functionCall)
        {
            string guid = "";
            Guard(() => HandleIDtmActiveXInformation_GetActiveXGuid(functionCall, GetFunctionId(functionCall), ref guid));
            return guid ?? "";
        }

        public string GetActiveXProgId(string functionCall)
        {
            string progId = "";
            Guard(() => HandleIDtmActiveXInformation_GetActiveXProgId(functionCall, GetFunctionId(functionCall), ref progId));
            return progId ?? "";
        }

        public IFdtChannel[] GetChannels()
        {
            lock (_channels)
            {
                return _channels.ToArray();
            }
        }

        #endregion

        #region IPersistStreamInit (instance data)

        void IPersistStreamInit.InitNew()
        {
            InitNew(null);
        }

        /// <summary>
        /// Loads the instance data: &lt;DtmInstanceData version="1" deviceName="…"&gt;&lt;Parameters
        /// tag="…" slaveAddress="…" activeProtocolId="…"/&gt;&lt;DataModel&gt;base64 of the device
        /// driver's persistent data&lt;/DataModel&gt;&lt;/DtmInstanceData&gt; (UTF-8). The parameters
        /// are those of SetParameters (the protocol is kept apart from the driver's data set).
        /// </summary>
        void IPersistStreamInit.Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(stream);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != _cstrInstanceDataElement)
            {
                throw new InvalidDataException("Not the instance data of a DTM");
            }
            if (root.HasAttribute("deviceName"))
            {
                _dtmDeviceName = root.GetAttribute("deviceName");
            }
            XmlElement parameters = root["Parameters"];
            if (parameters != null)
            {
                if (parameters.HasAttribute("tag"))
                {
                    _tag = parameters.GetAttribute("tag");
                }
                int address;
                if (int.TryParse(parameters.GetAttribute("slaveAddress"), NumberStyles.Integer, CultureInfo.InvariantCulture, out address))
                {
                    _slaveAddress = address;
                }
            }
            if (!StartDataModel())
            {
                throw new InvalidOperationException("The data model could not be started");
            }
            XmlElement data = root["DataModel"];
            if (data != null && data.InnerText.Trim() != "")
            {
                BusinessObject.SetPersistentData(Convert.FromBase64String(data.InnerText.Trim()));
            }
            int protocol;
            CWDDBusinessObject bo = BusinessObject as CWDDBusinessObject;
            if (bo != null && parameters != null && int.TryParse(parameters.GetAttribute("activeProtocolId"), NumberStyles.Integer, CultureInfo.InvariantCulture, out protocol))
            {
                bo.SetActiveProtocol(protocol);
            }
        }

        /// <summary>Saves the instance data in the form Load reads.</summary>
        void IPersistStreamInit.Save(Stream stream)
        {
            byte[] data = BusinessObject == null ? null : BusinessObject.GetPersistentData();
            StringBuilder sb = new StringBuilder();
            sb.Append("<").Append(_cstrInstanceDataElement).Append(" version=\"1\" deviceName=\"").Append(Xml.Esc(DtmDeviceName)).Append("\">");
            sb.Append("<Parameters");
            if (_tag != null)
            {
                sb.Append(" tag=\"").Append(Xml.Esc(_tag)).Append("\"");
            }
            if (_slaveAddress.HasValue)
            {
                sb.Append(" slaveAddress=\"").Append(_slaveAddress.Value).Append("\"");
            }
            CWDDBusinessObject bo = BusinessObject as CWDDBusinessObject;
            int? protocol = bo == null ? null : bo.GetActiveProtocol();
            if (protocol.HasValue)
            {
                sb.Append(" activeProtocolId=\"").Append(protocol.Value).Append("\"");
            }
            sb.Append("/><DataModel>").Append(data == null ? "" : Convert.ToBase64String(data)).Append("</DataModel>");
            sb.Append("</").Append(_cstrInstanceDataElement).Append(">");
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        #endregion

        #region COM registration

        /// <summary>Registers the DTM class in the FDT DTM component category (regasm).</summary>
        public static void RegisterAll(string key, string classId)
        {
            using (RegistryKey categories = Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + classId.Trim('{', '}') + @"}\Implemented Categories\" + _cstrCatIdFdtDtm))
            {
            }
        }

        /// <summary>Removes what RegisterAll wrote.</summary>
        public static void UnregisterAll(string key, string classId)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{" + classId.Trim('{', '}') + @"}\Implemented Categories\" + _cstrCatIdFdtDtm, false);
        }

        #endregion

        /// <summary>Starts the data model (once) and leaves the start state.</summary>
        private bool StartDataModel()
        {
            if (BusinessObject == null)
            {
                return false;
            }
            bool started;
            try
            {
                started = BusinessObject.Start();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                Events.OnErrorMessage("The device driver could not be started: " + e.Message);
                return false;
            }
            if (started && State == FDT_STATE.StateStart)
            {
                SetState(FDT_STATE.StateDMModuleReady);
            }
            return started;
        }

        private InformationInfo Information()
        {
            InformationInfo info = new InformationInfo();
            HandleIDtmInformation_GetInformation(ref info);
            return info;
        }

        private FunctionInfo CalculateFunctionList()
        {
            FunctionInfo functions = new FunctionInfo(Resource);
            if (Guard(() => CalculateFunctions(ref functions)))
            {
                _functions = functions;
            }
            return functions;
        }

        private bool Guard(Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                return false;
            }
        }
    }
}
