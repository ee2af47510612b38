// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the helper
// objects a DTM reaches through its base class: hosted components, events to the frame, resource
// texts, configuration, the frame's topology, state change delegates, ActiveX screen
// bookkeeping, and the device driver browse events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Xml;
using Jigfdt.Fdt100;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    /// <summary>A component hosted by a DTM (e.g. the SDK manager that runs the device driver).</summary>
    public interface IComponent
    {
    }

    /// <summary>The components of a DTM, by name.</summary>
    public class Components
    {
        private readonly Dictionary<string, IComponent> _components = new Dictionary<string, IComponent>();

        /// <summary>Adds (or replaces) the component of the name.</summary>
        public void AddComponent(string name, IComponent component)
        {
            lock (_components)
            {
                _components[name] = component;
            }
        }

        /// <summary>The component of the name; null if there is none.</summary>
        public IComponent GetComponent(string name)
        {
            lock (_components)
            {
                IComponent component;
                return _components.TryGetValue(name, out component) ? component : null;
            }
        }

        /// <summary>Converts a hex byte string ("00-07-08-19-00" or "0007081900") into its bytes; throws FormatException.</summary>
        public static byte[] ConvertStringToByteArray(string text)
        {
            return BaseFunctions.ConvertStringToByteArray(text);
        }

        /// <summary>Disposes the disposable components and forgets all.</summary>
        internal void Release()
        {
            List<IComponent> all;
            lock (_components)
            {
                all = new List<IComponent>(_components.Values);
                _components.Clear();
            }
            foreach (IComponent component in all)
            {
                IDisposable disposable = component as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// The DTM's events to its frame (IDtmEvents of the container); without a frame they go to
    /// the tracer.
    /// </summary>
    public class CWEvents
    {
        private readonly CWBaseDTM _dtm;

        internal CWEvents(CWBaseDTM dtm)
        {
            _dtm = dtm;
        }

        private IDtmEvents Frame
        {
            get { return _dtm.FdtContainer as IDtmEvents; }
        }

        public void OnErrorMessage(string message)
        {
            _dtm.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.INFO, "Error message: " + message);
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnErrorMessage(_dtm.SystemTag, message);
            }
        }

        public void OnProgress(string title, short percent, bool show)
        {
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnProgress(_dtm.SystemTag, title, percent, show);
            }
            else
            {
                _dtm.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.INFO, "Progress " + title + " " + percent + "%");
            }
        }

        public void OnUploadFinished(string invokeId, bool success)
        {
            _dtm.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.INFO, "Upload " + invokeId + " finished: " + success);
            _dtm.TransferEnded(invokeId);
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnUploadFinished(_dtm.SystemTag, invokeId, success);
            }
        }

        public void OnDownloadFinished(string invokeId, bool success)
        {
            _dtm.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.INFO, "Download " + invokeId + " finished: " + success);
            _dtm.TransferEnded(invokeId);
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnDownloadFinished(_dtm.SystemTag, invokeId, success);
            }
        }

        internal void OnFunctionChanged()
        {
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnFunctionChanged(_dtm.SystemTag);
            }
        }

        internal void OnOnlineStateChanged(bool online)
        {
            _dtm.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.INFO, online ? "Online" : "Offline");
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnOnlineStateChanged(_dtm.SystemTag, online);
            }
        }

        internal void OnScanResponse(string invokeId, string response)
        {
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnScanResponse(_dtm.SystemTag, invokeId, response);
            }
            else
            {
                _dtm.Tracer.Trace(TRACE_MODULE.TM_CHANNEL, TRACE_LEVEL.INFO, "Scan response " + invokeId + ": " + response);
            }
        }

        internal void OnInvokedFunctionFinished(string invokeId, bool success)
        {
            IDtmEvents frame = Frame;
            if (frame != null)
            {
                frame.OnInvokedFunctionFinished(_dtm.SystemTag, invokeId, success);
            }
        }
    }

    /// <summary>Texts of the DTM: from the resource manager the DTM sets, if it knows the name.</summary>
    public class Resource
    {
        private ResourceManager _manager;

        public void SetResourceManager(ResourceManager manager)
        {
            _manager = manager;
        }

        /// <summary>The text of the name in the current UI culture; null if there is none.</summary>
        public string GetString(string name)
        {
            ResourceManager manager = _manager;
            if (manager == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            try
            {
                return manager.GetString(name, CultureInfo.CurrentUICulture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }

    /// <summary>Settings of the DTM library for one DTM.</summary>
    public class DtmConfiguration
    {
        /// <summary>Whether Release ends with a garbage collection (frees the driver's threads and COM objects at once).</summary>
        public bool TriggerGCOnShutDown { get; set; }
    }

    /// <summary>The frame's project tree (IFdtTopology of the container).</summary>
    public class Topology
    {
        private readonly CWBaseDTM _dtm;

        internal Topology(CWBaseDTM dtm)
        {
            _dtm = dtm;
        }

        private IFdtTopology Frame
        {
            get { return _dtm.FdtContainer as IFdtTopology; }
        }

        /// <summary>The DTM of a system tag, null if the frame has none; pair each call with ReleaseDtmForSystemTag.</summary>
        public IDtm GetDtmForSystemTag(string systemTag)
        {
            IFdtTopology frame = Frame;
            return frame == null ? null : frame.GetDtmForSystemTag(systemTag);
        }

        public bool ReleaseDtmForSystemTag(string systemTag)
        {
            IFdtTopology frame = Frame;
            return frame != null && frame.ReleaseDtmForSystemTag(systemTag);
        }

        /// <summary>
        /// The system tags of the children of the DTM that hang on the channel (a child the frame
        /// lists without channel path counts for every channel); false if there are none.
        /// </summary>
        public bool GetChildNodes(string systemTag, string channelPath, ref string[] childSystemTags)
        {
            List<string> tags = new List<string>();
            IFdtTopology frame = Frame;
            string list = frame == null ? null : frame.GetChildNodes(systemTag);
            if (!string.IsNullOrEmpty(list))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(list);
                    foreach (XmlElement element in doc.GetElementsByTagName("DtmSystemTag"))
                    {
                        string path = element.GetAttribute("channelPath");
                        if (element.HasAttribute("systemTag") && (path == "" || channelPath == null || path == channelPath))
                        {
                            tags.Add(element.GetAttribute("systemTag"));
                        }
                    }
                }
                catch (XmlException e)
                {
                    _dtm.Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
            childSystemTags = tags.ToArray();
            return tags.Count > 0;
        }
    }

    /// <summary>Called when the DTM's FDT state changes.</summary>
    public delegate void DelegateStateChanged(FDT_STATE oldState, FDT_STATE newState);

    /// <summary>Delegates the DTM library calls on its changes.</summary>
    public class DtmDelegates
    {
        /// <summary>Raised on every change of the DTM's FDT state.</summary>
        public event DelegateStateChanged DelegateStateChanged;

        internal void RaiseStateChanged(CWTracer tracer, FDT_STATE oldState, FDT_STATE newState)
        {
            DelegateStateChanged handlers = DelegateStateChanged;
            if (handlers == null)
            {
                return;
            }
            foreach (DelegateStateChanged handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(oldState, newState);
                }
                catch (Exception e)
                {
                    tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
        }
    }

    /// <summary>
    /// Called when a screen of a function opens or closes: nInstances is the number of open
    /// screens of the function after the change.
    /// </summary>
    public delegate void DelegateActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances);

    /// <summary>
    /// Bookkeeping of the DTM's open ActiveX screens. The screen (or the frame) reports each
    /// screen it opens and closes; the DTM's delegates are told.
    /// </summary>
    public class CWActiveX
    {
        private readonly CWBaseDTM _dtm;
        private readonly List<DelegateActiveXChange> _delegates = new List<DelegateActiveXChange>();
        private readonly Dictionary<string, int> _openInstances = new Dictionary<string, int>();

        internal CWActiveX(CWBaseDTM dtm)
        {
            _dtm = dtm;
        }

        public void AddDelegate(DelegateActiveXChange handler)
        {
            lock (_delegates)
            {
                _delegates.Add(handler);
            }
        }

        public void RemoveDelegate(DelegateActiveXChange handler)
        {
            lock (_delegates)
            {
                _delegates.Remove(handler);
            }
        }

        /// <summary>The number of open screens of the function.</summary>
        public int InstanceCount(int functionId)
        {
            lock (_openInstances)
            {
                int n = 0;
                foreach (int id in _openInstances.Values)
                {
                    if (id == functionId)
                    {
                        n++;
                    }
                }
                return n;
            }
        }

        /// <summary>A screen of the function opened (instanceId: any id unique among the DTM's screens).</summary>
        public void ControlOpened(int functionId, string instanceId)
        {
            lock (_openInstances)
            {
                _openInstances[instanceId] = functionId;
            }
            Raise(true, functionId, instanceId);
        }

        /// <summary>The screen opened with ControlOpened closed.</summary>
        public void ControlClosed(string instanceId)
        {
            int functionId;
            lock (_openInstances)
            {
                if (!_openInstances.TryGetValue(instanceId, out functionId))
                {
                    return;
                }
                _openInstances.Remove(instanceId);
            }
            Raise(false, functionId, instanceId);
        }

        private void Raise(bool opened, int functionId, string instanceId)
        {
            int n = InstanceCount(functionId);
            DelegateActiveXChange[] handlers;
            lock (_delegates)
            {
                handlers = _delegates.ToArray();
            }
            foreach (DelegateActiveXChange handler in handlers)
            {
                try
                {
                    handler(opened, functionId, instanceId, n);
                }
                catch (Exception e)
                {
                    _dtm.Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
        }
    }

    /// <summary>
    /// Told, in order, what a browse of the device driver's menu tree finds (CWBaseDTM.BrowseMenus):
    /// BeginBrowsing, FoundRootMenus, then per root menu EnterMenu (level 0) … ExitMenu (level 0)
    /// with the items between (sub-menus one level deeper), EndBrowsing.
    /// </summary>
    public interface IBrowseModuleEvents
    {
        void BeginBrowsing();

        void FoundRootMenus(string[] strRootMenus);

        void FoundVariable(string strVarId, string strVarLabel, string strVarDescription, string strValue, string strUnit);

        void EnterMenu(string strMenuId, string strMenuName, int iLevel);

        void FoundMethod(string strMethodId, string strMethodLabel, string strMethodDescription);

        void ExitMenu(string strMenuId, string strMenuName, int iLevel);

        void EndBrowsing();
    }
}
