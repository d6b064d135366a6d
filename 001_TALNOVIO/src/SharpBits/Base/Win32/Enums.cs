namespace SharpBits.Base.Win32
{
    internal enum BG_JOB_TYPE
    {
        BG_JOB_TYPE_DOWNLOAD = 0
    }

    /// <summary>
    /// JobState casts from these values, so the order is the native one.
    /// </summary>
    internal enum BG_JOB_STATE
    {
        BG_JOB_STATE_QUEUED = 0,
        BG_JOB_STATE_CONNECTING = 1,
        BG_JOB_STATE_TRANSFERRING = 2,
        BG_JOB_STATE_SUSPENDED = 3,
        BG_JOB_STATE_ERROR = 4,
        BG_JOB_STATE_TRANSIENT_ERROR = 5,
        BG_JOB_STATE_TRANSFERRED = 6,
        BG_JOB_STATE_ACKNOWLEDGED = 7,
        BG_JOB_STATE_CANCELLED = 8
    }

    /// <summary>
    /// JobPriority casts to these values; the background ones follow foreground (High 1, Normal 2,
    /// Low 3).
    /// </summary>
    internal enum BG_JOB_PRIORITY
    {
        BG_JOB_PRIORITY_FOREGROUND = 0
    }

    internal enum BG_ERROR_CONTEXT
    {
        BG_ERROR_CONTEXT_UNKNOWN = 1
    }
}
