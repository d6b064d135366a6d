using System.Collections.Generic;
using TALNOVIO.Utilities;

namespace TALNOVIO.Downloaders
{
    /// <summary>
    /// List of download tasks (either active or pending).  Like all lists, it must be locked before access and/or iteration.
    /// </summary>
    public class DownloadTaskList : List<DownloadTask>
    {
        /// <summary>
        /// Callers must lock SyncRoot themselves. The List members do no locking of their own.
        /// </summary>
        public object SyncRoot = new object();
    }
}
