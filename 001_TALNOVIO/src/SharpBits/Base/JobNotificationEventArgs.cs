using System;

namespace SharpBits.Base
{
    /// <summary>
    /// Raised by a BitsJob when BITS reports it transferred or modified; the job is the sender.
    /// </summary>
    public class JobNotificationEventArgs : EventArgs
    {
    }
}
