using System;

namespace SharpBits.Base
{
    /// <summary>
    /// The native BG_NOTIFY_* flags: which events BITS reports to the job's callback.
    /// </summary>
    [Flags]
    public enum NotificationFlags
    {
        JobTransferred = 1,
        JobErrorOccured = 2,
        JobModified = 8
    }
}
