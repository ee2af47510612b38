// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the business
// object of a DTM, which holds its data model. CWDDBusinessObject's data model is a device
// driver (DeviceDriverAccess.IDeviceDriver) run by the SDK manager component "SDKManager"
// (XPComponent.DDSDK1Manager.DDSDKManager): it creates the driver, starts it, hands its
// persistent data out and in, tells it the connection state and plugs the communication's
// transport into the SDK manager while connected.
using System;
using System.Globalization;
using System.Reflection;
using DeviceDriverAccess;
using SDKTYPELIBLib;
using XPComponent.DDSDK1Manager;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    /// <summary>The business object (data model holder) of a DTM.</summary>
    public abstract class CWBaseBusinessObject
    {
        public CWBaseDTM DTMModule { get; private set; }

        public CWTracer Tracer
        {
            get { return DTMModule == null ? null : DTMModule.Tracer; }
        }

        internal void Initialize(CWBaseDTM dtm)
        {
            DTMModule = dtm;
        }

        /// <summary>Creates and starts the data model (once); false if it can't be.</summary>
        protected internal virtual bool Start()
        {
            return true;
        }

        /// <summary>The data model's persistent data (null: nothing to keep).</summary>
        protected internal virtual byte[] GetPersistentData()
        {
            return null;
        }

        /// <summary>Takes the stored persistent data over into the (started) data model.</summary>
        protected internal virtual void SetPersistentData(byte[] data)
        {
        }

        /// <summary>The DTM went online (communication: the device commands' transport) or offline (null).</summary>
        protected internal virtual void OnConnectionStateChanged(bool online, ISDKCommServer communication)
        {
        }

        /// <summary>The user interface language changed (two-letter code, e.g. "en").</summary>
        protected internal virtual void OnLanguageChanged(string languageId)
        {
        }

        /// <summary>Stops and drops the data model.</summary>
        protected internal virtual void Release()
        {
        }
    }

    /// <summary>A business object whose data model is a device driver run by the SDK manager.</summary>
    public class CWDDBusinessObject : CWBaseBusinessObject
    {
        /// <summary>The name of the SDK manager component of the DTM.</summary>
        public const string SDKManagerComponent = "SDKManager";

        /// <summary>The driver variable that holds the HART protocol index (FDT HART extension activeProtocolId).</summary>
        public const string ActiveProtocolVariable = "var_active_protocol_id";

        /// <summary>The device driver class looked for in the DTM's assembly.</summary>
        public const string DeviceDriverTypeName = "DeviceDriver.CDeviceDriver";

        /// <summary>The code of the Japanese half of the driver's texts ("English|jp|Japanese"); ISO names it "ja".</summary>
        public const string DriverJapaneseCode = "jp";

        private IDeviceDriver _driver;

        /// <summary>The started device driver; null before Start and after Release.</summary>
        public IDeviceDriver DeviceDriver
        {
            get { return _driver; }
        }

        /// <summary>The SDK manager that runs the driver (the DTM's component "SDKManager").</summary>
        public DDSDKManager SDKManager
        {
            get { return DTMModule.Components.GetComponent(SDKManagerComponent) as DDSDKManager; }
        }

        /// <summary>The module id the driver is known by (the DTM's system tag, else its device name).</summary>
        public string ModuleId
        {
            get { return string.IsNullOrEmpty(DTMModule.SystemTag) ? DTMModule.DtmDeviceName : DTMModule.SystemTag; }
        }

        /// <summary>
        /// Creates the device driver: the class DeviceDriverTypeName of the DTM's assembly (the
        /// driver ships with its DTM), else the first class there that implements IDeviceDriver
        /// and ISDKModule.
        /// </summary>
        protected virtual IDeviceDriver CreateDeviceDriver()
        {
            Assembly assembly = DTMModule.GetType().Assembly;
            Type type = assembly.GetType(DeviceDriverTypeName, false);
            if (type == null)
            {
                foreach (Type candidate in assembly.GetTypes())
                {
                    if (!candidate.IsAbstract && typeof(IDeviceDriver).IsAssignableFrom(candidate) && typeof(ISDKModule).IsAssignableFrom(candidate))
                    {
                        type = candidate;
                        break;
                    }
                }
            }
            if (type == null)
            {
                throw new TypeLoadException("No device driver class in " + assembly.GetName().Name);
            }
            return (IDeviceDriver)Activator.CreateInstance(type);
        }

        protected internal override bool Start()
        {
            if (_driver != null)
            {
                return true;
            }
            DDSDKManager manager = SDKManager;
            if (manager == null)
            {
                manager = new DDSDKManager();
                DTMModule.Components.AddComponent(SDKManagerComponent, manager);
            }
            manager.DataPath = DTMModule.DtmDataPath;
            manager.LanguageIdentifier = TwoLetter(DTMModule.LanguageId);
            manager.OnlineRequested += OnOnlineRequested;
            manager.ProgressShown += OnProgressShown;
            manager.MessageShown += OnMessageShown;

            IDeviceDriver driver = CreateDeviceDriver();
            ISDKModule module = (ISDKModule)driver;
            module.Initialize(ModuleId, 0, "", manager);
            module.OnLanguageIDChange(manager.LanguageIdentifier);
            driver.StartDeviceDriver();
            _driver = driver;
            Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.INFO, "Device driver " + driver.GetType().FullName + " started");
            return true;
        }

        protected internal override byte[] GetPersistentData()
        {
            ISDKModule module = _driver as ISDKModule;
            return module == null ? null : module.GetPersistentData() as byte[];
        }

        protected internal override void SetPersistentData(byte[] data)
        {
            ISDKModule module = _driver as ISDKModule;
            if (module != null && data != null && data.Length > 0)
            {
                module.SetPersistentData(data);
            }
        }

        protected internal override void OnConnectionStateChanged(bool online, ISDKCommServer communication)
        {
            DDSDKManager manager = SDKManager;
            if (manager != null)
            {
                manager.Communication = online ? communication : null;
            }
            ISDKModule module = _driver as ISDKModule;
            if (module != null)
            {
                string busId = DTMModule.CommModule != null && DTMModule.CommModule.XMLConverter != null ? DTMModule.CommModule.XMLConverter.ProtocolId : "";
                module.OnConnectionStatusChange(busId, online ? enumSDKConnectionState.SDKConnectionState_Online : enumSDKConnectionState.OFFLINE);
            }
        }

        protected internal override void OnLanguageChanged(string languageId)
        {
            languageId = TwoLetter(languageId);
            DDSDKManager manager = SDKManager;
            if (manager != null)
            {
                manager.LanguageIdentifier = languageId;
            }
            ISDKModule module = _driver as ISDKModule;
            if (module != null)
            {
                module.OnLanguageIDChange(languageId);
            }
        }

        protected internal override void Release()
        {
            IDeviceDriver driver = _driver;
            _driver = null;
            DDSDKManager manager = SDKManager;
            if (manager != null)
            {
                manager.Communication = null;
                manager.OnlineRequested -= OnOnlineRequested;
                manager.ProgressShown -= OnProgressShown;
                manager.MessageShown -= OnMessageShown;
            }
            if (driver != null)
            {
                try
                {
                    ((ISDKModule)driver).Disconnect();
                    driver.StopDeviceDriver();
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
        }

        /// <summary>
        /// The FDT HART extension variables the DTM exports in its parameters
        /// (ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']): activeProtocolId
        /// is the driver's variable ActiveProtocolVariable (the protocol index, e.g. 0 HART).
        /// </summary>
        internal string ExportedVariablesXml()
        {
            int attr = ValueAttribute(ActiveProtocolVariable);
            if (attr == 0)
            {
                return "";
            }
            Types.tAttributeFlags attrFlags;
            Types.tParamFlags paramFlags;
            Types.IAttributeValueBase value = _driver.TriggerObserve(attr, Types.eOnOfflineIdx.Online, out attrFlags, out paramFlags);
            Types.IAttrValueUnsignedInteger1 index = value as Types.IAttrValueUnsignedInteger1;
            Types.IParamValueString text = value as Types.IParamValueString;
            if (index == null)
            {
                return "";
            }
            return "<ExportedVariables><fdt:DtmVariables><fdt:DtmVariables name=\"FdtHartExtension\"><fdt:DtmVariable name=\"activeProtocolId\">"
                + "<fdt:Value><fdt:Variant><fdt:EnumeratorVariable><fdt:Variable><fdt:EnumeratorEntry index=\"" + index.GetValue() + "\" name=\"" + Xml.Esc(text == null ? "" : text.GetValueString())
                + "\"/></fdt:Variable></fdt:EnumeratorVariable></fdt:Variant></fdt:Value></fdt:DtmVariable></fdt:DtmVariables></fdt:DtmVariables></ExportedVariables>";
        }

        /// <summary>Takes the exported HART extension variables of a parameter document over into the driver.</summary>
        internal void ApplyExportedVariables(XmlSeeker parameters)
        {
            System.Xml.XmlElement entry = parameters.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariable[@name='activeProtocolId']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry") as System.Xml.XmlElement;
            int index;
            if (entry != null && int.TryParse(entry.GetAttribute("index"), NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
            {
                SetActiveProtocol(index);
            }
        }

        /// <summary>The protocol index of the driver (its online data set, the one the connection uses); null if it has none.</summary>
        internal int? GetActiveProtocol()
        {
            int attr = ValueAttribute(ActiveProtocolVariable);
            if (attr == 0)
            {
                return null;
            }
            Types.tAttributeFlags attrFlags;
            Types.tParamFlags paramFlags;
            Types.IAttrValueUnsignedInteger1 index = _driver.TriggerObserve(attr, Types.eOnOfflineIdx.Online, out attrFlags, out paramFlags) as Types.IAttrValueUnsignedInteger1;
            return index == null ? (int?)null : index.GetValue();
        }

        /// <summary>Sets the driver's protocol index in both data sets (the driver keeps them apart) and waits until it is set.</summary>
        internal void SetActiveProtocol(int index)
        {
            int attr = ValueAttribute(ActiveProtocolVariable);
            if (attr == 0)
            {
                return;
            }
            foreach (Types.eOnOfflineIdx dataSet in new[] { Types.eOnOfflineIdx.Offline, Types.eOnOfflineIdx.Online })
            {
                using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false))
                {
                    _driver.ValueMenuItemSetValue(attr, dataSet, index, (v, f, a, o) => done.Set());
                    if (!done.WaitOne(5000))
                    {
                        Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, ActiveProtocolVariable + " not set in the " + dataSet + " data set");
                    }
                }
            }
        }

        /// <summary>The value attribute (7) of a driver variable; 0 if there is none.</summary>
        private int ValueAttribute(string variable)
        {
            IDeviceDriver driver = _driver;
            short tlo = driver == null ? (short)0 : driver.GetTLOId(variable);
            return tlo == 0 ? 0 : driver.GetTLOAttributeId(tlo, 7);
        }

        /// <summary>The driver asks for the connection: connect (if there is a parent) and wait for it.</summary>
        private void OnOnlineRequested(string moduleId)
        {
            CWBaseComm comm = DTMModule.CommModule;
            if (comm != null && !comm.IsConnected && comm.FdtCommunication != null)
            {
                bool connected = comm.EnsureConnected(comm.Configuration.ConnectTimeoutMs);
                Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.INFO, "Online request of the driver: " + (connected ? "connected" : "not connected"));
            }
        }

        private void OnProgressShown(string text, short percent)
        {
            DTMModule.Events.OnProgress(text, percent < 0 ? (short)0 : percent, percent < 100);
        }

        private void OnMessageShown(string text)
        {
            Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.INFO, "Driver message: " + text);
        }

        /// <summary>The driver's language code of a culture: its two-letter name, DriverJapaneseCode for Japanese.</summary>
        private static string TwoLetter(string cultureName)
        {
            try
            {
                string name = new CultureInfo(cultureName ?? "en-US").TwoLetterISOLanguageName;
                return name == "ja" ? DriverJapaneseCode : name;
            }
            catch (ArgumentException)
            {
                return "en";
            }
        }
    }
}
