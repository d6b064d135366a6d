/*
 * Checks in the background for launcher and extension updates, and raises the globally published
 * LauncherUpdatesAvailable event when it finds any. The constructor starts two BackgroundWorker
 * loops that never exit. One loop sleeps on m_backgroundThreadSignaler until FlagCheckForUpdates
 * wakes it, then runs the patcher check and the extension repair. The other loop wakes whenever
 * Updated.xml in the app directory is created, changed or renamed. Idle-timer events and
 * CheckForUpdates set the flag. m_needToCheckForUpdates and m_timeLastCheckedForUpdates are shared
 * between the event-broker threads and the checker thread, and most accesses go through
 * lock(this).
 */
using System;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.CABUtilities.UIServices;
using System.Threading;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;

using System.IO;

using TALNOVIO.Launcher.Settings;
using TALNOVIO.Patcher;

namespace TALNOVIO.Launcher.Services
{
    public class LauncherUpdatesChecker
    {
        public LauncherUpdatesChecker(IdleTimer idleTimer)
        {
            m_idleTimer = idleTimer;
            // Starting the clock at construction means idle ticks cannot trigger a check until one
            // full interval has passed since the service was created.
            m_timeLastCheckedForUpdates = DateTime.Now;

            m_patcher = Patcher.Patcher.CreateFromProductID(Program.LauncherProductID);

            m_backgroundThreadSignaler = new AutoResetEvent( false );
            AutoUpdateSection autoUpdateSection =
                (AutoUpdateSection) LauncherConfigurationManager.GetSection("settings/AutoUpdate");
            // The polling interval comes from configuration in minutes; for example, a setting of
            // 30 becomes a 30-minute TimeSpan used by UserIdleAndTimeElapsed.
            m_timeBetweenUpdateChecks = TimeSpan.FromMinutes(autoUpdateSection.MinutesBetweenLauncherUpdatePolls);
            m_backgroundUpdateChecker = new BackgroundWorker();
            m_backgroundUpdateChecker.DoWork += new DoWorkEventHandler(this.backgroundUpdateChecker_DoWork);
            // Both workers are started last, once every field they read has been assigned.
            m_backgroundUpdateChecker.RunWorkerAsync();

            m_backgroundFileSystemWatcher = new BackgroundWorker();
            m_backgroundFileSystemWatcher.DoWork += new DoWorkEventHandler(this.m_backgroundFileSystemWatcher_DoWork);
            m_backgroundFileSystemWatcher.RunWorkerAsync();
        }

        [EventPublication( "LauncherUpdatesAvailable", PublicationScope.Global )]
        public event EventHandler LauncherUpdatesAvailable;

        void m_backgroundFileSystemWatcher_DoWork(object sender, DoWorkEventArgs e)
        {
            String appDirectory = SystemUtilities.GetOriginalAppDirectory();
            string appUpdateFilename = Path.Combine(appDirectory, "Updated.xml");
            // A leftover Updated.xml is removed first because the watcher reports only creations,
            // changes and renames. An existing file would otherwise never wake the loop. A failed
            // delete is logged, and the watcher is still set up.
            if( File.Exists(appUpdateFilename) )
            {
                try
                {
                    File.Delete(appUpdateFilename);
                }
                catch(Exception exc)
                {
                    Logger.LogAndSwallowException("Could not delete the updated.xml file.  Hopefully an installer won't have this problem too.", exc);
                }
            }


            FileSystemWatcher fsw = new FileSystemWatcher( appDirectory, "Updated.xml" );
            // The watcher's events wake this thread (Mono's WaitForChanged never returns).
            AutoResetEvent updated = new AutoResetEvent( false );
            fsw.Created += delegate { updated.Set(); };
            fsw.Changed += delegate { updated.Set(); };
            fsw.Renamed += delegate { updated.Set(); };
            fsw.EnableRaisingEvents = true;

            // wait for an update
            while (true)
            {
                // The wait has no timeout, and a write can raise several changes, so one update
                // may raise the event more than once.
                updated.WaitOne();
                // Raised on this worker thread, not on a UI thread.
                OnLauncherUpdatesAvailable();
            }
        }

        private void backgroundUpdateChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            while( true )
            {
                // The AutoResetEvent releases this thread once per Set, so several flags raised
                // before it wakes collapse into a single check.
                m_backgroundThreadSignaler.WaitOne();

                try
                {
                    try
                    {
                        if (m_needToCheckForUpdates)
                        {
                            lock (this)
                            {
                                // The timestamp is refreshed before the slow patcher call, so idle
                                // ticks during the check do not find the interval elapsed.
                                m_timeLastCheckedForUpdates = DateTime.Now;
                            }

                            Logger.LogInformation("LauncherUpdatesChecker service is checking for updates...");
                            try
                            {
                                CheckForPatchesResult result = m_patcher.CheckForPatches();

                                // Either unapplied or interrupted patches count as an available
                                // update.
                                if (!ArrayUtilities.IsNullOrEmpty(result.UnappliedPatches) || !ArrayUtilities.IsNullOrEmpty(result.InterruptedPatches))
                                {
                                    Logger.LogInformation("Launcher updates were found. (This will prompt a restart.)");
                                    OnLauncherUpdatesAvailable();
                                }
                            }
                            catch (Exception exc1)
                            {
                                Logger.LogAndSwallowException("Error while checking for launcher updates", exc1);
                            }

                            // This has its own try block, so a failed patch check still lets the
                            // extension check run.
                            try
                            {
                                // Because of the short-circuit, repair runs only when some
                                // extension needs an update, and the event is raised only when the
                                // repair reports success.
                                if (LauncherConfigurationManager.LoadedConfigurationGroup.ExtensionsManager.AnyExtensionsRequireUpdate() &&
                                    LauncherConfigurationManager.LoadedConfigurationGroup.ExtensionsManager.RepairExtensions())
                                {
                                    Logger.LogInformation("Extension updates were applied. (This will prompt a restart.)");
                                    OnLauncherUpdatesAvailable();
                                }
                            }
                            catch (Exception exc2)
                            {
                                Logger.LogAndSwallowException("Error while checking for extension updates", exc2);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.LogAndSwallowException("Error while checking for launcher updates", exc);
                    }
                }
                finally
                {
                    // Runs after every wake, including after exceptions, so the interval restarts
                    // from when the check ended.
                    lock (this)
                    {
                        m_timeLastCheckedForUpdates = DateTime.Now;
                    }

                    m_needToCheckForUpdates = false;
                }
                
            }
        }

        private void OnLauncherUpdatesAvailable()
        {
            // With no subscribers, the call does nothing.
            if (LauncherUpdatesAvailable != null)
            {
                LauncherUpdatesAvailable(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Public trigger that ignores both idle state and the elapsed interval.
        /// </summary>
        public void CheckForUpdates()
        {
            FlagCheckForUpdates();
        }

        [EventSubscription("UserIdleChanged", ThreadOption.Publisher)]
        public void IdleTimer_UserIdleChanged(object sender, IdleTimeArgs args)
        {
            // Flags a check as soon as the user becomes idle, without consulting the interval;
            // becoming active again does nothing.
            if (m_idleTimer.IsUserIdle)
            {
                FlagCheckForUpdates();
            }            
        }

        [EventSubscription("IdleTimerTick", ThreadOption.Publisher)]
        public void IdleTimer_IdleTimerTick(object sender, EventArgs e)
        {
            if (UserIdleAndTimeElapsed())
            {
                FlagCheckForUpdates();
            }
        }

        /// <summary>
        /// Returns true only when the user is idle and strictly more than the interval has passed.
        /// With a 30-minute interval, a last check 31 minutes ago gives true and one 30 minutes ago
        /// gives false.
        /// </summary>
        private bool UserIdleAndTimeElapsed()
        {
            if (m_idleTimer.IsUserIdle)
            {
                lock (this)
                {
                    return DateTime.Now - m_timeLastCheckedForUpdates> m_timeBetweenUpdateChecks;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Flags the service to check for updates at the next idle period.
        /// </summary>
        private void FlagCheckForUpdates()
        {
            // Setting the flag and signaling under the same lock keeps the flag true by the time
            // the worker can observe the wake.
            lock (this)
            {
                m_needToCheckForUpdates = true;
                m_backgroundThreadSignaler.Set();
            }
        }

        private TimeSpan m_timeBetweenUpdateChecks;
        private DateTime m_timeLastCheckedForUpdates;
        private BackgroundWorker m_backgroundUpdateChecker;
        private BackgroundWorker m_backgroundFileSystemWatcher;
        private IPatcher m_patcher;
        private AutoResetEvent m_backgroundThreadSignaler;
        /// <summary>
        /// Read and cleared on the checker thread, and set under lock by FlagCheckForUpdates.
        /// </summary>
        private bool m_needToCheckForUpdates;
        IdleTimer m_idleTimer;
    }
}
