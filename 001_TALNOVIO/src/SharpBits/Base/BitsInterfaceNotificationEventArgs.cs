using System;

namespace SharpBits.Base
{
    /// <summary>
    /// Raised by BitsManager.InterfaceError when a COM call on one of its jobs fails; the job is
    /// the sender.
    /// </summary>
    public class BitsInterfaceNotificationEventArgs : EventArgs
    {
    }
}
