using System;

namespace TALNOVIO.Launcher {
    /// <summary>
    /// Occurs when an application has already been opened in a different versiom
    /// </summary>
    public class DifferentVersionAlreadyRunningException : Exception {
        /// <summary>
        /// Creates a new DifferentVersionAlreadyRunningException
        /// </summary>
        public DifferentVersionAlreadyRunningException(string message, Exception innerException) : base(message, innerException) { }
    }
}
