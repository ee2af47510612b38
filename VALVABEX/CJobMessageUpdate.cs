#define LOG_SCANRESULT_NOT

using System.Windows.Forms;


namespace VALVABEX
{
    /// <summary>
    /// Event- Job, für das Aktualisieren einer Message.
    /// </summary>
    public class CJobMessageUpdate : ZenbeFen.JobManager.clsAsyncJob
    {
        private CCategoryData _cat;
        private CMessageData _msg;
        private bool _bActivated;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CJobMessageUpdate(ZenbeFen.JobManager.delAsyncJobExecute cb, CCategoryData cat, CMessageData msg, bool bActivated)
            : base(0, null, cb)
        {
            // Category, message and flag are kept exactly as passed and can no longer be changed
            // once the job is queued.
            _cat = cat;
            _msg = msg;
            _bActivated = bActivated;
        }


        /// <summary>
        /// Category the updated message belongs to.
        /// </summary>
        internal CCategoryData Category
        {
            get { return _cat; }
        }


        /// <summary>
        /// Nachricht, die aktualisiert werden soll.
        /// </summary>
        internal CMessageData Message
        {
            get { return _msg; }
        }


        /// <summary>
        ///  Aktiviert (true) bzw. deaktiviert (false)
        /// </summary>
        internal bool Activated
        {
            get { return _bActivated; }
        }
    }


}
