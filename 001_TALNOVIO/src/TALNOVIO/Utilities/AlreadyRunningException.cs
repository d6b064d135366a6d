/*
 * Exception with a fixed message saying an asynchronous operation is already running.
 */
namespace TALNOVIO.Utilities
{
    using System;

    public class AlreadyRunningException : ApplicationException
    {
        public AlreadyRunningException() : base("Asynchronous operation already running") {}
    }
}
