using System;
using System.Collections.Generic;

namespace TALNOVIO.Downloaders
{
    public class DownloadManager : IDownloadManager, IDisposable
    {
        public event EventHandler Disposed;
        /// <summary>
        /// This dictionary is also the lock object for every access to it.
        /// </summary>
        private IDictionary<Guid, DownloadTask> m_tasks;
        private DownloadController m_controller;
        private bool m_isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadManager"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public DownloadManager(DownloadController controller)
        {
            m_tasks = new Dictionary<Guid, DownloadTask>();
            m_controller = controller;
        }

        /// <summary>
        /// Creates a download task.
        /// </summary>
        /// <param name="files">The files to be downloaded.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask CreateTask(IList<FileManifest> files)
        {
            return CreateTask(files, null);
        }

        /// <summary>
        /// Creates a download task.
        /// </summary>
        /// <param name="files">The files to be downloaded.</param>
        /// <param name="stateChain">The state chain.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask CreateTask(IList<FileManifest> files, TALNOVIO.Utilities.OperationStateChain stateChain)
        {
            // Jobs default to a transient lifetime.
            return CreateTask(files, stateChain, DownloadLifetime.Transient);
        }

        /// <summary>
        /// Creates a download task.
        /// </summary>
        /// <param name="files">The files to be downloaded.</param>
        /// <param name="stateChain">The state chain.</param>
        /// <param name="lifetime">The download job's lifetime.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask CreateTask(IList<FileManifest> files, TALNOVIO.Utilities.OperationStateChain stateChain, DownloadLifetime lifetime)
        {
            // The cast picks the credentials overload. The call chain then defaults useBITS to
            // true.
            return CreateTask(files, stateChain, lifetime, (DownloadCredentials)null);
        }

        /// <summary>
        /// Creates a download task with the specified credentials.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask CreateTask(IList<FileManifest> files, TALNOVIO.Utilities.OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials)
        {
            return CreateTask(files, stateChain, lifetime, credentials, true);
        }

        /// <summary>
        /// Creates a download task with the specified credentials.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask CreateTask(IList<FileManifest> files, TALNOVIO.Utilities.OperationStateChain stateChain, DownloadLifetime lifetime, DownloadCredentials credentials, bool useBITS)
        {
            lock (m_tasks)
            {
                DownloadTask task = new DownloadTask(files, stateChain, lifetime, credentials, useBITS, m_controller);
                // The indexer replaces an entry with the same ID instead of throwing as Add would.
                m_tasks[task.ID] = task;
                return task;
            }
        }

        /// <summary>
        /// Gets the task with the specified Job ID.
        /// </summary>
        /// <param name="jobID">The job ID.</param>
        /// <returns>DownloadTask instance.</returns>
        public DownloadTask GetTask(Guid jobID)
        {
            lock (m_tasks)
            {
                DownloadTask task;
                // For an unknown ID, TryGetValue leaves task null, so callers get null rather than
                // an exception.
                m_tasks.TryGetValue(jobID, out task);
                return task;
            }
        }

        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <value>The tasks.</value>
        public DownloadTask[] Tasks
        {
            get
            {
                lock (m_tasks)
                {
                    // Returns a copy so callers can enumerate it outside the lock while tasks are
                    // added concurrently.
                    DownloadTask[] tasks = new DownloadTask[m_tasks.Values.Count];
                    m_tasks.Values.CopyTo(tasks, 0);
                    return tasks;
                }
            }
        }

        /// <summary>
        /// Cancels all tasks.
        /// </summary>
        /// <param name="timeToWaitForGuaranteedCancellation">The time to wait for guaranteed cancellation.</param>
        public void CancelAllTasks(TimeSpan timeToWaitForGuaranteedCancellation)
        {
            // The lock is held for the whole wait, so CreateTask, GetTask and Tasks on other
            // threads block until this method returns.
            lock (m_tasks)
            {
                List<DownloadTask> notCanceled = new List<DownloadTask>();
                // Tasks takes the same lock again, which Monitor allows on one thread. The loop
                // walks that copy, so cancelling tasks cannot disturb the enumeration.
                foreach (DownloadTask task in this.Tasks)
                {
                    task.Cancel();
                    if (task.IsBusy)
                        notCanceled.Add(task);
                }

                DateTime starting = DateTime.Now;
                // Polls continuously without sleeping. It stops once every task is idle or the
                // timeout has passed, and returns even if some are still busy. A zero or negative
                // timeout means no waiting after Cancel.
                while (notCanceled.Count > 0 && DateTime.Now - starting < timeToWaitForGuaranteedCancellation)
                {
                    List<DownloadTask> notCanceledInternal = new List<DownloadTask>();
                    foreach (DownloadTask task in notCanceled)
                        if (task.IsBusy)
                            notCanceledInternal.Add(task);

                    notCanceled = notCanceledInternal;
                }
            }
        }

        /// <summary>
        /// Determines whether all tasks have been canceled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if all tasks have been canceled; otherwise, <c>false</c>.
        /// </returns>
        public bool AreAllCanceled()
        {
            lock (m_tasks)
                foreach (DownloadTask task in m_tasks.Values)
                    if (task.IsBusy)
                        return false;

            return true;
        }

        #region IDisposable Members

        /// <summary>
        /// Finalizes an instance of the <see cref="DownloadManager"/> class.
        /// </summary>
        ~DownloadManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes resources held by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool disposing)
        {
            // Later calls do nothing, so Disposed fires at most once.
            if (!m_isDisposed)
            {
                // The event is raised only from an explicit Dispose, never from the finalizer,
                // where subscribers may already have been finalized.
                if (disposing)
                {
                    // Copying to a local keeps a handler removed on another thread from leaving
                    // null between the check and the call.
                    EventHandler handler = Disposed;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }

                // Indicate that the instance has been disposed.
                m_isDisposed = true;
            }
        }

        #endregion
    }
}
