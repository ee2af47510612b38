// Stand-in for the job manager library ZenbeFen.JobManager (outside code, no package is served).
// Only what the callers use: the asynchronous job clsAsyncJob with its step callback
// delAsyncJobExecute, and the job manager that runs a job on its worker thread (RunJob with the
// wait method of clsInvokeManager). A job runs in steps: the worker calls the job's callback with
// the job; a step that returns false fails the job; a step that puts the job into waiting parks it
// until Awake queues it again; any other successful step ends the job with success.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ZenbeFen.JobManager
{
    /// <summary>
    /// Executes one step of a job; returns false if the step failed.
    /// </summary>
    /// <param name="uAsyncJob">The job whose step is executed.</param>
    /// <param name="bSynchronous">True if the caller waits for the job to end.</param>
    public delegate bool delAsyncJobExecute(clsAsyncJob uAsyncJob, bool bSynchronous);

    /// <summary>
    /// How a caller waits for a job it has started.
    /// </summary>
    public class clsInvokeManager
    {
        public enum enumSyncWaitMethod
        {
            /// <summary>
            /// Wait until the job has ended; a caller running a message loop keeps handling its
            /// messages meanwhile.
            /// </summary>
            WaitWithOpMessage
        }
    }

    /// <summary>
    /// A job run by the job manager in steps through its callback.
    /// </summary>
    public class clsAsyncJob
    {
        public enum enumPriority
        {
            prioNormal = 0,
            prioHigh = 1
        }

        public enum enumStatus
        {
            created,
            queued,
            running,
            waiting,
            finished
        }

        public enum enumStepResult
        {
            None,
            Success,
            Failure
        }

        private readonly object _sync = new object();
        private readonly ManualResetEvent _evFinished = new ManualResetEvent(false);
        private readonly enumPriority _ePriority;
        private readonly int _iTimeoutSec;
        private readonly string _strName;
        private readonly delAsyncJobExecute _delExecute;
        private enumStatus _eStatus = enumStatus.created;
        private enumStepResult _eResult = enumStepResult.None;
        private bool _bError;
        private int _iErrorCode;
        private string _strErrorText;
        private clsJobManager _manager;

        /// <summary>
        /// A job of normal priority.
        /// </summary>
        /// <param name="iTimeoutSec">How long a caller waits for the job to end, in seconds; 0 waits without limit.</param>
        /// <param name="strName">Name of the job (for the trace).</param>
        /// <param name="delExecute">Callback that executes the job's steps.</param>
        public clsAsyncJob(int iTimeoutSec, string strName, delAsyncJobExecute delExecute)
            : this(enumPriority.prioNormal, iTimeoutSec, strName, delExecute)
        {
        }

        /// <summary>
        /// A job of the given priority; queued jobs of higher priority run first.
        /// </summary>
        public clsAsyncJob(enumPriority ePriority, int iTimeoutSec, string strName, delAsyncJobExecute delExecute)
        {
            _ePriority = ePriority;
            _iTimeoutSec = iTimeoutSec;
            _strName = strName ?? GetType().Name;
            _delExecute = delExecute;
        }

        /// <summary>
        /// Outcome of the job: None while it has not ended, then Success or Failure.
        /// </summary>
        public enumStepResult Status
        {
            get { lock (_sync) { return _eResult; } }
        }

        /// <summary>
        /// Changes the job's status from within a running step; only waiting is accepted
        /// (the job then stays parked after the step until Awake).
        /// </summary>
        /// <returns>True if the status was changed.</returns>
        public bool ChangeStatus(enumStatus eStatus)
        {
            lock (_sync)
            {
                if (eStatus != enumStatus.waiting || _eStatus != enumStatus.running)
                {
                    return false;
                }
                _eStatus = enumStatus.waiting;
                return true;
            }
        }

        /// <summary>
        /// Queues a waiting job again, so its next step runs.
        /// </summary>
        public void Awake()
        {
            clsJobManager manager;
            lock (_sync)
            {
                if (_eStatus != enumStatus.waiting)
                {
                    return;
                }
                _eStatus = enumStatus.queued;
                manager = _manager;
            }
            manager.Enqueue(this);
        }

        /// <summary>
        /// Records an error; the job then ends with Failure.
        /// </summary>
        public void SetError(int iErrorCode, string strErrorText)
        {
            lock (_sync)
            {
                _bError = true;
                _iErrorCode = iErrorCode;
                _strErrorText = strErrorText;
            }
        }

        internal enumPriority Priority
        {
            get { return _ePriority; }
        }

        internal int TimeoutSec
        {
            get { return _iTimeoutSec; }
        }

        /// <summary>
        /// Hands a new job to a manager; false if the job was already started.
        /// </summary>
        internal bool Start(clsJobManager manager)
        {
            lock (_sync)
            {
                if (_eStatus != enumStatus.created)
                {
                    return false;
                }
                _manager = manager;
                _eStatus = enumStatus.queued;
                return true;
            }
        }

        /// <summary>
        /// Runs one step on the manager's worker thread.
        /// </summary>
        internal void RunStep(bool bSynchronous)
        {
            lock (_sync)
            {
                if (_eStatus != enumStatus.queued)
                {
                    return;
                }
                _eStatus = enumStatus.running;
            }

            bool bStep;
            try
            {
                bStep = _delExecute != null && _delExecute(this, bSynchronous);
            }
            catch (Exception ex)
            {
                SetError(-1, ex.Message);
                bStep = false;
            }

            lock (_sync)
            {
                if (!bStep || _bError)
                {
                    Finish(enumStepResult.Failure);
                }
                else if (_eStatus == enumStatus.running)
                {
                    Finish(enumStepResult.Success);
                }
                // waiting: parked until Awake; queued: Awake came already, the next step follows.
            }
        }

        internal bool WaitFinished(int iMilliseconds)
        {
            return _evFinished.WaitOne(iMilliseconds);
        }

        /// <summary>
        /// Ends a job that the caller stopped waiting for.
        /// </summary>
        internal void Abort(string strReason)
        {
            lock (_sync)
            {
                if (_eStatus == enumStatus.finished)
                {
                    return;
                }
                _bError = true;
                _iErrorCode = -1;
                _strErrorText = strReason;
                Finish(enumStepResult.Failure);
            }
        }

        // Called under _sync.
        private void Finish(enumStepResult eResult)
        {
            _eResult = eResult;
            _eStatus = enumStatus.finished;
            if (eResult == enumStepResult.Failure && _bError)
            {
                Trace.WriteLine("Job " + _strName + " failed: " + _iErrorCode + " " + _strErrorText);
            }
            _evFinished.Set();
        }
    }

    /// <summary>
    /// Runs jobs on one worker thread, queued jobs of higher priority first.
    /// </summary>
    public class clsJobManager
    {
        private readonly object _sync = new object();
        private readonly List<clsAsyncJob> _queue = new List<clsAsyncJob>();
        private Thread _worker;

        /// <summary>
        /// Runs the job and waits until it has ended.
        /// </summary>
        /// <returns>True if the job ended (its Status says Success or Failure); false if it could
        /// not be started or did not end within its timeout.</returns>
        public bool RunJob(clsAsyncJob job, clsInvokeManager.enumSyncWaitMethod eWaitMethod)
        {
            if (job == null || !job.Start(this))
            {
                return false;
            }
            Enqueue(job);

            DateTime deadline = job.TimeoutSec > 0 ? DateTime.UtcNow.AddSeconds(job.TimeoutSec) : DateTime.MaxValue;
            while (!job.WaitFinished(50))
            {
                if (eWaitMethod == clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage && Application.MessageLoop)
                {
                    Application.DoEvents();
                }
                if (DateTime.UtcNow >= deadline)
                {
                    job.Abort("Job did not end within " + job.TimeoutSec + " s.");
                    return false;
                }
            }
            return true;
        }

        internal void Enqueue(clsAsyncJob job)
        {
            lock (_sync)
            {
                int i = 0;
                while (i < _queue.Count && _queue[i].Priority >= job.Priority)
                {
                    i++;
                }
                _queue.Insert(i, job);
                if (_worker == null)
                {
                    _worker = new Thread(Work);
                    _worker.IsBackground = true;
                    _worker.Name = "ZenbeFen.JobManager";
                    _worker.Start();
                }
                Monitor.Pulse(_sync);
            }
        }

        private void Work()
        {
            while (true)
            {
                clsAsyncJob job;
                lock (_sync)
                {
                    while (_queue.Count == 0)
                    {
                        Monitor.Wait(_sync);
                    }
                    job = _queue[0];
                    _queue.RemoveAt(0);
                }
                // RunJob is the only way to start a job, and its caller waits.
                job.RunStep(true);
            }
        }
    }
}
