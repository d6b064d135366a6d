/*
 * Sends usage metrics to a web server as HTTP GET requests whose URL path encodes the event,
 * without using the responses. The reporting methods build a URL and put it on a queue. A single
 * background consumer thread takes the URLs in order and requests them, and it drops them while
 * metrics are turned off. Changes to the launcher, language and auto-update settings become
 * SettingChanged pings, and the AllowMetrics setting turns reporting on and off at run time. A
 * Windows Forms timer drives a once-a-day check-in whose last time is saved in settings, and
 * StopThread (also reached through Dispose) wakes the consumer, waits for it to exit and closes
 * the optional local log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Net.Cache;

using TALNOVIO.Downloaders;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Utilities;


using LauncherSettings = TALNOVIO.Launcher.Settings.LauncherSettings;

namespace TALNOVIO.Launcher.Services
{
    /// <summary>
    /// Provides access to metrics server functionality.
    /// </summary>
    public class WebMetricsLogger : IDisposable
    {        
        /// <summary>
        /// Per-game and generic events go under the base path and launcher-wide events under the
        /// Launcher subpath. The third URL is requested right after each daily check-in.
        /// </summary>
        const string baseMetricsURL = "http://launcher.example/Metrics/";
        const string launcherMetricsURL = "http://launcher.example/Metrics/Launcher/";
        const string no404MetricsURL = "http://launcher.example/metrics.html";

        /// <summary>
        /// The consumer thread reads this flag after each dequeue. While it is false, dequeued URLs
        /// are discarded, not kept for later.
        /// </summary>
        private bool m_metricsOn;
        private Thread m_consumerThread;
        private BlockingQueue<string> m_metricLoggingRequests;
        private Dictionary<string /*game id*/, string /*installation is invoked after Initial_Install/Patch/Repair/Curation*/> m_installOrigin;
        /// <summary>
        /// Set only by StopThread. The consumer checks it only after an item has been handled, so
        /// it takes effect once the next dequeue returns.
        /// </summary>
        private bool m_stopThread;
        private LauncherSettings launcherSettings;
        private AutoUpdateSection autoUpdateSettings;
        private LanguageSection languageSettings;
        /// <summary>
        /// Because this is a Windows Forms timer, Tick is raised through the message loop of the
        /// thread that owns it. The Tick handler stops the timer before rescheduling, so each
        /// arming fires once.
        /// </summary>
        private System.Windows.Forms.Timer m_dailyTimer;
        /// <summary>
        /// Counts the daily check-ins sent during this run and is appended to the event name. It
        /// starts at zero each run and is never saved.
        /// </summary>
        private int m_dailyCounter;
        private string m_currentVersionString;
        /// <summary>
        /// Lock object for m_installOrigin.
        /// </summary>
        private object m_syncRoot;
        /// <summary>
        /// Null unless logMetrics was true. It is written by the consumer thread and closed when
        /// that thread exits.
        /// </summary>
        private TextWriter m_textWriter;
        /// <summary>
        /// The order matters: the queue and the consumer thread exist before TurnOnMetricsNormal
        /// enqueues its first pings, and the settings handlers are attached last. MetricsLog.txt is
        /// opened in append mode, relative to the current directory.
        /// </summary>
        public WebMetricsLogger(bool logMetrics)
        {
            m_syncRoot = new object();
            if (logMetrics)
            {
                m_textWriter = new StreamWriter("MetricsLog.txt", true);
            }
            launcherSettings = LauncherConfigurationManager.LauncherSettings;
            autoUpdateSettings = (AutoUpdateSection)LauncherConfigurationManager.GetSection("settings/AutoUpdate");
            languageSettings = LauncherConfigurationManager.MainConfigurationFile.GetSection("settings/Language") as LanguageSection;

            m_metricLoggingRequests = new BlockingQueue<string>();
            m_installOrigin = new Dictionary<string, string>();
            m_consumerThread = new Thread(new ThreadStart(ThreadMain));
            // Gives "Version" followed by the assembly's version number, used in several URLs and
            // in the user agent.
            m_currentVersionString = "Version" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            m_dailyTimer = new System.Windows.Forms.Timer();
            m_dailyTimer.Tick += new EventHandler(m_dailyTimer_Tick);


            // As a background thread, it does not keep the process alive if StopThread is never
            // called.
            m_consumerThread.IsBackground = true;
            m_consumerThread.Start();

            // With AllowMetrics off, the thread still runs but discards every URL until the
            // setting is turned on.
            if (launcherSettings.AllowMetrics)
            {
                TurnOnMetricsNormal();
            }

            launcherSettings.AllowMetricsChanged += new EventHandler(launcherSettings_AllowMetricsChanged);
            launcherSettings.PromptForMultipleInstancesChanged += new EventHandler(launcherSettings_PromptForMultipleInstancesChanged);
            launcherSettings.AfterLaunchBehaviorChanged += new EventHandler(launcherSettings_AfterLaunchBehaviorChanged);
            launcherSettings.RegionChanged += new EventHandler(launcherSettings_RegionChanged);
            languageSettings.LanguageChanged += new EventHandler(languageSettings_LanguageChanged);
            autoUpdateSettings.ShowUpdateNotificationsChanged += new EventHandler(autoUpdateSettings_ShowUpdateNotificationsChanged);
            autoUpdateSettings.AutoApplyUpdatesChanged += new EventHandler(autoUpdateSettings_AutoApplyUpdatesChanged);
            autoUpdateSettings.AutoDownloadUpdatesChanged += new EventHandler(autoUpdateSettings_AutoDownloadUpdatesChanged);
            autoUpdateSettings.AutoApplyProcessorThresholdChanged += new EventHandler(autoUpdateSettings_AutoApplyProcessorThresholdChanged);
        }

        /// <summary>
        /// Each handler below reports its setting's new value through LauncherSettingChanged, using
        /// the value's ToString text.
        /// </summary>
        private void launcherSettings_RegionChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("Region", this.launcherSettings.Region.ToString());
        }

        private void languageSettings_LanguageChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("Language", this.languageSettings.UICultureOverride);
        }

        private void launcherSettings_AfterLaunchBehaviorChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("AfterLaunchBehavior", this.launcherSettings.AfterLaunchBehavior.ToString());
        }

        private void launcherSettings_PromptForMultipleInstancesChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("PromptForMultipleInstances", this.launcherSettings.PromptForMultipleInstances.ToString());
        }

        private void autoUpdateSettings_AutoApplyProcessorThresholdChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("AutoApplyCPUThreshold", this.autoUpdateSettings.AutoApplyProcessorUsageThreshold.ToString());
        }

        private void autoUpdateSettings_AutoDownloadUpdatesChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("AutoDownloadUpdates", this.autoUpdateSettings.AutoDownloadUpdates.ToString());
        }

        private void autoUpdateSettings_AutoApplyUpdatesChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("AutoApplyUpdates", this.autoUpdateSettings.AutoApplyUpdates.ToString());
        }

        private void autoUpdateSettings_ShowUpdateNotificationsChanged(object sender, EventArgs e)
        {
            this.LauncherSettingChanged("ShowNotifications", this.autoUpdateSettings.ShowUpdateNotifications.ToString());
        }

        public void LauncherSettingChanged(string setting, string value)
        {
            // For example, setting "Region" with value "X" gives
            // .../Metrics/Launcher/SettingChanged/Region/X. Both parts are inserted as they are.
            string metricsURLToPing = launcherMetricsURL + "SettingChanged/" + setting + "/" + value;

            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        void launcherSettings_AllowMetricsChanged(object sender, EventArgs e)
        {
            // Turning metrics on through settings sends the MetricsStartedSettingsChanged event,
            // not the MetricsStarted event sent at construction.
            if (launcherSettings.AllowMetrics)
                TurnOnMetricsSettingsChanged();
            else
                TurnOffMetrics();
        }

        public void TurnOnMetricsNormal()
        {
            // The flag is set before enqueueing so the consumer sends this start ping instead of
            // dropping it.
            m_metricsOn = true;
            string metricsURLToPing = launcherMetricsURL + "MetricsStarted" + "/" + m_currentVersionString;
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
            HandleMetricsStarted();
        }

        public void TurnOnMetricsSettingsChanged()
        {
            m_metricsOn = true;
            string metricsURLToPing = launcherMetricsURL + "MetricsStartedSettingsChanged" + "/" + m_currentVersionString;
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
            HandleMetricsStarted();
        }

        /// <summary>
        /// Runs the daily check-in first, which also arms the timer. Then, only while the saved
        /// MetricsEverStarted flag is false, it sends the first-run, region, language and BITS
        /// pings. Setting the flag and saving the configuration keeps those pings from repeating on
        /// later starts.
        /// </summary>
        void HandleMetricsStarted()
        {
            MetricsDailyReport();
            if (!launcherSettings.MetricsEverStarted)
            {
                launcherSettings.MetricsEverStarted = true;
                MetricsRunFirstTime();
                ReportRegion();
                ReportLanguage();
                ReportBITSTest();
                
                LauncherConfigurationManager.Configuration.Save();
            }

        }

        public void TurnOffMetrics()
        {
            // Only the flag changes. Pings already queued are dropped when dequeued, and the daily
            // timer keeps running, but its next tick returns early from MetricsDailyReport and so
            // does not restart it.
            m_metricsOn = false;
        }

        public void StopThread()
        {
            // The flag is set before enqueueing the stop ping. When that item wakes the blocked
            // consumer, the loop sees the flag and exits after handling the item it took. Join
            // then blocks the caller until the thread has ended and closed the log.
            m_stopThread = true;
            string metricsURLToPing = launcherMetricsURL + "MetricsStopped";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
            m_consumerThread.Join();
        }
        

        /// <summary>
        /// Sends the check-in when none was ever stored or at least a day has passed, then arms the
        /// timer. Example: the last report was yesterday at 10:00 and it is now 12:00 today.
        /// nextReport is 10:00 today, which is not after now, so the ping goes out, the stored time
        /// becomes 12:00 and the timer is set for 24 hours plus one second. Had the last report
        /// been two hours ago, nothing is sent and the timer is set for 22 hours plus one second.
        /// </summary>
        void MetricsDailyReport()
        {
            if (m_metricsOn == false)
                return;

            DateTime lastDailyReport = launcherSettings.OnceADayTimer;
            DateTime now = DateTime.Now;
            TimeSpan timeBetweenReports = TimeSpan.FromDays(1.0f);
            DateTime nextReport = lastDailyReport.Add(timeBetweenReports);
            // DateTime.MinValue means no report time was ever stored.
            if (lastDailyReport == DateTime.MinValue || nextReport.CompareTo(now) <= 0)
            {
                nextReport = now.Add(timeBetweenReports);
                // The new time is saved right after the pings are queued, so it persists even if
                // the launcher exits soon afterwards.
                launcherSettings.OnceADayTimer = now;
                // I am NOT waiting until the launcher closes because then I'll loose these metrics if
                // the user doesn't run the launcher for a while (which is when this metric is most important.
                string metricsURLToPing = launcherMetricsURL + "OnceEvery24HoursCheckIn" + m_dailyCounter.ToString() + "/" + m_currentVersionString;
                // The counter is joined directly to the event name: the first check-in of a run is
                // OnceEvery24HoursCheckIn0.
                this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
                metricsURLToPing = no404MetricsURL;
                this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
                m_dailyCounter++;
                LauncherConfigurationManager.Configuration.Save();
                    
            }

            // The timer is armed only when idle. Since the Tick handler stops it first, each tick
            // reschedules from the stored time.
            if (m_dailyTimer.Enabled == false)
            {
                TimeSpan timeUntilNextReport = nextReport - now;
                if (timeUntilNextReport.TotalMilliseconds <= 0.0f)
                {
                    timeUntilNextReport = timeBetweenReports;
                }

                // add a little bit of a delay to make sure the Now field is greater than nextReport
                timeUntilNextReport += TimeSpan.FromSeconds(1);
                // Interval is an int in milliseconds. A day plus one second is 86,401,000 ms, well
                // inside the range.
                m_dailyTimer.Interval = (int)timeUntilNextReport.TotalMilliseconds;
                m_dailyTimer.Start();
            }
        }

        void m_dailyTimer_Tick(object sender, EventArgs e)
        {
            m_dailyTimer.Stop();
            MetricsDailyReport();
        }

        void ReportBITSTest()
        {
            // A null result is reported as "novalue" rather than True or False.
            bool? bitsUsable = DownloaderFactory.IsBITSUsable;
            string bitsValue;
            if (bitsUsable != null)
            {
                bitsValue = ((bool)bitsUsable).ToString();
            }
            else
            {
                bitsValue = "novalue";
            }
            string metricsURLToPing = launcherMetricsURL + "IsBITSUsable" + "/" + bitsValue;
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void ReportCommandLine(CommandLine commandLine)
        {
            // Only the StartMinimized switch is reported; other command-line options send nothing.
            if (commandLine.StartMinimized)
            {
                string metricsURLToPing = launcherMetricsURL + "CommandLine/StartMinimized";
                this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
            }
        }

        public void ReportGameSetting(string gameid, string setting, string value)
        {
            string metricsURLToPing = baseMetricsURL + gameid + "/" + setting + "/" + value + ".txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        /// <summary>
        /// Stores how the next install of a game was started. A later call for the same game
        /// overwrites the entry.
        /// </summary>
        public void RememberInstallationOrigin(string gameId, string initatedFromString)
        {
            lock (m_syncRoot)
            {
                m_installOrigin[gameId] = initatedFromString;                
            }
        }

        /// <summary>
        /// Reads and removes the entry under the lock, so each remembered origin is reported once.
        /// A missing key makes the indexer throw KeyNotFoundException, which is caught and gives an
        /// empty string; InstallStarted then sends .../InstallStarted/.txt.
        /// </summary>
        string GetInstallationOrigin(string gameId)
        {
            lock (m_syncRoot)
            {
                try
                {
                    string installationOrigin = m_installOrigin[gameId];
                    m_installOrigin.Remove(gameId);
                    return installationOrigin;
                }
                catch
                {
                    return "";
                }
            }                
        }

        public void InstallStarted(string gameId)
        {
            string url = baseMetricsURL + gameId + "/InstallStarted/" + GetInstallationOrigin(gameId)+ ".txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void InstallResumed(string gameId)
        {
            string url = baseMetricsURL + gameId + "/InstallResumed.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void InstallCancelled(string gameId)
        {
            string url = baseMetricsURL + gameId + "/InstallCancelled.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        /// <summary>
        /// The error text becomes one path segment. Each run of whitespace turns into a single
        /// underscore, and the result is cut to 70 characters before the prefix is added, so "Disk
        /// full\r\nnow" becomes "Disk_full_now". Reading AbsoluteUri from the Uri then
        /// percent-escapes characters a URL cannot hold, so the final segment can be longer than 70
        /// characters.
        /// </summary>
        public void InstallError(string gameId, string errorMessage)
        {
            string url = null;

            // replace whitespace with _
            url = Regex.Replace(errorMessage, @"\s+", "_");
            // cut the string down to 70 characters or so
            url = url.Substring(0, Math.Min(url.Length, 70));
            url = baseMetricsURL + gameId + "/InstallError/" + url;

            // create uri to escape characters in URL
            Uri uri = new Uri(url);
            url = uri.AbsoluteUri;

            this.m_metricLoggingRequests.Enqueue(url);
        }


        public void InstallFinished(string gameId)
        {
            string url = baseMetricsURL + gameId + "/InstallFinished.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void GameUninstalled(string gameId)
        {
            string url = baseMetricsURL + gameId + "/GameUninstalled.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadingUpdatesStarted(string gameId)
        {
            string url = baseMetricsURL + gameId + "/DownloadingUpdatesStarted.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadUpdateBegin(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/DownloadUpdateBegin" + "/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadUpdateEnd(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/DownloadUpdateEnd" + "/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadUpdatePaused(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/DownloadUpdatePaused" + "/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadUpdateError(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/DownloadUpdateError" + "/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DownloadingUpdatesFinished(string gameId)
        {
            string url = baseMetricsURL + gameId + "/DownloadingUpdatesFinished.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void GameStarted(string gameId)
        {
            string url = baseMetricsURL + gameId + "/GameStarted.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void PatchNotesExpanded(string gameId)
        {
            string url = baseMetricsURL + gameId + "/PatchNotesExpanded.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void PatchNotesFormShown(string gameId)
        {
            string url = baseMetricsURL + gameId + "/PatchNotesFormShown.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        /// <summary>
        /// Shapes the text the same way as InstallError, but under the game's GameErrorShown path.
        /// </summary>
        public void GameErrorShown(string gameId, string errorMessage)
        {
            string url = null;

            // replace whitespace with _
            url = Regex.Replace(errorMessage, @"\s+", "_");            
            // cut the string down to 70 characters or so
            url = url.Substring(0, Math.Min(url.Length, 70));
            url = baseMetricsURL + gameId + "/GameErrorShown/" + url;

            // create uri to escape characters in URL
            Uri uri = new Uri(url);
            url = uri.AbsoluteUri;

            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void GamePropertiesShown(string gameId)
        {
            string url = baseMetricsURL + gameId + "/GamePropertiesShown.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void DetailsShown(string gameId)
        {
            string url = baseMetricsURL + gameId + "/DetailsShown.txt";
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void NotificationClicked(string gameId, string patchState)
        {
            string url = baseMetricsURL + gameId + "/NotificationClicked/" + patchState;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void ApplyingUpdateBegin(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/ApplyingUpdateBegin/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void ApplyingUpdateCancelled(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/ApplyingUpdateCancelled/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void ApplyingUpdateComplete(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/ApplyingUpdateComplete/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void ApplyingUpdateError(string gameId, string patchName)
        {
            string url = baseMetricsURL + gameId + "/ApplyingUpdateError/" + patchName;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        /// <summary>
        /// Both versions share one segment: fromVersion "1" and toVersion "2" give
        /// RepairBegin/From1To2.
        /// </summary>
        public void RepairBegin(string gameId, string fromVersion, string toVersion)
        {
            string url = baseMetricsURL + gameId + "/RepairBegin/From" + fromVersion + "To" + toVersion;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void RepairCanceled(string gameId, string fromVersion, string toVersion)
        {
            string url = baseMetricsURL + gameId + "/RepairCanceled/From" + fromVersion + "To" + toVersion;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void RepairError(string gameId, string fromVersion, string toVersion)
        {
            string url = baseMetricsURL + gameId + "/RepairError/From" + fromVersion + "To" + toVersion;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void RepairCompleted(string gameId, string fromVersion, string toVersion)
        {
            string url = baseMetricsURL + gameId + "/RepairCompleted/From" + fromVersion + "To" + toVersion;
            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void MetricsRunFirstTime()
        {
            string metricsURLToPing = launcherMetricsURL + "MetricsRunFirstTime.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        void ReportLanguage()
        {
            string lang = GlobalizationUtilities.GetLauncherTwoLetterLanguage();
            string metricsURLToPing = launcherMetricsURL + "Language" + "/" + lang + ".txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        void ReportRegion()
        {
            string metricsURLToPing = launcherMetricsURL + "Region" + "/" + launcherSettings.Region.ToString() + ".txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void LauncherSettingsShown()
        {
            string metricsURLToPing = launcherMetricsURL + "SettingsShown.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void RunInBackgroundTrue()
        {
            string metricsURLToPing = launcherMetricsURL + "RunInBackgroundTrue.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void RunInBackgroundFalse()
        {
            string metricsURLToPing = launcherMetricsURL + "RunInBackgroundFalse.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void LauncherUninstallAll()
        {
            string metricsURLToPing = launcherMetricsURL + "UninstallAll.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void LauncherRanFromInstaller(string installID)
        {
            // Sends two pings: one that carries the install id and one plain RanFromInstaller.txt.
            string metricsURLToPing = launcherMetricsURL + "RanFromInstaller" + "/" + installID;
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
            metricsURLToPing = launcherMetricsURL + "RanFromInstaller.txt";
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void LauncherRanInstallFromCommandLine(string installID)
        {
            string metricsURLToPing = launcherMetricsURL + "RanInstallFromCommandLine" + "/" + installID;
            this.m_metricLoggingRequests.Enqueue(metricsURLToPing);
        }

        public void LauncherError(string errorMessage)
        {
            string url = null;

            // replace whitespace with _
            url = Regex.Replace(errorMessage, @"\s+", "_");
            // cut the string down to 70 characters or so
            url = url.Substring(0, Math.Min(url.Length, 70));
            url = launcherMetricsURL + "ErrorShown/" + url;

            // create uri to escape characters in URL
            Uri uri = new Uri(url);
            url = uri.AbsoluteUri;

            this.m_metricLoggingRequests.Enqueue(url);
        }

        public void ButtonClicked(string gameId, string context, string buttonName)
        {
            string url = baseMetricsURL + gameId + "/" + context + "/" + buttonName;
            m_metricLoggingRequests.Enqueue(url);
        }

        /// <summary>
        /// The arguments go into the path as they are: ("x", "y") gives .../Metrics/x/y.
        /// </summary>
        public void GeneralTwoArgumentMetric(string arg1, string arg2)
        {
            string url = baseMetricsURL + arg1 + "/" + arg2;
            m_metricLoggingRequests.Enqueue(url);
        }

        public void GeneralThreeArgumentMetric(string arg1, string arg2, string arg3)
        {
            string url = baseMetricsURL + arg1 + "/" + arg2 + "/" + arg3;
            m_metricLoggingRequests.Enqueue(url);
        }

        public void LinkVisited(string launcherId, string link)
        {
            string url = baseMetricsURL + launcherId + "/LinkVisited/" + link;
            m_metricLoggingRequests.Enqueue(url);
        }

        public void SelectedInTreeView(string launcherId)
        {
            string url = baseMetricsURL + launcherId + "/SelectedInTreeView.txt";

            this.m_metricLoggingRequests.Enqueue(url);
        }

        /// <summary>
        /// A single consumer requests URLs strictly in queue order, one at a time. Each request
        /// holds up the loop until its response arrives or fails.
        /// </summary>
        void ThreadMain()
        {
            string metricsURLToPing = String.Empty;
            while (m_stopThread == false)
            {
                // Every exception from one item is caught here, so a failure skips that URL and
                // the loop keeps running.
                try
                {
                    // This will block until there is a request to do
                    metricsURLToPing = this.m_metricLoggingRequests.Dequeue();

                    if (m_metricsOn == true)
                    {
                        // For a URL with a scheme other than HTTP, Create returns a different
                        // request type, the cast gives null and the URL is skipped.
                        HttpWebRequest httpWebRequest = WebRequest.Create(metricsURLToPing) as HttpWebRequest;
                        if (httpWebRequest != null)
                        {
                            // NoCacheNoStore makes every ping reach the server instead of being
                            // answered from a cache.
                            httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                            httpWebRequest.UserAgent = "NCLauncher " + m_currentVersionString;
                            httpWebRequest.Accept = "*/*";
                            // The URL is logged before the request is made, so the log lists
                            // attempts, not successful sends.
                            TextWriterUtilities.WriteLine(m_textWriter, metricsURLToPing);
                            // The response is closed at once to release the connection; its body
                            // is never read.
                            httpWebRequest.GetResponse().Close();
                        }
                    }
                }
                catch (WebException webException)
                {
                    // An HTTP error status arrives as a WebException whose response still has to
                    // be closed to free the connection.
                    if (webException.Response != null)
                    {
                        webException.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }
            }
            // Runs on the consumer thread after the loop ends, so no further log writes follow the
            // close.
            if (m_textWriter != null)
            {
                m_textWriter.Close();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposing blocks until the consumer thread exits, just as StopThread does.
        /// </summary>
        public void Dispose()
        {
            StopThread();
        }

        #endregion
    }
}
