// Stand-in for the DTM library CWGenericBase (outside code, no package is served): a channel of a
// DTM. Child DTMs hang on it (IFdtChannelSubTopology) and communicate through it
// (IFdtCommunication): the channel's XML converter reads their requests, a connect waits for the
// DTM's own connection and is then answered through Handle_OnConnectResponse, and their
// transactions go to HandleIFdtCommunication_TransactionRequest. When the DTM goes offline every
// child connection is aborted (OnAbort).
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using Jigfdt.Fdt100;
using ZenbeFen.Communication;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    public abstract class CWChannel : IFdtChannel, IFdtChannelSubTopology, IFdtCommunication, IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, BaseChannelConnectInfo> _links = new Dictionary<string, BaseChannelConnectInfo>();
        private readonly List<string> _children = new List<string>();
        private readonly string[] _supportedProtocols;
        private readonly bool _checkChildProtocol;
        private BaseChannelXMLConverter _converter;
        private string _subTopologyScanInvokeId;
        private int _disposed;

        /// <param name="strChannelName">The channel's name (also its path within the DTM).</param>
        /// <param name="bCheckChildProtocol">Whether ValidateAddChild requires the child to speak one of the protocols.</param>
        /// <param name="astrSupportedProtocols">The protocol (bus category) ids children may use.</param>
        protected CWChannel(string strChannelName, CWBaseDTM uDTMModule, CWBaseComm uCommunicationModule, CWBaseBusinessObject uBOModule, bool bCheckChildProtocol, string[] astrSupportedProtocols)
        {
            Name = strChannelName;
            DTMModule = uDTMModule;
            CommModule = uCommunicationModule;
            BOModule = uBOModule;
            _checkChildProtocol = bCheckChildProtocol;
            _supportedProtocols = astrSupportedProtocols ?? new string[0];
            DTMModule.Delegates.DelegateStateChanged += OnDtmStateChanged;
        }

        public string Name { get; private set; }

        /// <summary>The channel's path: the children that hang on it are listed with it by the frame.</summary>
        public string ChannelPath
        {
            get { return Name; }
        }

        public CWBaseDTM DTMModule { get; private set; }

        public CWBaseComm CommModule { get; private set; }

        public CWBaseBusinessObject BOModule { get; private set; }

        public CWTracer Tracer
        {
            get { return DTMModule.Tracer; }
        }

        public BaseChannelXMLConverter XMLConverter
        {
            get { return _converter; }
        }

        /// <summary>Sets the XML converter (the protocol spoken with the children).</summary>
        public BaseChannelXMLConverter SetXMLConverter
        {
            set { _converter = value; }
        }

        public string[] SupportedProtocols
        {
            get { return (string[])_supportedProtocols.Clone(); }
        }

        /// <summary>The invoke id of the last IFdtChannelScan scan request (null before one).</summary>
        public string IFdtChannelScanInvokeId { get; private set; }

        /// <summary>The connect info of a child's connection; null if there is none.</summary>
        public BaseChannelConnectInfo GetCommInfo(string commRef)
        {
            lock (_sync)
            {
                BaseChannelConnectInfo info;
                return commRef != null && _links.TryGetValue(commRef, out info) ? info : null;
            }
        }

        #region overridables

        /// <summary>
        /// A child's connect request: the converter reads it, the channel gives it a reference and
        /// waits for the DTM's own connection; then Handle_OnConnectResponse gets the result.
        /// </summary>
        protected virtual bool HandleIFdtCommunication_ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            if (callBack == null || _converter == null || !Supports(protocolId))
            {
                Tracer.Trace(TRACE_MODULE.TM_CHANNEL, TRACE_LEVEL.ERROR, "Connect request refused (protocol " + protocolId + ")");
                return false;
            }
            BaseChannelConnectInfo info = _converter.ConvertConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
            if (info == null)
            {
                return false;
            }
            info.CommRef = Guid.NewGuid().ToString().ToLower();
            CommModule.WhenConnected(connected => Handle_OnConnectResponse(connected, info));
            return true;
        }

        /// <summary>
        /// The result of a child's connect: on success the connection is kept; the child gets the
        /// answer. True if the answer went out.
        /// </summary>
        protected virtual bool Handle_OnConnectResponse(bool bResult, BaseChannelConnectInfo CInfo)
        {
            if (CInfo == null || _converter == null)
            {
                return false;
            }
            if (bResult)
            {
                lock (_sync)
                {
                    _links[CInfo.CommRef] = CInfo;
                }
            }
            string response = _converter.ConvertConnectResponse(CInfo, bResult);
            CInfo.Callback.OnConnectResponse(CInfo.InvokeId, response);
            return true;
        }

        /// <summary>A child's transaction request; the base passes nothing on (false).</summary>
        protected virtual bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
        {
            Tracer.Trace(TRACE_MODULE.TM_CHANNEL, TRACE_LEVEL.ERROR, "Transaction request not handled by the channel");
            return false;
        }

        /// <summary>A scan of the devices behind the channel (IFdtChannelSubTopology); the base can't scan (false).</summary>
        protected virtual bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
        {
            return false;
        }

        /// <summary>A scan with request document (IFdtChannelScan); the base can't scan (false).</summary>
        protected virtual bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
        {
            return false;
        }

        /// <summary>Whether the child may be added: with the protocol check, it must list one of the channel's protocols.</summary>
        protected virtual bool HandleIFdtChannelSubTopology_ValidateAddChild(string childsystemTag)
        {
            return !_checkChildProtocol || ChildSpeaksProtocol(childsystemTag);
        }

        /// <summary>The child was added.</summary>
        protected virtual bool HandleIFdtChannelSubTopology_OnAddChild(string childsystemTag)
        {
            lock (_sync)
            {
                if (!_children.Contains(childsystemTag))
                {
                    _children.Add(childsystemTag);
                }
            }
            return true;
        }

        protected virtual void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                DTMModule.Delegates.DelegateStateChanged -= OnDtmStateChanged;
                AbortAllLinks();
            }
        }

        #endregion

        #region scan answers

        /// <summary>The answer to an IFdtChannelSubTopology scan, to the frame.</summary>
        public void OnScanResponse(string response)
        {
            DTMModule.Events.OnScanResponse(_subTopologyScanInvokeId, response);
        }

        /// <summary>The answer to an IFdtChannelScan scan, to the frame.</summary>
        public void IFdtChannelScanOnScanResponse(string response)
        {
            DTMModule.Events.OnScanResponse(IFdtChannelScanInvokeId, response);
        }

        /// <summary>IFdtChannelScan.ScanRequest: remembers the invoke id and scans.</summary>
        public bool ScanRequest(string invokeId, string request)
        {
            IFdtChannelScanInvokeId = invokeId;
            return HandleIFdtChannelScan_ScanRequest(invokeId, request);
        }

        /// <summary>IFdtChannelScan.CancelAction: a scan can't be cancelled once it runs (false).</summary>
        public bool CancelAction(string invokeId)
        {
            Tracer.Trace(TRACE_MODULE.TM_CHANNEL, TRACE_LEVEL.INFO, "Scan " + invokeId + " can't be cancelled");
            return false;
        }

        #endregion

        #region IFdtCommunication

        public string GetSupportedProtocols()
        {
            StringBuilder sb = new StringBuilder("<FDT xmlns=\"x-schema:FDTCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"><fdt:BusCategories>");
            foreach (string protocol in _supportedProtocols)
            {
                sb.Append("<fdt:BusCategory busCategory=\"").Append(Xml.Esc(protocol)).Append("\"/>");
            }
            sb.Append("</fdt:BusCategories></FDT>");
            return sb.ToString();
        }

        public bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            try
            {
                return HandleIFdtCommunication_ConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_CHANNEL, e);
                return false;
            }
        }

        public bool DisconnectRequest(string invokeId, string communicationReference)
        {
            BaseChannelConnectInfo info;
            lock (_sync)
            {
                if (communicationReference == null || !_links.TryGetValue(communicationReference, out info))
                {
                    return false;
                }
                _links.Remove(communicationReference);
            }
            BaseChannelXMLConverter converter = _converter;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    info.Callback.OnDisconnectResponse(invokeId, converter.ConvertDisconnectResponse(communicationReference, true));
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TM_CHANNEL, e);
                }
            });
            return true;
        }

        public bool TransactionRequest(string invokeId, string fieldbusFrame)
        {
            return HandleIFdtCommunication_TransactionRequest(invokeId, fieldbusFrame);
        }

        public void Abort(string communicationReference)
        {
            lock (_sync)
            {
                if (communicationReference != null)
                {
                    _links.Remove(communicationReference);
                }
            }
        }

        #endregion

        #region IFdtChannel, IFdtChannelSubTopology

        public string GetChannelParameters(string parameterPath, string protocolId)
        {
            StringBuilder sb = new StringBuilder("<FDT><Channel name=\"");
            sb.Append(Xml.Esc(Name)).Append("\" channelPath=\"").Append(Xml.Esc(ChannelPath)).Append("\" systemTag=\"").Append(Xml.Esc(DTMModule.SystemTag)).Append("\">");
            foreach (string protocol in _supportedProtocols)
            {
                sb.Append("<BusCategory busCategory=\"").Append(Xml.Esc(protocol)).Append("\"/>");
            }
            sb.Append("</Channel></FDT>");
            return sb.ToString();
        }

        bool IFdtChannelSubTopology.ScanRequest(string invokeId)
        {
            _subTopologyScanInvokeId = invokeId;
            return HandleIFdtChannelSubTopology_ScanRequest(invokeId);
        }

        bool IFdtChannelSubTopology.ValidateAddChild(string childSystemTag)
        {
            return HandleIFdtChannelSubTopology_ValidateAddChild(childSystemTag);
        }

        bool IFdtChannelSubTopology.OnAddChild(string childSystemTag)
        {
            return HandleIFdtChannelSubTopology_OnAddChild(childSystemTag);
        }

        bool IFdtChannelSubTopology.ValidateRemoveChild(string childSystemTag)
        {
            return true;
        }

        bool IFdtChannelSubTopology.OnRemoveChild(string childSystemTag)
        {
            lock (_sync)
            {
                return _children.Remove(childSystemTag);
            }
        }

        #endregion

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                Dispose(true);
            }
        }

        private bool Supports(string protocolId)
        {
            foreach (string protocol in _supportedProtocols)
            {
                if (string.Equals(protocol, protocolId, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether the child's parameters list one of the channel's protocols.</summary>
        private bool ChildSpeaksProtocol(string childSystemTag)
        {
            IDtm child = DTMModule.Topology.GetDtmForSystemTag(childSystemTag);
            if (child == null)
            {
                return false;
            }
            try
            {
                IDtmParameter parameters = child as IDtmParameter;
                if (parameters == null)
                {
                    return false;
                }
                XmlSeeker seeker = new XmlSeeker(parameters.GetParameters("FDT"));
                foreach (XmlNode node in seeker.SelectNodes("//fdt:BusCategory"))
                {
                    XmlElement element = node as XmlElement;
                    if (element != null && Supports(element.GetAttribute("busCategory")))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
            finally
            {
                DTMModule.Topology.ReleaseDtmForSystemTag(childSystemTag);
            }
        }

        private void OnDtmStateChanged(FDT_STATE oldState, FDT_STATE newState)
        {
            if (newState == FDT_STATE.StateDisconnected || newState == FDT_STATE.StateError)
            {
                AbortAllLinks();
            }
        }

        /// <summary>Drops every child connection and tells each child (OnAbort).</summary>
        private void AbortAllLinks()
        {
            List<BaseChannelConnectInfo> links;
            lock (_sync)
            {
                links = new List<BaseChannelConnectInfo>(_links.Values);
                _links.Clear();
            }
            foreach (BaseChannelConnectInfo info in links)
            {
                try
                {
                    info.Callback.OnAbort(info.CommRef);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TM_CHANNEL, e);
                }
            }
        }
    }
}
