using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;

using CWGenericBase;

using DeviceDriverAccess;


//Change the namespace for a custom dll
namespace DDFDTFrameWork
{
    /// <summary>
    /// DDFDT framework communication implementation specific enhancements
    /// </summary>
    [ComVisible(false)]
    public class DDFDTFrameWorkComm : CWBaseDeviceComm
    {
        /// <summary>
        /// implementation specific transaction manager
        /// </summary>
        CWHARTTransactionManagerFDTDR m_TransactionManager = null;

        /// <summary>
        /// flag indicating that an up-/download has been cancelled
        /// </summary>
        private bool _bUpDownloadCancelSuccess = false;

        /// <summary>
        /// constants
        /// </summary>
        internal const string _cstrVarIdDrDreadRetries = "__DDC__DR_DEAD_RETRIES";

        /// <summary>
        /// default value for the DR dead retries
        /// </summary>
        private uint _cuiDrDeadRetriesDefault = 1;

        /// <summary>
        /// Delegate declaration to handle informat event about connect response
        /// </summary>
        /// <param name="bSuccess">Indicates whether the connect attempt was successful</param>
        public delegate void delOnHandleConnectResponse(bool bSuccess);
        /// <summary>
        /// Implements event to handle informat event about connect response
        /// </summary>
        public event delOnHandleConnectResponse OnHandleConnectResponse;

        /// <summary>
        /// DDFDTFrameWorkComm constructor
        /// </summary>
        public DDFDTFrameWorkComm()
        {
            // No more than 10 jobs may be pending at once.
            Configuration.MaxPendingJobs = 10;
        }

        /// <summary>
        /// Is called when communication environment has been initialized.
        /// Note, at this stage DTM module is accessible.
        /// </summary>
        protected override void OnInitialized()
        {
            // The manager is created here because the DTM module only becomes accessible at this
            // stage, and it is registered before the base initialization runs.
            m_TransactionManager = new CWHARTTransactionManagerFDTDR(FdtCommunication, DTMModule, false);
            SetTransactionManager(m_TransactionManager);

            // handle state changes that come from DTM module 
            DTMModule.Delegates.DelegateStateChanged += new DelegateStateChanged(OnStateChange);

            base.OnInitialized();
        }

        /// <summary>
        /// Is called when communication environaemt should be released.
        /// Note, at this stage CWBase module is not accessible.
        /// </summary>
        protected override void OnRelease()
        {
            // The base is released first; the transaction manager is released only after that and
            // then dropped so it is not released twice.
            base.OnRelease();

            // release transaction manager
            if (m_TransactionManager != null)
            {
                m_TransactionManager.Release();
                m_TransactionManager = null;
            }
        }

        /// <summary>
        /// Returns a transaction queue list to be excuted by the communication module after a download action initiated by the user.
        /// </summary>
        /// <param name="invokeID">Unique ido of the current dvice instance.</param>
        /// <param name="TDownload">Reference to transaction queIdue object, that shall be filled with transaction queue objects for the transaction manager to be executed.</param>
        /// <param name="TCallback">Reference to transaction callback object, that shall be filled with the callback object implemnation.</param>
        public override void GetDownloadTransactions(string invokeID, ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
            // TDownload and TCallback are left untouched; the driver runs the download on a
            // thread-pool thread, and completion is reported through OnDownloadFinished.
            CallUpDownloadContainer call = new CallUpDownloadContainer(DTMModule, invokeID);
            ThreadPool.QueueUserWorkItem(new WaitCallback(OnPerformDownload), call);
        }

        /// <summary>
        /// Returns a transaction queue list to be excuted by the communication module after a upload action initiated by the user.
        /// </summary>
        /// <param name="invokeID">Unique ido of the current dvice instance.</param>
        /// <param name="TUpload">Reference to transaction queue object, that shall be filled with transaction queue objects for the transaction manager to be executed.</param>
        /// <param name="TCallback">Reference to transaction callback object, that shall be filled with the callback object implemnation.</param>
        public override void GetUploadTransactions(string invokeID, ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
            // TUpload and TCallback are left untouched; the driver runs the upload on a
            // thread-pool thread, and completion is reported through OnUploadFinished.
            CallUpDownloadContainer call = new CallUpDownloadContainer(DTMModule, invokeID);
            ThreadPool.QueueUserWorkItem(new WaitCallback(OnPerformUpload), call);
        }

        /// <summary>
        /// Returns a transaction queue list to be excuted by the communication module after a connect action or after a upload action is finished.
        /// </summary>
        /// <param name="TValidation">Reference to transaction queue object, that shall be filled with transaction queue objects for the transaction manager to be executed.</param>
        /// <param name="TCallback">Reference to transaction callback object, that shall be filled with the callback object implemnation.</param>
        /// <returns>Execution was successfull or not.</returns>
        public override bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            // Command 0 (read identity) is queued before 106 so the device identity is checked
            // first; the 106 response is ignored in OnValidationTransactionResponse.
            TValidation.Enqueue(HARTMakeTransaction(0));//read id
            TValidation.Enqueue(HARTMakeTransaction(106));//write special mode on
            return true;
        }

        /// <summary>
        /// This function shall be during the execution of a transaction queue of the transaction manager, if the dtm library is working without callback objects.
        /// </summary>
        /// <param name="TInfo">Reference to transaction info.</param>
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            TRANSACTION_TYPE type = TInfo.TBlock.Type;
            // Only validation responses are evaluated here; every other transaction type returns
            // without any handling.
            if (type != TRANSACTION_TYPE.TRANSACTION_VALIDATION)
                return; //stop further processing
            OnValidationTransactionResponse(TInfo);
            return;
        }

        /// <summary>
        /// Cancels up-/download.
        /// </summary>
        /// <param name="invokeId"></param>
        /// <returns></returns>
        protected override bool HandleIDtmOnlineParameter_CancelAction(string invokeId)
        {
            bool bHandled = base.HandleIDtmOnlineParameter_CancelAction(invokeId);
            bool bSuccess = true;
            // The flag is set before the driver is told to cancel, so the worker thread sees it
            // when its blocking driver call returns and does not raise the finished event.
            _bUpDownloadCancelSuccess = true;
            // bSuccess is always true here, so the driver cancel is called whatever the base
            // handler returned.
            if ((bHandled == true) || (bSuccess == true))
            {
                ((IDriverManagement)(DTMModule as DDGatewayDTM).DeviceDriver).CancelUpDownload();
            }
            return bHandled;
        }

        /// <summary>
        /// Handles the connect response.
        /// </summary>
        /// <param name="bConnectSuccessful"></param>
        /// <param name="CInfo"></param>
        protected override void HandleIFdtCommunicationEvent_OnConnectResponse(bool bConnectSuccessful, BaseCommConnectInfo CInfo)
        {
            // The base handler runs first, so the events below fire after its own processing.
            base.HandleIFdtCommunicationEvent_OnConnectResponse(bConnectSuccessful, CInfo);

            if (!bConnectSuccessful)
            {
                CWHARTGWXmlConverter converter = XMLConverter as CWHARTGWXmlConverter;
                bool bShowError = true;
                if (converter != null)
                {
                    // When validation flagged an invalid device, a detailed error was already
                    // reported, so the generic message is suppressed to avoid showing two errors.
                    bShowError = !converter.InvalidDeviceDetected;
                }
                if (bShowError == true)
                {
                    // no device detected (= no identify reply received)
                    DTMModule.Events.OnErrorMessage("Connection to device couldn't be established");
                }
            }

            // inform client about connect response
            delOnHandleConnectResponse del = OnHandleConnectResponse;
            if (del != null)
            {
                del(bConnectSuccessful);
            }

            // The driver gets control only after a successful connect; on failure the ident check
            // result is not written.
            if (bConnectSuccessful == true)
            {
                // give control to driver
                (DTMModule as DDFDTFrameWorkMain).WriteValueToVariable("__DDC_ADDONS.0.__DDC__IDENTCHECKRESULT", 1);
            }
        }

        /// <summary>
        /// Handles state changes of DTM module.
        /// </summary>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            switch (newState)
            {
                //
                // when the PAC module is ready, create XML converter
                //
                case FDT_STATE.StateDMModuleReady:
                    // The converter is created only once; a converter already set, for example
                    // through UpdateXmlConverter, is kept.
                    if (XMLConverter == null)
                    {
                        SetXMLConverter = new CWHARTGWXmlConverter(Tracer);
                    }
                    break;

                //
                // when state is 'connected', clear 'invalid device detected' flag
                //
                case FDT_STATE.StateConnected:
                    CWHARTGWXmlConverter converter = XMLConverter as CWHARTGWXmlConverter;
                    if (converter != null)
                    {
                        // Cleared on reaching the connected state so that a later failed connect
                        // is not mistaken for a type mismatch and its error is still shown.
                        converter.SetInvalidDeviceDetectedFlag(false);
                    }
                    break;

                //
                // when device is disconnected, clear old transactions
                //
                case FDT_STATE.StateDisconnected:
                    // DR jobs are cleared only when the disconnect ends a connect that never
                    // completed; a disconnect from any other state leaves queued jobs in place.
                    if ((oldState == FDT_STATE.StateConnecting) || (oldState == FDT_STATE.StateValidate) || (oldState == FDT_STATE.StateError) || (oldState == FDT_STATE.StateStart))
                    {
                        if (m_TransactionManager != null)
                            m_TransactionManager.ClearAllDRJobs();
                    }
                    break;
            }
        }

        /// <summary>
        /// wait-call-back implementation for the upload
        /// </summary>
        /// <param name="o">object type of container</param>
        private void OnPerformUpload(Object o)
        {
            string invokeId = (o as CallUpDownloadContainer).m_invokeID;
            // Reset before the blocking driver call so a cancel left over from an earlier
            // operation cannot suppress this upload's finished event.
            _bUpDownloadCancelSuccess = false;

            bool bSuccess = ((IDriverManagement)((o as CallUpDownloadContainer).m_o as DDGatewayDTM).DeviceDriver).PerformUploadFromDevice();
            // A cancel that arrives while PerformUploadFromDevice runs suppresses OnUploadFinished
            // for this invoke id.
            if (_bUpDownloadCancelSuccess == false)
            {
                ((o as CallUpDownloadContainer).m_o as DDGatewayDTM).Events.OnUploadFinished(invokeId, bSuccess);
            }
            // Reset afterwards so the next operation starts with no cancel pending.
            _bUpDownloadCancelSuccess = false;
        }

        /// <summary>
        /// wait call back for the download operation
        /// </summary>
        /// <param name="o">the container object</param>
        private void OnPerformDownload(Object o)
        {
            string invokeId = (o as CallUpDownloadContainer).m_invokeID;
            // Reset before the blocking driver call so a cancel left over from an earlier
            // operation cannot suppress this download's finished event.
            _bUpDownloadCancelSuccess = false;

            bool bSuccess = ((IDriverManagement)((o as CallUpDownloadContainer).m_o as DDGatewayDTM).DeviceDriver).PerformDownloadToDevice();
            // A cancel that arrives while PerformDownloadToDevice runs suppresses
            // OnDownloadFinished for this invoke id.
            if (_bUpDownloadCancelSuccess == false)
            {
                ((o as CallUpDownloadContainer).m_o as DDGatewayDTM).Events.OnDownloadFinished(invokeId, bSuccess);
            }
            // Reset afterwards so the next operation starts with no cancel pending.
            _bUpDownloadCancelSuccess = false;
        }

        /// <summary>
        /// Validates transaction responses (=device type validation).
        /// </summary>
        /// <param name="TInfo"></param>
        private void OnValidationTransactionResponse(BaseTransactionInfo TInfo)
        {
            string errorMsg = "";
            bool bInvalidDeviceDetected = false;
            HARTTransactionInfo transaction = TInfo as HARTTransactionInfo;
            if (transaction == null)
            {
                errorMsg = "Invalid transaction";
            }
            else
            {
                switch (transaction.Command)
                {
                    case 0:
                        CHARTCmd0 cmd0 = new CHARTCmd0(Tracer, transaction);
                        // An invalid command 0 response is reported with the parser's own message
                        // and does not set the invalid-device flag.
                        if (cmd0.ValidResponse == true)
                        {
                            int iTypeId = -1;
                            // manufacturer id
                            try { iTypeId = Convert.ToInt32(DTMModule.ThisDeviceType.ManufacturerId); }
                            catch { iTypeId = -1; }
                            // If the expected value cannot be converted it becomes -1, and the
                            // read value is compared against that.
                            if (cmd0.ManufacturerId != iTypeId)
                            {
                                errorMsg = String.Format("Invalid Manufacture Id: DTM expects={0}, read={1}", iTypeId, cmd0.ManufacturerId);
                                bInvalidDeviceDetected = true;
                                // The break leaves the switch, so the later checks are skipped and
                                // only the first mismatch is reported.
                                break;
                            }
                            // device type
                            try { iTypeId = Convert.ToInt32(DTMModule.ThisDeviceType.DeviceTypeId); }
                            catch { iTypeId = -1; }
                            if (cmd0.DeviceTypeId != iTypeId)
                            {
                                errorMsg = String.Format("Invalid DeviceType Id: DTM expects={0}, read={1}", iTypeId, cmd0.DeviceTypeId);
                                bInvalidDeviceDetected = true;
                                break;
                            }
                            // device revision
                            try { iTypeId = Convert.ToInt32(DTMModule.ThisDeviceType.DeviceTypeRev); }
                            catch { iTypeId = -1; }
                            if (cmd0.DeviceRevison != iTypeId)
                            {
                                errorMsg = String.Format("Invalid DeviceRevision Id: DTM expects={0}, read={1}", iTypeId, cmd0.DeviceRevison);
                                bInvalidDeviceDetected = true;
                                break;
                            }
                        }
                        else
                        {
                            errorMsg = cmd0.ErrorMsg;
                        }
                        break;

                    // The response to command 106 never causes a validation error.
                    case 106:
                        // ignore error
                        break;

                    default:
                        // Any command other than 0 or 106 in the validation queue is treated as an
                        // error.
                        errorMsg = "Invalid command response (" + transaction.CommandResponse + ")";
                        break;
                }
            }
            // An empty message means validation passed and the block result is left unchanged.
            if (errorMsg != "")
            {
                if (bInvalidDeviceDetected == true)
                {
                    // Only identity mismatches set this flag, which later suppresses the generic
                    // connect error.
                    CWHARTGWXmlConverter converter = XMLConverter as CWHARTGWXmlConverter;
                    if (converter != null)
                    {
                        converter.SetInvalidDeviceDetectedFlag(true);
                    }
                }

                // Marking the block as an error makes the transaction manager see validation as
                // failed, in addition to the message shown to the user.
                TInfo.TBlock.BlockResult = BLOCK_RESULT.BLOCK_RESULT_ERROR;
                DTMModule.Events.OnErrorMessage("Connection to device couldn't be established\n\nReason: " + errorMsg);
            }
        }

        internal void UpdateXmlConverter(BaseCommXMLConverter converter)
        {
            // This replaces any converter already set, including one created on the
            // DM-module-ready state.
            SetXMLConverter = converter;
        }

        /// <summary>
        /// Makes a hart-transaction without data.
        /// </summary>
        /// <param name="cmd">command id of HART-command</param>
        /// <returns>HART-transaction info object</returns>
        internal HARTTransactionInfo HARTMakeTransaction(long cmd)
        {
            return HARTMakeTransaction(cmd, null);
        }

        /// <summary>
        /// Makes a hart-transaction with data.
        /// </summary>
        /// <param name="cmd">command id of HART-command</param>
        /// <param name="requestdata">request data buffer</param>
        /// <returns></returns>
        internal HARTTransactionInfo HARTMakeTransaction(long cmd, byte[] requestdata)
        {
            // Each transaction gets a new lower-case GUID as its identifier; a null request data
            // buffer means a command without data.
            HARTTransactionInfo trans = new HARTTransactionInfo(
                Guid.NewGuid().ToString().ToLower(),
                CommunicationReference,
                cmd,
                requestdata);
            // Every transaction carries a fresh gateway context info object, so no context is
            // shared between requests.
            trans.ContextInfo = new CWHARTGWContextInfo();
            return trans;
        }

        /// <summary>
        /// send hart transaction without request data and no data request the device
        /// </summary>
        /// <param name="cmd"> the command id</param>
        /// <param name="callback">the call back implementation</param>
        /// <returns>indication of success</returns>
        internal bool HARTAddTransaction(long cmd, ITransactionCallback callback)
        {
            bool bRet = false;
            // Exceptions are traced and turned into false, so callers cannot tell a rejected
            // request from a thrown one.
            try
            {
                Tracer.TraceIn();
                bRet = TransactionManager.TransactionRequest(HARTMakeTransaction(cmd), callback);
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.TRC_MODULE_DEFAULT, ex);
            }
            return bRet;
        }

        /// <summary>
        /// send hart transaction with request data to the device
        /// </summary>
        /// <param name="cmd"> the command id</param>
        /// <param name="requestdata">request data buffer</param>
        /// <param name="callback">the call back implementation</param>
        /// <returns>indication of success</returns>
        internal bool HARTAddTransaction(long cmd, byte[] requestdata, ITransactionCallback callback)
        {
            bool bRet = false;
            // Exceptions are traced and turned into false, so callers cannot tell a rejected
            // request from a thrown one.
            try
            {
                Tracer.TraceIn();
                bRet = TransactionManager.TransactionRequest(HARTMakeTransaction(cmd, requestdata), callback);
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.TRC_MODULE_DEFAULT, ex);
            }
            return bRet;
        }

        /// <summary>
        /// request a HART transaction the expected HART transaction info has to be prepared
        /// </summary>
        /// <param name="trans">hart transaction info</param>
        /// <param name="callback">the call back impementation</param>
        /// <returns> indication of success</returns>
        internal bool HARTAddTransaction(HARTTransactionInfo trans, ITransactionCallback callback)
        {
            bool bRet = false;
            // The caller prepares the transaction info itself; as in the other overloads,
            // exceptions are traced and returned as false.
            try
            {
                Tracer.TraceIn();
                bRet = TransactionManager.TransactionRequest(trans, callback);
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.TRC_MODULE_DEFAULT, ex);
            }
            return bRet;
        }
        /// <summary>
        /// Get DRDeadRetries from the driver
        /// </summary>
        internal uint DrDeadRetries
        {
            get
            {
                // Falls back to the default of 1 when the module is not a DDFDTFrameWorkMain, when
                // the variable is missing, or when its value is not an unsigned 4-byte integer.
                uint uiDrDeadRetries = _cuiDrDeadRetriesDefault;
                if (DTMModule is DDFDTFrameWorkMain)
                {
                    object obj = (DTMModule as DDFDTFrameWorkMain).ReadVariableValue(_cstrVarIdDrDreadRetries);
                    // The type test alone already excludes null; any other value type keeps the
                    // default.
                    if ((obj != null) && (obj is Types.IAttrValueUnsignedInteger4))
                    {
                        uiDrDeadRetries = (obj as Types.IAttrValueUnsignedInteger4).GetValue();
                    }
                }
                return uiDrDeadRetries;
            }
        }
    }

    ///
    /// helper classes
    /// 

    /// <summary>
    /// container class for the wait call back to perform the upload or download of the device
    /// the device objectmodel object is not exposed to the implemenatation thats the reason for this container
    /// </summary>
    [ComVisible(false)]
    public class CallUpDownloadContainer
    {
        /// <summary>
        /// the device object
        /// </summary>
        public object m_o;
        /// <summary>
        /// the invoke id
        /// </summary>
        public string m_invokeID;

        /// <summary>
        /// contructor of the container
        /// </summary>
        /// <param name="o"></param>
        /// <param name="invokeID"></param>
        public CallUpDownloadContainer(object o, string invokeID)
        {
            m_o = o;
            m_invokeID = invokeID;
        }
    }

    /// <summary>
    /// container class for the export
    /// </summary>
    [ComVisible(false)]
    public class CallExportContainer
    {
        /// <summary>
        /// the dtm module to pass it to the document object model resource export extension implementation
        /// </summary>
        public CWBaseDTM m_DTMModule;
        /// <summary>
        /// the invoke id
        /// </summary>
        public string m_invokeID;
        /// <summary>
        /// the file name where to export the data
        /// </summary>
        public string m_strFileName;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="DTMModule"></param>
        /// <param name="invokeID"></param>
        /// <param name="strFileName"></param>
        public CallExportContainer(CWBaseDTM DTMModule, string invokeID, string strFileName)
        {
            m_DTMModule = DTMModule;
            m_invokeID = invokeID;
            m_strFileName = strFileName;
        }
    }
}
