using System;
using System.Runtime.InteropServices;
using System.Threading;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Wraps one BITS job. Reads that fail publish the COMException through the manager's
    /// InterfaceError event and return a fallback value; Suspend and Cancel let it through to the
    /// caller. BITS reports transfer, error and modification through the job's callback, which this
    /// class implements, once NotificationFlags is set.
    /// </summary>
    public class BitsJob : IBackgroundCopyCallback
    {
        private BitsManager manager;
        private IBackgroundCopyJob job;
        private BitsFiles files;

        public event EventHandler<JobNotificationEventArgs> OnJobTransferred;
        public event EventHandler<JobErrorNotificationEventArgs> OnJobError;
        public event EventHandler<JobNotificationEventArgs> OnJobModified;

        internal BitsJob(BitsManager manager, IBackgroundCopyJob job)
        {
            this.manager = manager;
            this.job = job;
        }

        #region Properties

        public string DisplayName
        {
            get
            {
                string displayName = string.Empty;
                try
                {
                    job.GetDisplayName(out displayName);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return displayName;
            }
        }

        public string Description
        {
            get
            {
                string description = string.Empty;
                try
                {
                    job.GetDescription(out description);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return description;
            }
            set
            {
                try
                {
                    job.SetDescription(value);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
            }
        }

        /// <summary>
        /// A state that cannot be read is reported as Error, so polling loops stop on it.
        /// </summary>
        public JobState State
        {
            get
            {
                try
                {
                    BG_JOB_STATE state;
                    job.GetState(out state);
                    return (JobState)state;
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return JobState.Error;
            }
        }

        /// <summary>
        /// Read afresh on every access; zero counts when the read fails.
        /// </summary>
        public JobProgress Progress
        {
            get
            {
                BG_JOB_PROGRESS progress = new BG_JOB_PROGRESS();
                try
                {
                    job.GetProgress(out progress);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return new JobProgress(progress);
            }
        }

        /// <summary>
        /// Null when the job holds no error.
        /// </summary>
        public BitsError Error
        {
            get
            {
                try
                {
                    IBackgroundCopyError error;
                    job.GetError(out error);
                    return new BitsError(this, error);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// The files found by the last EnumFiles call; null before the first one.
        /// </summary>
        public BitsFiles Files
        {
            get { return files; }
        }

        public bool IsBackground
        {
            get
            {
                BG_JOB_PRIORITY priority = BG_JOB_PRIORITY.BG_JOB_PRIORITY_FOREGROUND;
                try
                {
                    job.GetPriority(out priority);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
                return priority != BG_JOB_PRIORITY.BG_JOB_PRIORITY_FOREGROUND;
            }
        }

        /// <summary>
        /// Seconds BITS waits before retrying after a transient error (write only: callers only set it).
        /// </summary>
        public uint MinimumRetryDelay
        {
            set
            {
                try
                {
                    job.SetMinimumRetryDelay(value);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
            }
        }

        /// <summary>
        /// Seconds without progress after which BITS turns a transient error into an error (write
        /// only).
        /// </summary>
        public uint NoProgressTimeout
        {
            set
            {
                try
                {
                    job.SetNoProgressTimeout(value);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
            }
        }

        /// <summary>
        /// Chooses the events BITS reports and makes this job their receiver (write only).
        /// </summary>
        public NotificationFlags NotificationFlags
        {
            set
            {
                try
                {
                    job.SetNotifyFlags((uint)value);
                    job.SetNotifyInterface(this);
                }
                catch (COMException ex)
                {
                    PublishException(ex);
                }
            }
        }

        #endregion

        #region Methods

        public void EnumFiles()
        {
            try
            {
                IEnumBackgroundCopyFiles fileList;
                job.EnumFiles(out fileList);
                files = new BitsFiles(this, fileList);
            }
            catch (COMException ex)
            {
                PublishException(ex);
            }
        }

        public void SetPriority(JobPriority priority)
        {
            try
            {
                job.SetPriority((BG_JOB_PRIORITY)priority);
            }
            catch (COMException ex)
            {
                PublishException(ex);
            }
        }

        /// <summary>
        /// Sets the priority from a pool thread, so a caller holding locks does not wait on BITS.
        /// </summary>
        public void SetPriorityAsync(JobPriority priority)
        {
            ThreadPool.QueueUserWorkItem(delegate { SetPriority(priority); });
        }

        /// <summary>
        /// Returns the COMException when BITS refuses the file, else null.
        /// </summary>
        public COMException AddFile(string remoteUrl, string localName)
        {
            try
            {
                job.AddFile(remoteUrl, localName);
                return null;
            }
            catch (COMException ex)
            {
                PublishException(ex);
                return ex;
            }
        }

        /// <summary>
        /// Null on success, else the failure code.
        /// </summary>
        public HRESULT Resume()
        {
            try
            {
                job.Resume();
                return null;
            }
            catch (COMException ex)
            {
                PublishException(ex);
                return new HRESULT(ex.ErrorCode);
            }
        }

        /// <summary>
        /// Makes the transferred files appear under their local names. Null on success, else the
        /// failure code; a file BITS already lost surfaces as FileNotFoundException.
        /// </summary>
        public HRESULT Complete()
        {
            try
            {
                job.Complete();
                return null;
            }
            catch (COMException ex)
            {
                PublishException(ex);
                return new HRESULT(ex.ErrorCode);
            }
        }

        /// <summary>
        /// Throws when the job can no longer be suspended (for example once cancelled).
        /// </summary>
        public void Suspend()
        {
            job.Suspend();
        }

        /// <summary>
        /// Throws when the job is already cancelled or acknowledged.
        /// </summary>
        public void Cancel()
        {
            job.Cancel();
        }

        internal void PublishException(COMException exception)
        {
            manager.PublishException(this, exception);
        }

        #endregion

        #region IBackgroundCopyCallback Members

        void IBackgroundCopyCallback.JobTransferred(IBackgroundCopyJob pJob)
        {
            EventHandler<JobNotificationEventArgs> handler = OnJobTransferred;
            if (handler != null)
                handler(this, new JobNotificationEventArgs());
        }

        void IBackgroundCopyCallback.JobError(IBackgroundCopyJob pJob, IBackgroundCopyError pError)
        {
            EventHandler<JobErrorNotificationEventArgs> handler = OnJobError;
            if (handler != null)
                handler(this, new JobErrorNotificationEventArgs());
        }

        void IBackgroundCopyCallback.JobModification(IBackgroundCopyJob pJob, uint dwReserved)
        {
            EventHandler<JobNotificationEventArgs> handler = OnJobModified;
            if (handler != null)
                handler(this, new JobNotificationEventArgs());
        }

        #endregion
    }
}
