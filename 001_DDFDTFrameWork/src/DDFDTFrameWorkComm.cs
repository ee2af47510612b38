/*
 * Gives a DTM its device-side HART communication: it validates the connected device, runs
 * parameter upload and download, and submits HART transactions for other classes. OnInitialized
 * builds the transaction manager and hooks DTM state changes, and OnRelease releases the manager
 * after the base release. Validation queues commands 0 and 106. Their replies come back through
 * OnTransactionResponse, where the command 0 reply is compared with the DTM's device type. A
 * mismatch flags the XML converter, so the later connect failure does not show a second, generic
 * message. Upload and download run on pool threads and share a cancel flag with the cancel
 * handler.
 */
using System;
using System.Runtime.InteropServices;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Tracer;
using ZenbeFen.Communication.Hart;

using Jigfdt.Fdt100;
using CWGenericBase;
using DeviceDriverAccess;

namespace DDFDTFrameWork
{
    [ComVisible(false)]
    public class DDFDTFrameWorkComm : CWGenericBase.CWBaseDeviceComm
    {
        #region Event delegators for internal use

        /// <summary>
        /// Raised at the end of HandleIFdtCommunicationEvent_OnConnectResponse with the connect
        /// outcome, after the base handler and any error message have run.
        /// </summary>
        public delegate void delOnHandleConnectResponse(bool bSuccess);
        public event delOnHandleConnectResponse OnHandleConnectResponse;

        #endregion

        /// <summary>
        /// Created in OnInitialized and released and nulled in OnRelease. OnStateChange reads it to
        /// clear DR jobs, so it is null before initialization and after release.
        /// </summary>
        CWHARTTransactionManagerFDTDR m_TransactionManager = null;

        /// <summary>
        /// Name of the DTM variable that DrDeadRetries reads to override the default retry count.
        /// </summary>
        internal const string _cstrVarIdDrDreadRetries = "__DDC__DR_DEAD_RETRIES";

        /// <summary>
        /// Set by the cancel handler and read by the upload and download workers. When it is true
        /// after the driver call returns, the worker skips the finished event. Both workers reset
        /// it before and after the driver call.
        /// </summary>
        bool _bUpDownloadCancelSuccess = false;
        /// <summary>
        /// Value DrDeadRetries returns when the variable is missing or does not hold an unsigned
        /// four-byte value.
        /// </summary>
        uint _cuiDrDeadRetriesDefault = 1;

        public DDFDTFrameWorkComm()
        {
            // Caps the number of jobs the base class keeps pending at once at 10.
            this.Configuration.MaxPendingJobs = 10;
        }

        #region Access methods

        protected override void OnInitialized()
        {
            // The manager is built from FdtCommunication and DTMModule and registered through
            // SetTransactionManager before base.OnInitialized runs, so the base already holds it
            // when its own initialization runs.
            m_TransactionManager = new CWHARTTransactionManagerFDTDR(FdtCommunication, DTMModule, false);
            SetTransactionManager(m_TransactionManager);
            // State changes drive converter creation, the reset of the invalid-device flag and DR
            // job cleanup in OnStateChange.
            this.DTMModule.Delegates.DelegateStateChanged += new CWGenericBase.DelegateStateChanged(OnStateChange);
            base.OnInitialized();
        }

        protected override void OnRelease()
        {
            // The base release runs first. The manager is released afterwards and nulled, so
            // OnStateChange skips the DR cleanup once it is gone.
            base.OnRelease();

            if (m_TransactionManager != null)
            {
                m_TransactionManager.Release();
                m_TransactionManager = null;
            }

        }

        public override void GetDownloadTransactions(string invokeID, ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
            // The driver call blocks until the transfer ends, so it runs on a thread-pool thread,
            // and the container carries the DTM module and invoke id there. TDownload and
            // TCallback are left as passed in. Completion is reported by OnDownloadFinished from
            // the worker.
            CallUpDownloadContainer container = new CallUpDownloadContainer(DTMModule, invokeID);
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OnPerformDownload), container);
        }

        public override void GetUploadTransactions(string invokeID, ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
            CallUpDownloadContainer container = new CallUpDownloadContainer(DTMModule, invokeID);
            // Same pattern as the download: the work runs in OnPerformUpload and completion is
            // reported through OnUploadFinished.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OnPerformUpload), container);
        }

        public override bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            // Both replies return through OnTransactionResponse as VALIDATION blocks. Only the
            // command 0 reply is checked against the DTM's device type.
            TValidation.Enqueue(this.HARTMakeTransaction(0));
            TValidation.Enqueue(this.HARTMakeTransaction(106));
            return true;
        }

        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            TRANSACTION_TYPE _transType = TInfo.TBlock.Type;
            // This override handles only validation replies; other transaction types pass through
            // without action.
            if (TRANSACTION_TYPE.VALIDATION.Equals(_transType))
            {
                OnValidationTransactionResponse(TInfo);
            }
        }

        #endregion


        // --------------------------------------------------------
        // overridable and overrides Handlers
        // --------------------------------------------------------

        protected override bool HandleIDtmOnlineParameter_CancelAction(string invokeId)
        {
            // The base cancel runs first, and its result is what this method returns.
            bool bResult = base.HandleIDtmOnlineParameter_CancelAction(invokeId);

            bool bCancel = true;
            // Set before the driver is told to cancel. Once PerformUploadFromDevice or
            // PerformDownloadToDevice returns, the worker then raises no finished event for the
            // cancelled job.
            _bUpDownloadCancelSuccess = true;

            // bCancel is true, so CancelUpDownload runs whatever the base returned.
            if (bResult || bCancel)
                ((DeviceDriverAccess.IDriverManagement)((CWGenericBase.DDGatewayDTM)(DTMModule as CWGenericBase.DDGatewayDTM)).DeviceDriver).CancelUpDownload();

            return bResult;
        }

        protected override void HandleIFdtCommunicationEvent_OnConnectResponse(bool bConnectSuccessful, BaseCommConnectInfo CInfo)
        {
            base.HandleIFdtCommunicationEvent_OnConnectResponse(bConnectSuccessful, CInfo);

            // On failure, the generic message is shown only when validation did not already flag
            // an invalid device; in that case OnValidationTransactionResponse has already shown a
            // specific reason. Without a CWHARTGWXmlConverter the message is always shown.
            if (!bConnectSuccessful)
            {
                CWHARTGWXmlConverter hartXmlConverter = this.XMLConverter as CWHARTGWXmlConverter;
                bool bShowMessage = true;
                if (null != hartXmlConverter)
                {
                    bShowMessage = !hartXmlConverter.InvalidDeviceDetected;
                }
                if (bShowMessage)
                {
                    DTMModule.Events.OnErrorMessage("Connection to device couldn't be established");
                }
            }

            // Subscribers learn the outcome, successful or not, after base handling and any
            // message.
            if (null != OnHandleConnectResponse)
            {
                OnHandleConnectResponse(bConnectSuccessful);
            }
        }

        private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            switch (newState)
            {
                // A converter is created on first going online and kept for later sessions.
                case FDT_STATE.ONLINE:
                {
                    if (null == this.XMLConverter)
                    {
                        SetXMLConverter = new CWHARTGWXmlConverter(this.Tracer);
                    }
                    break;
                }
                case FDT_STATE.DISCONNECTED:
                {
                    // Clearing the flag on disconnect lets the next failed connect show its
                    // generic message again.
                    CWHARTGWXmlConverter hartXmlConverter = this.XMLConverter as CWHARTGWXmlConverter;
                    if (null != hartXmlConverter)
                    {
                        hartXmlConverter.SetInvalidDeviceDetectedFlag(false);
                    }
                    break;
                }
                case FDT_STATE.OFFLINE:
                {
                    // Entering OFFLINE from validation, upload, download or a cancelled transfer
                    // drops the manager's DR jobs. Other transitions to OFFLINE leave them.
                    if (((FDT_STATE.VALIDATE == oldState) || (FDT_STATE.UPLOAD == oldState))
                        || ((FDT_STATE.UPDOWN_CANCELED == oldState) || oldState == FDT_STATE.DOWNLOAD))
                    {
                        // The field is copied to a local first, so the null check and the call use
                        // the same reference even if OnRelease nulls the field in between.
                        CWHARTTransactionManagerFDTDR how = m_TransactionManager;
                        if (null != how)
                        {
                            how.ClearAllDRJobs();
                        }
                    }
                    break;
                }

            }
        }


        // --------------------------------------------------------
        // delegators
        // --------------------------------------------------------


        private void OnPerformUpload(object o)
        {
            string invokeID = (o as CallUpDownloadContainer).m_invokeID;
            // Cleared before the blocking call, so only a cancel that arrives during this transfer
            // suppresses the finished event. It is cleared again afterwards so the next transfer
            // starts uncancelled.
            _bUpDownloadCancelSuccess = false;
            bool bSUCCESS = ((DeviceDriverAccess.IDriverManagement)((o as CallUpDownloadContainer).m_o as DDGatewayDTM).DeviceDriver).PerformUploadFromDevice();
            
            if (!_bUpDownloadCancelSuccess)
            {
                ((o as CallUpDownloadContainer).m_o as DDGatewayDTM).Events.OnUploadFinished(invokeID, bSUCCESS);
            }
            _bUpDownloadCancelSuccess = false;
        }

        private void OnPerformDownload(object o)
        {
            string invokeID = (o as CallUpDownloadContainer).m_invokeID;
            _bUpDownloadCancelSuccess = false;
            // Mirrors OnPerformUpload, using PerformDownloadToDevice and OnDownloadFinished.
            bool bSUCCESS = ((DeviceDriverAccess.IDriverManagement)((o as CallUpDownloadContainer).m_o as DDGatewayDTM).DeviceDriver).PerformDownloadToDevice();

            if (!_bUpDownloadCancelSuccess)
            {
                ((o as CallUpDownloadContainer).m_o as DDGatewayDTM).Events.OnDownloadFinished(invokeID, bSUCCESS);
            }
            _bUpDownloadCancelSuccess = false;
        }

        private void OnValidationTransactionResponse(BaseTransactionInfo TInfo)
        {

            // An empty result means the reply passed. Any text set below turns the block into an
            // error and becomes the reason shown to the user.
            string result = "";

            HARTTransactionInfo trninfo = TInfo as HARTTransactionInfo;
            bool invalidDevice = false;
            if (null == trninfo)
            {
                result = "Invalid transaction";
            }
            else
            {
                switch (trninfo.Command)
                {
                    case 0:
                    {
                        CHARTCmd0 cmd0 = new CHARTCmd0(this.Tracer, trninfo);
                        // A malformed reply stops here with the parser's error text, and
                        // invalidDevice stays false.
                        if (!cmd0.ValidResponse)
                        {
                            result = cmd0.ErrorMsg;
                            break;
                        }

                        // Each block converts one expected id from the DTM's device type and
                        // compares it with the reply. A value Convert.ToInt32 rejects becomes -1,
                        // so that check fails unless the device reports -1.
                        int iId;
                        {
                            try
                            {
                                iId = Convert.ToInt32(this.DTMModule.ThisDeviceType.ManufacturerId);
                            }
                            catch
                            {
                                iId = -1;
                            }

                            // The break leaves the switch case, so the first mismatch skips the
                            // remaining checks. Example: the DTM expects 38 and the device reports
                            // 17, which gives "Invalid Manufacture Id: DTM expects=38, read=17"
                            // with invalidDevice set.
                            if (cmd0.ManufacturerId != iId)
                            {
                                result = string.Format("Invalid Manufacture Id: DTM expects={0}, read={1}", iId, cmd0.ManufacturerId);
                                invalidDevice = true;
                                break;
                            }
                        }
                        {
                            try
                            {
                                iId = Convert.ToInt32(this.DTMModule.ThisDeviceType.DeviceTypeId);
                            }
                            catch
                            {
                                iId = -1;
                            }

                            if (cmd0.DeviceTypeId != iId)
                            {
                                result = string.Format("Invalid DeviceType Id: DTM expects={0}, read={1}", iId, cmd0.DeviceTypeId);
                                invalidDevice = true;
                                break;
                            }
                        }
                        {
                            try
                            {
                                iId = Convert.ToInt32(this.DTMModule.ThisDeviceType.DeviceTypeRev);
                            }
                            catch
                            {
                                iId = -1;
                            }

                            // The revision check comes last, so falling through to the final break
                            // ends the case.
                            if (cmd0.DeviceRevison != iId)
                            {
                                result = string.Format("Invalid DeviceRevision Id: DTM expects={0}, read={1}", iId, cmd0.DeviceRevison);
                                invalidDevice = true;
                            }
                        }
                        
                        
                        break;
                    }
                    // The command 106 reply is accepted without inspection.
                    case 106:
                    {
                        break;
                    }
                    default:
                    {
                        // Any other command is reported using its command response value.
                        result = "Invalid command response (" + trninfo.CommandResponse.ToString() + ")";
                        break;
                    }
                }
            }

            if (result != "")
            {
                // Only id mismatches set the converter flag, which suppresses the generic message
                // in HandleIFdtCommunicationEvent_OnConnectResponse. Malformed replies and unknown
                // commands do not set it.
                if (invalidDevice)
                {
                    CWHARTGWXmlConverter hartXmlConverter = this.XMLConverter as CWHARTGWXmlConverter;
                    if (null != hartXmlConverter)
                    {
                        hartXmlConverter.SetInvalidDeviceDetectedFlag(true);
                    }
                }
                // Marking the block as ERROR reports the validation failure back through the block
                // result.
                TInfo.TBlock.BlockResult = BLOCK_RESULT.ERROR;
                DTMModule.Events.OnErrorMessage("Connection to device couldn't be established\n\nReason: " + result);
            }

        }

        internal void UpdateXmlConverter(ZenbeFen.Communication.BaseCommXMLConverter converter)
        {
            SetXMLConverter = converter;
        }

        /// <summary>
        /// Construct default transaction info for HART.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        internal HARTTransactionInfo HARTMakeTransaction(long cmd)
        {
            return HARTMakeTransaction(cmd, null);
        }

        /// <summary>
        /// Construct default transaction info for HART.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="requestdata"></param>
        /// <returns></returns>
        internal HARTTransactionInfo HARTMakeTransaction(long cmd, byte[] requestdata)
        {
            // Each transaction gets a fresh lowercase GUID as invoke id and this object's
            // communication reference. The attached CWHARTGWContextInfo lets callers such as the
            // channel store origin data that comes back with the reply.
            HARTTransactionInfo ht = new HARTTransactionInfo(Guid.NewGuid().ToString().ToLower(), this.CommunicationReference, cmd, requestdata);
            ht.ContextInfo = new CWHARTGWContextInfo();
            return ht;
        }

        internal Boolean HARTAddTransaction(long cmd, ITransactionCallback callback)
        {
            bool bResult = false;
            try
            {
                Tracer.TraceIn();
                // Any exception while building or submitting is traced and reported as false, so
                // callers see only the boolean.
                bResult = TransactionManager.TransactionRequest(HARTMakeTransaction(cmd), callback);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.USER, e);
            }
            return bResult;

        }

        internal Boolean HARTAddTransaction(long cmd, byte[] requestdata, ITransactionCallback callback)
        {
            bool bResult = false;
            try
            {
                Tracer.TraceIn();
                bResult = TransactionManager.TransactionRequest(HARTMakeTransaction(cmd, requestdata), callback);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.USER, e);
            }
            return bResult;

        }

        internal Boolean HARTAddTransaction(HARTTransactionInfo trans, ITransactionCallback callback)
        {
            bool bResult = false;
            try
            {
                Tracer.TraceIn();
                bResult = TransactionManager.TransactionRequest(trans, callback);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.USER, e);
            }
            return bResult;
        }

        internal uint DrDeadRetries
        {
            get
            {
                // Starts from the default of 1. It is replaced only when DTMModule is a
                // DDFDTFrameWorkMain and the variable holds an unsigned four-byte value: a stored
                // 3 yields 3, and a missing variable yields 1.
                uint result = _cuiDrDeadRetriesDefault;
                
                if (DTMModule is DDFDTFrameWorkMain)
                {
                    object o = (DTMModule as DDFDTFrameWorkMain).ReadVariableValue(_cstrVarIdDrDreadRetries);
                    if (null != o && o is Types.IAttrValueUnsignedInteger4)
                    {
                        result = (o as Types.IAttrValueUnsignedInteger4).GetValue();
                    }
                }

                return result;
            }
        }
    }
}
