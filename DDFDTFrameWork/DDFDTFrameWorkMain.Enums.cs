namespace DDFDTFrameWork
{
    /// <summary>
    /// Interface for the error feedback function.
    /// </summary>
    public enum enumDRUserSelection
    {
        /// <summary>
        /// Default when the user has not yet chosen in the error feedback.
        /// </summary>
        NoSelection = 0,
        Wait = 1,
        Retry = 2,
        Abort = 3,
        /// <summary>
        /// Set when no choice was made in time, distinct from an explicit Abort.
        /// </summary>
        TimeOut = 4,
        Inactive = 5
    }

    /// <summary>
    /// The frmRetry can be managed through an access thread.
    /// </summary>
    public enum enumFrmRetryCommand
    {
        /// <summary>
        /// This will show the window non modal. It does not block any other device communication.
        /// </summary>
        Show = 0,
        /// <summary>
        /// This will close the window. It is not finally killed.
        /// </summary>
        Close = 1,
        /// <summary>
        /// The frmRetry will be closed and disposed.
        /// </summary>
        Dispose = 2,
        /// <summary>
        /// The frmRetry will be closed, disposed and the thread that handles the frmRetry shut down.
        /// </summary>
        Shutdown = 3
    }

    /// <summary>
    /// Used only inside this assembly.
    /// </summary>
    internal enum enumConnectionState
    {
        WaitList,
        Connected
    }
}
