#define LOG_SCANRESULT_NOT

using System.Windows.Forms;


namespace VALVABEX
{
    /// <summary>
    /// Event- Job, für das ein- bzw. ausblenden von Message-Details
    /// </summary>
    public class CJobMessageExpand : ZenbeFen.JobManager.clsAsyncJob
    {
        /// <summary>
        /// Category and message are kept as passed, so the handler works on the same objects the
        /// caller holds; null is not checked here.
        /// </summary>
        private CCategoryData _cat;
        private CMessageData _msg;
        private bool _bExpand;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CJobMessageExpand(ZenbeFen.JobManager.delAsyncJobExecute cb, CCategoryData cat, CMessageData msg, bool bExpand)
            : base(0, null, cb)
        {
            // Both jobs pass 0 and null to the base and leave the work to the callback cb.
            _cat = cat;
            _msg = msg;
            // The flag is fixed at construction, so one job always asks for exactly one direction;
            // opposite requests need separate jobs.
            _bExpand = bExpand;
        }

        /// <summary>
        /// Zugehörige Category
        /// </summary>
        internal CCategoryData Category
        {
            get { return _cat; }
        }


        /// <summary>
        /// Zugehörige Nachricht
        /// </summary>
        internal CMessageData Message
        {
            get { return _msg; }
        }


        /// <summary>
        ///  Aufklappen (true) bzw. zuklappen (false)
        /// </summary>
        internal bool Expand
        {
            get { return _bExpand; }
        }

    }
}
