// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the
// transaction manager of a DTM's communication. It runs transaction blocks one after the other on
// its own thread: each transaction is written by the communication's XML converter, sent with
// IFdtCommunication.TransactionRequest, and its answer (IFdtCommunicationEvents.OnTransactionResponse,
// passed in by the communication module) read back into the transaction before the block's
// callback gets it. One transaction is outstanding at a time (HART is master/slave).
using System;
using System.Collections.Generic;
using System.Threading;
using Jigfdt.Fdt100;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    public class CWTransactionManager
    {
        private readonly object _sync = new object();
        private readonly LinkedList<TransactionBlock> _queue = new LinkedList<TransactionBlock>();
        private readonly Dictionary<string, PendingTransaction> _pending = new Dictionary<string, PendingTransaction>();
        private readonly ManualResetEvent _abortWait = new ManualResetEvent(false);
        private Thread _worker;
        private TransactionBlock _runningBlock;
        private bool _released;

        /// <param name="communication">The parent's communication (may be null; the communication module sets it later).</param>
        /// <param name="dtm">The DTM whose communication module (XML converter, configuration) is used.</param>
        /// <param name="bStopBlockOnError">Whether a block stops at its first failed transaction (else all are run).</param>
        public CWTransactionManager(IFdtCommunication communication, CWBaseDTM dtm, bool bStopBlockOnError)
        {
            Communication = communication;
            DTMModule = dtm;
            StopBlockOnError = bStopBlockOnError;
            ResponseTimeoutMs = 10000;
        }

        /// <summary>The communication transactions are sent through.</summary>
        public IFdtCommunication Communication { get; set; }

        public CWBaseDTM DTMModule { get; private set; }

        public bool StopBlockOnError { get; private set; }

        /// <summary>How long a transaction waits for its answer.</summary>
        public int ResponseTimeoutMs { get; set; }

        protected CWTracer Tracer
        {
            get { return DTMModule.Tracer; }
        }

        /// <summary>Queues one transaction as a block of its own; false if it is refused (released, too many pending).</summary>
        public bool TransactionRequest(BaseTransactionInfo TInfo, ITransactionCallback callback)
        {
            return BlockRequest(new TransactionBlock(TRANSACTION_TYPE.TRANSACTION_REQUEST, new[] { TInfo }, callback));
        }

        /// <summary>Queues a block; false if it is refused (released, too many pending).</summary>
        public bool BlockRequest(TransactionBlock block)
        {
            lock (_sync)
            {
                int maxPending = DTMModule.CommModule == null ? 0 : DTMModule.CommModule.Configuration.MaxPendingJobs;
                if (_released || (maxPending > 0 && _queue.Count >= maxPending))
                {
                    Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Transaction block refused (" + (_released ? "released" : _queue.Count + " pending") + ")");
                    return false;
                }
                _queue.AddLast(block);
                if (_worker == null)
                {
                    _worker = new Thread(Work);
                    _worker.IsBackground = true;
                    _worker.Name = "CWTransactionManager";
                    _worker.Start();
                }
                Monitor.Pulse(_sync);
            }
            return true;
        }

        /// <summary>Whether the calling thread is the manager's (a callback); it must not wait for transactions.</summary>
        public bool IsWorkerThread
        {
            get { return Thread.CurrentThread == _worker; }
        }

        /// <summary>
        /// Aborts every queued block and the running one: their remaining transactions end with
        /// CommError ABORTED (each callback is still told).
        /// </summary>
        public void ClearAll()
        {
            List<TransactionBlock> aborted;
            lock (_sync)
            {
                aborted = new List<TransactionBlock>(_queue);
                _queue.Clear();
                if (_runningBlock != null)
                {
                    _runningBlock.State = TBLOCK_STATE.TBLOCK_ABORTED;
                }
                AbortPending();
            }
            foreach (TransactionBlock block in aborted)
            {
                Finish(block, true);
            }
        }

        /// <summary>Aborts the blocks of an action (upload, download) by its invoke id; true if there was one.</summary>
        public bool AbortBlocks(string actionInvokeId)
        {
            List<TransactionBlock> aborted = new List<TransactionBlock>();
            bool found = false;
            lock (_sync)
            {
                LinkedListNode<TransactionBlock> node = _queue.First;
                while (node != null)
                {
                    LinkedListNode<TransactionBlock> next = node.Next;
                    if (node.Value.ActionInvokeId != null && node.Value.ActionInvokeId == actionInvokeId)
                    {
                        aborted.Add(node.Value);
                        _queue.Remove(node);
                    }
                    node = next;
                }
                if (_runningBlock != null && _runningBlock.ActionInvokeId != null && _runningBlock.ActionInvokeId == actionInvokeId)
                {
                    _runningBlock.State = TBLOCK_STATE.TBLOCK_ABORTED;
                    AbortPending();
                    found = true;
                }
            }
            foreach (TransactionBlock block in aborted)
            {
                Finish(block, true);
            }
            return found || aborted.Count > 0;
        }

        /// <summary>Aborts everything and ends the manager's thread.</summary>
        public virtual void Release()
        {
            lock (_sync)
            {
                _released = true;
                Monitor.PulseAll(_sync);
            }
            ClearAll();
        }

        /// <summary>An answer of the communication (from IFdtCommunicationEvents.OnTransactionResponse).</summary>
        public void OnTransactionResponse(string invokeId, string response)
        {
            PendingTransaction pending;
            lock (_sync)
            {
                if (invokeId == null || !_pending.TryGetValue(invokeId, out pending))
                {
                    Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Answer for unknown transaction " + invokeId);
                    return;
                }
                _pending.Remove(invokeId);
            }
            pending.Response = response;
            pending.Answered.Set();
        }

        /// <summary>
        /// Looks at an answer before the callback gets it: the number of milliseconds after which
        /// the same request is to be sent again, or -1 when the transaction is done. attempt counts
        /// the answers of this transaction so far (1 for the first). The base never repeats.
        /// </summary>
        protected virtual int EvaluateResponse(BaseTransactionInfo TInfo, int attempt)
        {
            return -1;
        }

        /// <summary>Makes the transaction ready to be sent again (new invoke id, no answer).</summary>
        protected virtual void PrepareResend(BaseTransactionInfo TInfo)
        {
            TInfo.InvokeID = Guid.NewGuid().ToString().ToLower();
            TInfo.CommError = COMM_ERROR.NO_COMM_ERROR;
        }

        /// <summary>Waits, unless the manager is cleared meanwhile; false if it was.</summary>
        protected bool WaitBeforeResend(int milliseconds)
        {
            return !_abortWait.WaitOne(milliseconds);
        }

        private void AbortPending()
        {
            foreach (PendingTransaction pending in _pending.Values)
            {
                pending.Aborted = true;
                pending.Answered.Set();
            }
            _pending.Clear();
            _abortWait.Set();
        }

        private void Work()
        {
            while (true)
            {
                TransactionBlock block;
                lock (_sync)
                {
                    while (_queue.Count == 0 && !_released)
                    {
                        Monitor.Wait(_sync);
                    }
                    if (_released)
                    {
                        return;
                    }
                    block = _queue.First.Value;
                    _queue.RemoveFirst();
                    _runningBlock = block;
                    _abortWait.Reset();
                    block.State = TBLOCK_STATE.TBLOCK_RUNNING;
                }
                Notify(block, TBLOCK_STATE.TBLOCK_RUNNING);
                bool aborted = false;
                for (int i = 0; i < block.Transactions.Count; i++)
                {
                    BaseTransactionInfo info = block.Transactions[i];
                    if (block.State == TBLOCK_STATE.TBLOCK_ABORTED)
                    {
                        aborted = true;
                        info.CommError = COMM_ERROR.ABORTED;
                    }
                    else
                    {
                        Execute(info);
                        aborted = block.State == TBLOCK_STATE.TBLOCK_ABORTED;
                    }
                    if (info.CommError != COMM_ERROR.NO_COMM_ERROR)
                    {
                        block.BlockResult = BLOCK_RESULT.BLOCK_RESULT_ERROR;
                    }
                    Respond(block, info);
                    if (StopBlockOnError && block.BlockResult == BLOCK_RESULT.BLOCK_RESULT_ERROR && i + 1 < block.Transactions.Count)
                    {
                        for (int j = i + 1; j < block.Transactions.Count; j++)
                        {
                            block.Transactions[j].CommError = COMM_ERROR.ABORTED;
                            Respond(block, block.Transactions[j]);
                        }
                        break;
                    }
                }
                lock (_sync)
                {
                    _runningBlock = null;
                }
                Finish(block, aborted);
            }
        }

        /// <summary>Sends one transaction and waits for its answer (repeating it as EvaluateResponse says).</summary>
        private void Execute(BaseTransactionInfo info)
        {
            int attempt = 0;
            while (true)
            {
                IFdtCommunication communication = Communication;
                BaseCommXMLConverter converter = DTMModule.CommModule == null ? null : DTMModule.CommModule.XMLConverter;
                if (communication == null || converter == null || info.CommRef == null)
                {
                    info.CommError = COMM_ERROR.NO_CONNECTION;
                    return;
                }
                string request;
                try
                {
                    request = converter.ConvertTransactionRequest(info);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                    info.CommError = COMM_ERROR.PROTOCOL;
                    return;
                }
                PendingTransaction pending = new PendingTransaction();
                lock (_sync)
                {
                    if (_runningBlock != null && _runningBlock.State == TBLOCK_STATE.TBLOCK_ABORTED)
                    {
                        info.CommError = COMM_ERROR.ABORTED;
                        return;
                    }
                    _pending[info.InvokeID] = pending;
                }
                bool sent;
                try
                {
                    sent = communication.TransactionRequest(info.InvokeID, request);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                    sent = false;
                }
                if (!sent)
                {
                    lock (_sync)
                    {
                        _pending.Remove(info.InvokeID);
                    }
                    info.CommError = COMM_ERROR.NO_CONNECTION;
                    return;
                }
                bool answered = pending.Answered.WaitOne(ResponseTimeoutMs);
                lock (_sync)
                {
                    _pending.Remove(info.InvokeID);
                }
                if (pending.Aborted)
                {
                    info.CommError = COMM_ERROR.ABORTED;
                    return;
                }
                if (!answered)
                {
                    Tracer.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "No answer to transaction " + info.InvokeID + " within " + ResponseTimeoutMs + " ms");
                    info.CommError = COMM_ERROR.TIMEOUT;
                    return;
                }
                bool read;
                try
                {
                    read = converter.ConvertTransactionResponse(pending.Response, info);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                    read = false;
                }
                if (!read)
                {
                    info.CommError = COMM_ERROR.PROTOCOL;
                    return;
                }
                if (info.CommError != COMM_ERROR.NO_COMM_ERROR)
                {
                    return;
                }
                int delay = EvaluateResponse(info, ++attempt);
                if (delay < 0)
                {
                    return;
                }
                if (!WaitBeforeResend(delay))
                {
                    info.CommError = COMM_ERROR.ABORTED;
                    return;
                }
                PrepareResend(info);
            }
        }

        private void Respond(TransactionBlock block, BaseTransactionInfo info)
        {
            if (block.Callback == null)
            {
                return;
            }
            try
            {
                block.Callback.OnTransactionResponse(info);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
            }
        }

        private void Notify(TransactionBlock block, TBLOCK_STATE state)
        {
            if (block.Callback == null)
            {
                return;
            }
            try
            {
                block.Callback.OnTransactionBlockStateChange(block, state);
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
            }
        }

        /// <summary>Ends a block: a block aborted before it ran gets its transactions answered with ABORTED.</summary>
        private void Finish(TransactionBlock block, bool aborted)
        {
            if (aborted && block.State != TBLOCK_STATE.TBLOCK_RUNNING && block.State != TBLOCK_STATE.TBLOCK_ABORTED)
            {
                // Queued, never started.
                foreach (BaseTransactionInfo info in block.Transactions)
                {
                    info.CommError = COMM_ERROR.ABORTED;
                    Respond(block, info);
                }
            }
            if (aborted)
            {
                block.BlockResult = BLOCK_RESULT.BLOCK_RESULT_ERROR;
            }
            block.State = aborted ? TBLOCK_STATE.TBLOCK_ABORTED : TBLOCK_STATE.TBLOCK_FINISHED;
            Notify(block, block.State);
            Action<TransactionBlock> completed = block.Completed;
            if (completed != null)
            {
                try
                {
                    completed(block);
                }
                catch (Exception e)
                {
                    Tracer.Exception(TRACE_MODULE.TRC_MODULE_DEFAULT, e);
                }
            }
        }

        private class PendingTransaction
        {
            public readonly ManualResetEvent Answered = new ManualResetEvent(false);
            public string Response;
            public bool Aborted;
        }
    }
}
