using System;
using TALNOVIO.Downloaders;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Used by the patch server to determine whether the Patcher can download something.
    /// </summary>
    internal class PatchServerDownloadController : DownloadController
    {       
        /// <summary>
        /// Number of seconds to wait before rechecking the patch server when Patcher.IsConnectionAvailable says that the 
        /// patch server is not accepting connections.
        /// </summary>
        public const int DefaultNoResponseRecheckTime = 1800; // Wait 30 minutes

        /// <summary>
        /// Stored but never read in this class.
        /// </summary>
        private PatchServerConnection m_patchServerConnection;
        private DateTime? m_lastPingedServer;
        private DateTime m_timeForNextBackgroundCheck;
        private DateTime m_timeForNextForegroundCheck;
        private object m_syncRoot;
       
        public PatchServerDownloadController(PatchServerConnection patchServerConnection)
        {
            m_patchServerConnection = patchServerConnection;
            m_lastPingedServer = null;
            m_timeForNextBackgroundCheck = DateTime.MinValue;
            m_timeForNextForegroundCheck = DateTime.MinValue;
            m_syncRoot = new Object();
        }

        public override bool CanBackgroundDownload
        {
            get
            {
                // The background deadline is passed by value; the method reads the field it is
                // given, not the other deadline.
                AskServerIfNecessary(m_timeForNextBackgroundCheck);
                return base.CanBackgroundDownload;
            }
        }

        public override bool CanForegroundDownload
        {
            get
            {
                AskServerIfNecessary(m_timeForNextForegroundCheck);
                return base.CanForegroundDownload;
            }
        }

        /// <summary>
        /// If it is time to ask the server again then will do so.
        /// </summary>
        protected void AskServerIfNecessary(DateTime minTimeBeforeAsking)
        {
            // The lock serialises checks and updates of the timestamps and flags across threads.
            lock (m_syncRoot)
            {
                // If it explicitly says that no background or foreground downloading is available then we will wait NoResponseRecheckTime here to see if it has changed
                if (DateTime.Now > minTimeBeforeAsking)
                {
                    try
                    {
                        // Both gates are enabled and both deadlines pushed 1800 seconds (30
                        // minutes) ahead, whichever property asked.
                        m_lastPingedServer = DateTime.Now;
                        CanBackgroundDownload = true;
                        CanForegroundDownload = true;

                        m_timeForNextBackgroundCheck = m_lastPingedServer.Value + TimeSpan.FromSeconds(DefaultNoResponseRecheckTime);
                        m_timeForNextForegroundCheck = m_lastPingedServer.Value + TimeSpan.FromSeconds(DefaultNoResponseRecheckTime);
                    }
                    catch (Exception ex)
                    {
                        // I don't think that this should ever actually happpen, but it is not very dire either way. Maybe they patch server shouldn't say it is false if the connection is not working.
                        CanBackgroundDownload = true;
                        CanForegroundDownload = true;

                        m_lastPingedServer = DateTime.Now;
                        m_timeForNextBackgroundCheck = m_lastPingedServer.Value + TimeSpan.FromSeconds(DefaultNoResponseRecheckTime);
                        m_timeForNextForegroundCheck = m_lastPingedServer.Value + TimeSpan.FromSeconds(DefaultNoResponseRecheckTime);

                        Logger.LogWarning("There was an error while getting the download gate.  Assuming that downloading is enabled.  Will check again for background and foreground downloading at " + m_timeForNextBackgroundCheck + " and " + m_timeForNextForegroundCheck + " respectively");
                    }
                }
            }
        }
    }   
}
