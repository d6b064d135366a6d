using System;
using System.Runtime.InteropServices;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Entry to the BITS service: creates and lists download jobs. It is built on the newest
    /// manager coclass Factory can create; where none can be (no BITS, no COM) the manager is null
    /// and the first call on it throws NullReferenceException.
    /// </summary>
    public class BitsManager : IDisposable
    {
        private IBackgroundCopyManager manager;
        private BitsJobs jobs;

        /// <summary>
        /// Raised when a COM call on one of this manager's jobs fails; the job is the sender.
        /// </summary>
        public event EventHandler<BitsInterfaceNotificationEventArgs> InterfaceError;

        public BitsManager()
        {
            manager = (IBackgroundCopyManager)Factory.CreateBackgroundCopyManager();
        }

        /// <summary>
        /// The jobs found by the last EnumJobs call; null before the first one.
        /// </summary>
        public BitsJobs Jobs
        {
            get { return jobs; }
        }

        /// <summary>
        /// Lists the current user's jobs afresh and keeps the list in Jobs.
        /// </summary>
        public BitsJobs EnumJobs()
        {
            IEnumBackgroundCopyJobs jobList;
            manager.EnumJobs(0, out jobList);
            jobs = new BitsJobs(this, jobList);
            return jobs;
        }

        /// <summary>
        /// A new job starts suspended: it transfers once files are added and Resume is called.
        /// </summary>
        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            Guid jobId;
            IBackgroundCopyJob job;
            manager.CreateJob(displayName, (BG_JOB_TYPE)jobType, out jobId, out job);
            return new BitsJob(this, job);
        }

        internal void PublishException(BitsJob job, COMException exception)
        {
            EventHandler<BitsInterfaceNotificationEventArgs> handler = InterfaceError;
            if (handler != null)
                handler(job, new BitsInterfaceNotificationEventArgs());
        }

        #region IDisposable Members

        /// <summary>
        /// Drops the COM manager and the job list; the jobs themselves stay with the service.
        /// </summary>
        public void Dispose()
        {
            manager = null;
            jobs = null;
        }

        #endregion
    }
}
