// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the
// communication module of a DTM. It holds the parent's IFdtCommunication, the XML converter and
// the transaction manager; it connects (connect request, validation transactions from
// GetValidationTransactions, connect result to HandleIFdtCommunicationEvent_OnConnectResponse)
// and disconnects, and while connected it carries the device driver's HART commands (its
// transport is plugged into the SDK manager by the business object).
using System;
using System.Collections.Generic;
using System.Threading;
using Jigfdt.Fdt100;
using SDKTYPELIBLib;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    /// <summary>Settings of a communication module.</summary>
    public class CommConfiguration
    {
        public CommConfiguration()
        {
            ConnectTimeoutMs = 30000;
        }

        /// <summary>How many transaction blocks may wait in the transaction manager (0: no limit).</summary>
        public int MaxPendingJobs { get; set; }

        /// <summary>How long a connect (answer and validation) may take.</summary>
        public int ConnectTimeoutMs { get; set; }
    }

    /// <summary>The communication module of a DTM.</summary>
    public abstract class CWBaseComm : ITransactionCallback, IFdtCommunicationEvents
    {
        private readonly object _sync = new object();
        private readonly List<Action<bool>> _whenConnected = new List<Action<bool>>();
        private readonly DeviceDriverTransport _transport;
        private CWTransactionManager _transactionManager;
        private bool _ownTransactionManager;
        private BaseCommXMLConverter _converter;
        private string _connectInvokeId;
        private BaseCommConnectInfo _connectInfo;
        private Timer _connectTimer;
        private string _disconnectInvokeId;
        private bool _online;

        protected CWBaseComm()
        {
            Configuration = new CommConfiguration();
            _transport = new DeviceDriverTransport(this);
        }

        public CommConfiguration Configuration { get; private set; }

        public CWBaseDTM DTMModule { get; private set; }

        public CWTracer Tracer
        {
            get { return DTMModule == null ? null : DTMModule.Tracer; }
        }

        /// <summary>The parent's communication (IDtm.SetCommunication); null while there is none.</summary>
        public IFdtCommunication FdtCommunication { get; private set; }

        /// <summary>The reference of the connection to the parent; null while not connected.</summary>
        public string CommunicationReference { get; private set; }

        public BaseCommXMLConverter XMLConverter
        {
            get { return _converter; }
        }

        /// <summary>Sets the XML converter (the protocol spoken with the parent).</summary>
        public BaseCommXMLConverter SetXMLConverter
        {
            set { _converter = value; }
        }

        /// <summary>The transaction manager (the one set by SetTransactionManager, else a plain one).</summary>
        public CWTransactionManager TransactionManager
        {
            get
            {
                lock (_sync)
                {
                    if (_transactionManager == null)
                    {
                        _transactionManager = new CWTransactionManager(FdtCommunication, DTMModule, false);
                        _ownTransactionManager = true;
                    }
                    return _transactionManager;
                }
            }
        }

        /// <summary>Whether the DTM is connected and validated.</summary>
        public bool IsConnected
        {
            get { return DTMModule != null && DTMModule.State == FDT_STATE.StateConnected; }
        }

        protected void SetTransactionManager(CWTransactionManager transactionManager)
        {
            lock (_sync)
            {
                _transactionManager = transactionManager;
                _ownTransactionManager = false;
                if (transactionManager != null && FdtCommunication != null)
                {
                    transactionManager.Communication = FdtCommunication;
                }
            }
        }

        /// <summary>Called once the module is linked to its DTM (the DTM's Tracer, Delegates … are there).</summary>
        protected virtual void OnInitialized()
        {
        }

        /// <summary>Called when the DTM is released, after the connection was dropped.</summary>
        protected virtual void OnRelease()
        {
            CWTransactionManager own = null;
            lock (_sync)
            {
                if (_ownTransactionManager)
                {
                    own = _transactionManager;
                    _transactionManager = null;
                }
            }
            if (own != null)
            {
                own.Release();
            }
        }

        internal void Initialize(CWBaseDTM dtm)
        {
            DTMModule = dtm;
            OnInitialized();
        }

        internal void Release()
        {
            DropConnection(true);
            OnRelease();
        }

        /// <summary>Sets (or with null takes away) the parent's communication; a connection to another parent is dropped.</summary>
        internal void SetCommunication(IFdtCommunication communication)
        {
            if (!ReferenceEquals(communication, FdtCommunication))
            {
                DropConnection(true);
            }
            lock (_sync)
            {
                FdtCommunication = communication;
                if (_transactionManager != null)
                {
                    _transactionManager.Communication = communication;
                }
            }
        }

        #region connect and disconnect

        /// <summary>
        /// Connects to the parent: connect request, then the validation transactions. True if the
        /// connect is under way (or the DTM is connected); the result comes to
        /// HandleIFdtCommunicationEvent_OnConnectResponse and the DTM's state.
        /// </summary>
        public bool ConnectRequest()
        {
            BaseCommConnectInfo info;
            string frame;
            IFdtCommunication communication;
            lock (_sync)
            {
                FDT_STATE state = DTMModule.State;
                if (_connectInfo != null || state == FDT_STATE.StateConnecting || state == FDT_STATE.StateValidate || state == FDT_STATE.StateConnected)
                {
                    return true;
                }
                communication = FdtCommunication;
                if (communication == null || _converter == null)
                {
                    Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Connect without " + (communication == null ? "communication" : "XML converter"));
                    return false;
                }
                _connectInvokeId = Guid.NewGuid().ToString().ToLower();
                info = new BaseCommConnectInfo(_connectInvokeId, _converter.ProtocolId);
                _connectInfo = info;
                frame = _converter.ConvertConnectRequest(info);
                _connectTimer = new Timer(OnConnectTimeout, info, Configuration.ConnectTimeoutMs, Timeout.Infinite);
            }
            DTMModule.SetState(FDT_STATE.StateConnecting);
            bool sent;
            try
            {
                sent = communication.ConnectRequest(this, info.InvokeId, info.ProtocolId, frame);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                sent = false;
            }
            if (!sent)
            {
                FinishConnect(info, false);
            }
            return sent;
        }

        /// <summary>Disconnects from the parent; false if the DTM is not connected.</summary>
        public bool DisconnectRequest()
        {
            FDT_STATE state = DTMModule.State;
            if (state == FDT_STATE.StateConnecting || state == FDT_STATE.StateValidate)
            {
                BaseCommConnectInfo info;
                lock (_sync)
                {
                    info = _connectInfo;
                }
                if (info != null)
                {
                    FinishConnect(info, false);
                }
                return true;
            }
            if (state != FDT_STATE.StateConnected)
            {
                return false;
            }
            string commRef;
            IFdtCommunication communication;
            lock (_sync)
            {
                commRef = CommunicationReference;
                communication = FdtCommunication;
                _disconnectInvokeId = Guid.NewGuid().ToString().ToLower();
            }
            Unplug();
            TransactionManager.ClearAll();
            bool sent = false;
            try
            {
                sent = communication != null && commRef != null && communication.DisconnectRequest(_disconnectInvokeId, commRef);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
            }
            if (!sent)
            {
                CompleteDisconnect();
            }
            return true;
        }

        /// <summary>
        /// Calls the continuation (on a pool thread) with the result of a connect: at once when
        /// the DTM is connected, else when the running (or a newly started) connect ends.
        /// </summary>
        public void WhenConnected(Action<bool> continuation)
        {
            bool connected;
            bool startConnect = false;
            lock (_sync)
            {
                connected = IsConnected;
                if (!connected)
                {
                    _whenConnected.Add(continuation);
                    startConnect = DTMModule.State != FDT_STATE.StateConnecting && DTMModule.State != FDT_STATE.StateValidate;
                }
            }
            if (connected)
            {
                ThreadPool.QueueUserWorkItem(_ => continuation(true));
            }
            else if (startConnect && !ConnectRequest())
            {
                RunContinuations(false);
            }
        }

        /// <summary>Connects (if needed) and waits for the result; false on a manager callback thread.</summary>
        public bool EnsureConnected(int timeoutMs)
        {
            if (IsConnected)
            {
                return true;
            }
            if (TransactionManager.IsWorkerThread)
            {
                return false;
            }
            bool result = false;
            ManualResetEvent done = new ManualResetEvent(false);
            WhenConnected(ok =>
            {
                result = ok;
                done.Set();
            });
            return done.WaitOne(timeoutMs) && result;
        }

        /// <summary>
        /// The connect result (after validation). The base plugs the device driver's transport in
        /// (and tells the driver it is online) when connected.
        /// </summary>
        protected virtual void HandleIFdtCommunicationEvent_OnConnectResponse(bool bConnectSuccessful, BaseCommConnectInfo CInfo)
        {
            if (bConnectSuccessful)
            {
                Plug();
            }
        }

        /// <summary>
        /// The validation transactions run after the parent accepted the connection; the
        /// transactions' answers go to TCallback (left null: to this module's OnTransactionResponse).
        /// A block result of ERROR fails the connect. False refuses the connection.
        /// </summary>
        public virtual bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            return true;
        }

        private void OnConnectTimeout(object state)
        {
            Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Connect timed out");
            FinishConnect((BaseCommConnectInfo)state, false);
        }

        private void OnConnectAnswer(string invokeId, string response)
        {
            BaseCommConnectInfo info;
            lock (_sync)
            {
                if (invokeId != _connectInvokeId || _connectInfo == null)
                {
                    Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Connect answer for unknown request " + invokeId);
                    return;
                }
                info = _connectInfo;
            }
            bool read = false;
            try
            {
                read = _converter.ConvertConnectResponse(response, info);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
            }
            if (!read || !info.Result || string.IsNullOrEmpty(info.CommRef))
            {
                FinishConnect(info, false);
                return;
            }
            lock (_sync)
            {
                CommunicationReference = info.CommRef;
            }
            DTMModule.SetState(FDT_STATE.StateValidate);
            TransactionQueue validation = new TransactionQueue();
            ITransactionCallback callback = null;
            bool accepted;
            try
            {
                accepted = GetValidationTransactions(ref validation, ref callback);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                accepted = false;
            }
            if (!accepted)
            {
                FinishConnect(info, false);
                return;
            }
            TransactionBlock block = new TransactionBlock(TRANSACTION_TYPE.TRANSACTION_VALIDATION, validation, callback ?? this);
            block.Completed = b => FinishConnect(info, b.BlockResult == BLOCK_RESULT.BLOCK_RESULT_OK);
            if (!TransactionManager.BlockRequest(block))
            {
                FinishConnect(info, false);
            }
        }

        /// <summary>Ends a connect once (on a pool thread): state, result handler, waiting continuations.</summary>
        private void FinishConnect(BaseCommConnectInfo info, bool success)
        {
            lock (_sync)
            {
                if (!ReferenceEquals(info, _connectInfo))
                {
                    return;
                }
                _connectInfo = null;
                _connectInvokeId = null;
                if (_connectTimer != null)
                {
                    _connectTimer.Dispose();
                    _connectTimer = null;
                }
            }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    if (success)
                    {
                        DTMModule.SetState(FDT_STATE.StateConnected);
                        HandleIFdtCommunicationEvent_OnConnectResponse(true, info);
                    }
                    else
                    {
                        HandleIFdtCommunicationEvent_OnConnectResponse(false, info);
                        string commRef;
                        IFdtCommunication communication;
                        lock (_sync)
                        {
                            commRef = CommunicationReference;
                            CommunicationReference = null;
                            communication = FdtCommunication;
                        }
                        TransactionManager.ClearAll();
                        if (commRef != null && communication != null)
                        {
                            communication.DisconnectRequest(Guid.NewGuid().ToString().ToLower(), commRef);
                        }
                        DTMModule.SetState(FDT_STATE.StateError);
                        DTMModule.SetState(FDT_STATE.StateDisconnected);
                    }
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
                RunContinuations(success);
            });
        }

        private void RunContinuations(bool success)
        {
            List<Action<bool>> continuations;
            lock (_sync)
            {
                continuations = new List<Action<bool>>(_whenConnected);
                _whenConnected.Clear();
            }
            foreach (Action<bool> continuation in continuations)
            {
                try
                {
                    continuation(success);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
        }

        /// <summary>Drops the connection without asking the parent's answer (abort, release, new parent).</summary>
        private void DropConnection(bool tellParent)
        {
            BaseCommConnectInfo connecting;
            lock (_sync)
            {
                connecting = _connectInfo;
            }
            if (connecting != null)
            {
                FinishConnect(connecting, false);
            }
            if (DTMModule == null || DTMModule.State != FDT_STATE.StateConnected)
            {
                return;
            }
            string commRef;
            IFdtCommunication communication;
            lock (_sync)
            {
                commRef = CommunicationReference;
                communication = FdtCommunication;
            }
            Unplug();
            TransactionManager.ClearAll();
            if (tellParent && communication != null && commRef != null)
            {
                try
                {
                    communication.Abort(commRef);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
            CompleteDisconnect();
        }

        private void CompleteDisconnect()
        {
            lock (_sync)
            {
                CommunicationReference = null;
                _disconnectInvokeId = null;
            }
            if (DTMModule.State != FDT_STATE.StateDisconnected)
            {
                DTMModule.SetState(FDT_STATE.StateDisconnected);
            }
        }

        /// <summary>Puts the driver's transport in place and tells the driver and the frame: online.</summary>
        private void Plug()
        {
            lock (_sync)
            {
                if (_online)
                {
                    return;
                }
                _online = true;
            }
            if (DTMModule.BusinessObject != null)
            {
                DTMModule.BusinessObject.OnConnectionStateChanged(true, _transport);
            }
            DTMModule.Events.OnOnlineStateChanged(true);
        }

        /// <summary>Takes the driver's transport away and tells the driver and the frame: offline.</summary>
        private void Unplug()
        {
            lock (_sync)
            {
                if (!_online)
                {
                    return;
                }
                _online = false;
            }
            if (DTMModule.BusinessObject != null)
            {
                DTMModule.BusinessObject.OnConnectionStateChanged(false, null);
            }
            DTMModule.Events.OnOnlineStateChanged(false);
        }

        #endregion

        #region IFdtCommunicationEvents (the parent's answers)

        void IFdtCommunicationEvents.OnConnectResponse(string invokeId, string response)
        {
            OnConnectAnswer(invokeId, response);
        }

        void IFdtCommunicationEvents.OnDisconnectResponse(string invokeId, string response)
        {
            bool mine;
            lock (_sync)
            {
                mine = invokeId != null && invokeId == _disconnectInvokeId;
            }
            if (mine)
            {
                CompleteDisconnect();
            }
        }

        void IFdtCommunicationEvents.OnTransactionResponse(string invokeId, string response)
        {
            TransactionManager.OnTransactionResponse(invokeId, response);
        }

        void IFdtCommunicationEvents.OnAbort(string communicationReference)
        {
            string commRef;
            lock (_sync)
            {
                commRef = CommunicationReference;
            }
            if (commRef != null && commRef == communicationReference)
            {
                Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Connection aborted by the parent");
                DropConnection(false);
            }
        }

        #endregion

        #region ITransactionCallback (blocks run without callback objects)

        public virtual void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
        }

        /// <summary>An answer of a transaction queued with this module as callback.</summary>
        public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
        }

        #endregion

        /// <summary>
        /// Cancels an upload or download (IDtmOnlineParameter.CancelAction); true if one was
        /// aborted or is still running (a module that runs it itself cancels it there); a
        /// cancelled transfer reports no end.
        /// </summary>
        protected internal virtual bool HandleIDtmOnlineParameter_CancelAction(string invokeId)
        {
            bool bCancelled = TransactionManager.AbortBlocks(invokeId) || DTMModule.TransferRunning(invokeId);
            DTMModule.TransferEnded(invokeId);
            return bCancelled;
        }

        /// <summary>
        /// The device driver's communication (SDK ISDKCommServer): each command goes out as a HART
        /// transaction through the transaction manager, and the call waits for its answer.
        /// </summary>
        private class DeviceDriverTransport : ISDKCommServer
        {
            private readonly CWBaseComm _comm;

            public DeviceDriverTransport(CWBaseComm comm)
            {
                _comm = comm;
            }

            public int Transaction(string moduleID, int command, byte[] request, out byte responseCode, out byte deviceStatus, out byte[] reply)
            {
                responseCode = 0;
                deviceStatus = 0;
                reply = new byte[0];
                string commRef = _comm.CommunicationReference;
                if (commRef == null || !_comm._online)
                {
                    return (int)COMM_ERROR.NO_CONNECTION;
                }
                HARTTransactionInfo info = new HARTTransactionInfo(Guid.NewGuid().ToString().ToLower(), commRef, command, request);
                info.ContextInfo = new BaseContextInfo(info.InvokeID, commRef);
                Waiter waiter = new Waiter();
                if (_comm.TransactionManager.IsWorkerThread || !_comm.TransactionManager.TransactionRequest(info, waiter))
                {
                    return (int)COMM_ERROR.NO_CONNECTION;
                }
                waiter.Done.WaitOne();
                if (info.CommError != COMM_ERROR.NO_COMM_ERROR)
                {
                    return (int)info.CommError;
                }
                responseCode = info.CommandResponse;
                deviceStatus = info.DeviceStatus;
                reply = info.DataResponse ?? new byte[0];
                return 0;
            }

            private class Waiter : ITransactionCallback
            {
                public readonly ManualResetEvent Done = new ManualResetEvent(false);

                public void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
                {
                }

                public void OnTransactionResponse(BaseTransactionInfo TInfo)
                {
                    Done.Set();
                }
            }
        }
    }

    /// <summary>A communication module for a device: adds upload and download.</summary>
    public abstract class CWBaseDeviceComm : CWBaseComm
    {
        /// <summary>
        /// The transactions of an upload (IDtmOnlineParameter.UploadRequest). Queued ones run as a
        /// block whose end is reported with Events.OnUploadFinished; a module that leaves the
        /// queue empty reports the end itself.
        /// </summary>
        public virtual void GetUploadTransactions(string invokeID, ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
        }

        /// <summary>As GetUploadTransactions, for a download (Events.OnDownloadFinished).</summary>
        public virtual void GetDownloadTransactions(string invokeID, ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
        }
    }
}
