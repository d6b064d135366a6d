namespace SharpBits.Base
{
    /// <summary>
    /// Raised by a BitsJob when BITS reports an error on it; the job is the sender and its Error
    /// property holds the error.
    /// </summary>
    public class JobErrorNotificationEventArgs : JobNotificationEventArgs
    {
    }
}
