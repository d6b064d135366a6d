/*
 * Keeps a registry of every DownloadManager created through it. Each manager is added under a lock
 * and removed again when it raises Disposed. CancelAllTasks asks every registered manager to
 * cancel, then polls the ones still running until all finish or a deadline passes. A shared
 * instance is exposed through Instance, but the public constructor also allows separate
 * registries.
 */
using System;
using System.Collections.Generic;
using TALNOVIO.Utilities;
using TALNOVIO.Logging;
using System.Threading;

namespace TALNOVIO.Downloaders
{
    public class DownloadManagerManager : IDownloadManagerManager
    {
        public DownloadManagerManager()
            : base()
        {
            m_managers = new Dictionary<DownloadManager, object>();
        }

        private static DownloadManagerManager s_instance = new DownloadManagerManager();
        public static DownloadManagerManager Instance
        {
            get
            {
                return s_instance;
            }
        }


        /// <summary>
        /// Used as a set: only the keys matter, and the values are always null. The dictionary is
        /// also the lock object for every access to it.
        /// </summary>
        private IDictionary<DownloadManager, object> m_managers;
        public IDownloadManager[] Managers
        {
            get
            {
                lock (m_managers)
                {
                    // Returns a snapshot copy, so callers can iterate it without holding the lock.
                    // Managers created or disposed later do not appear in it.
                    DownloadManager[] result = new DownloadManager[m_managers.Keys.Count];
                    m_managers.Keys.CopyTo(result, 0);
                    return result;
                }
            }
        }

        #region IDownloadManagerManager Members

        public IDownloadManager CreateDownloadManager()
        {
            return CreateDownloadManager(null);
        }

        public IDownloadManager CreateDownloadManager(DownloadController controller)
        {
            DownloadManager manager = new DownloadManager(controller);
            // Subscribed before the manager is registered, so a disposed manager removes itself
            // from the registry instead of staying listed.
            manager.Disposed += manager_Disposed;
        
            lock (m_managers)
            {
                m_managers.Add(manager, null);
            }

            return manager;
        }

        void manager_Disposed(object sender, EventArgs e)
        {
            lock (m_managers)
            {
                DownloadManager manager = (DownloadManager)sender;
                m_managers.Remove(manager);
            }
        }

        /// <summary>
        /// Cancels each manager without waiting, then checks the unfinished ones every 250 ms until
        /// all are canceled or the timeout elapses. For example, a 1 second timeout allows about
        /// four checks. It returns silently even if some managers never finish.
        /// </summary>
        public void CancelAllTasks(TimeSpan timeToWaitForGuaranteedCancellation)
        {
            List<DownloadManager> unfinishedManagers = new List<DownloadManager>();

            DateTime start;
            lock (m_managers)
            {
                start = DateTime.Now;
                foreach (DownloadManager manager in m_managers.Keys)
                {
                    manager.CancelAllTasks(TimeSpan.Zero);

                    if (!manager.AreAllCanceled())
                    {
                        unfinishedManagers.Add(manager);
                    }
                }
            }

            // Polling runs outside the lock so other threads can keep creating and disposing
            // managers. A zero timeout skips the loop entirely, and the elapsed time also counts
            // the first cancellation pass.
            while (unfinishedManagers.Count > 0 && DateTime.Now - start < timeToWaitForGuaranteedCancellation)
            {
                Thread.Sleep(250);
                List<DownloadManager> newUnfinished = new List<DownloadManager>();

                foreach (DownloadManager manager in unfinishedManagers)
                {
                    if (!manager.AreAllCanceled())
                        newUnfinished.Add(manager);
                }

                unfinishedManagers = newUnfinished;
            }
        }

        #endregion
    }
}
