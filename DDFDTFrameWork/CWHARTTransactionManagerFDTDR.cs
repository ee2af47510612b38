using Jigfdt.Fdt100;
using CWGenericBase;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using ZenbeFen.Tracer;

namespace DDFDTFrameWork
{
    /// <summary>
    /// The gateway DTM's transaction manager: HART delayed responses (DR). An answer "busy" (32),
    /// "DR initiated" (33) or "DR running" (34) makes it send the same request again until the
    /// gateway has the result; "DR dead" (35) is tried again as often as the driver's
    /// __DDC__DR_DEAD_RETRIES says (DDFDTFrameWorkComm.DrDeadRetries).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CWHARTTransactionManagerFDTDR : CWTransactionManager
    {
        private const byte _cbyBusy = 32;
        private const byte _cbyDRInitiated = 33;
        private const byte _cbyDRRunning = 34;
        private const byte _cbyDRDead = 35;

        /// <summary>Wait between the repeats of a delayed response.</summary>
        private const int _ciDRPollIntervalMs = 100;

        /// <summary>How often a delayed response is asked for at most (30 s at the interval).</summary>
        private const int _ciMaxDRPolls = 300;

        private readonly object _sync = new object();
        private int _iGeneration = 0;
        private BaseTransactionInfo _currentTransaction = null;
        private int _iCurrentGeneration = 0;
        private int _iDeadRetries = 0;

        public CWHARTTransactionManagerFDTDR(IFdtCommunication communication, CWBaseDTM dtm, bool bStopBlockOnError)
            : base(communication, dtm, bStopBlockOnError)
        {
        }

        /// <summary>Stops every delayed response being waited for: its last answer stands.</summary>
        public void ClearAllDRJobs()
        {
            lock (_sync)
            {
                _iGeneration++;
            }
        }

        protected override int EvaluateResponse(BaseTransactionInfo TInfo, int attempt)
        {
            HARTTransactionInfo hinfo = TInfo as HARTTransactionInfo;
            if (hinfo == null)
            {
                return -1;
            }
            lock (_sync)
            {
                if (!ReferenceEquals(TInfo, _currentTransaction) || attempt == 1)
                {
                    _currentTransaction = TInfo;
                    _iCurrentGeneration = _iGeneration;
                    _iDeadRetries = 0;
                }
                if (_iCurrentGeneration != _iGeneration)
                {
                    return -1;
                }
            }
            switch (hinfo.CommandResponse)
            {
                case _cbyBusy:
                case _cbyDRInitiated:
                case _cbyDRRunning:
                    if (attempt < _ciMaxDRPolls)
                    {
                        return _ciDRPollIntervalMs;
                    }
                    Tracer.Trace(TRACE_MODULE.WGCOMM, TRACE_LEVEL.ERROR, "Delayed response of command " + hinfo.Command + " did not end");
                    return -1;
                case _cbyDRDead:
                    uint uiRetries = 1;
                    DDFDTFrameWorkComm comm = DTMModule.CommModule as DDFDTFrameWorkComm;
                    if (comm != null)
                    {
                        uiRetries = comm.DrDeadRetries;
                    }
                    if (_iDeadRetries < uiRetries)
                    {
                        _iDeadRetries++;
                        return _ciDRPollIntervalMs;
                    }
                    return -1;
                default:
                    return -1;
            }
        }
    }
}
