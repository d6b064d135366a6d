/*
 * Names the states a BITS job can be in, as BitsJob.State reports them to callers.
 */
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Each value is the native BG_JOB_STATE value, so a cast converts directly.
    /// </summary>
    public enum JobState
    {
        /// <summary>
        /// Queued is 0, so an unset JobState reads as Queued.
        /// </summary>
        Queued = (int)BG_JOB_STATE.BG_JOB_STATE_QUEUED,
        Connecting = (int)BG_JOB_STATE.BG_JOB_STATE_CONNECTING,
        Transferring = (int)BG_JOB_STATE.BG_JOB_STATE_TRANSFERRING,
        Suspended = (int)BG_JOB_STATE.BG_JOB_STATE_SUSPENDED,
        Error = (int)BG_JOB_STATE.BG_JOB_STATE_ERROR,
        TransientError = (int)BG_JOB_STATE.BG_JOB_STATE_TRANSIENT_ERROR,
        /// <summary>
        /// The files of a Transferred job appear under their local names only after
        /// BitsJob.Complete is called.
        /// </summary>
        Transferred = (int)BG_JOB_STATE.BG_JOB_STATE_TRANSFERRED,
        Acknowledged = (int)BG_JOB_STATE.BG_JOB_STATE_ACKNOWLEDGED,
        Cancelled = (int)BG_JOB_STATE.BG_JOB_STATE_CANCELLED
    }
}
