/*
 * Launcher-wide config section. Most properties are attributes stored through the
 * ConfigurationSection indexer with declared defaults, while TestMode comes from a marker file in
 * the original app directory and RunOnStartup lives in the current user's Run registry key.
 * Several setters raise a change event only when the stored value really changes, and only after
 * storing it. UserInactivitySeconds is clamped to between 1 and 59940 on both read and write, and
 * DefaultGameInstallDirectory fills in a Program Files default on first read.
 */
using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.Settings
{
    public class LauncherSettings : ConfigurationSection
    {
        /// <summary>
        /// Backing delegates for the public events; each is invoked by its property's setter after
        /// a real change.
        /// </summary>
        private event EventHandler m_AfterLaunchBehaviorChanged;
        /// <summary>
        /// Null until TestMode is first read or set; after that the value is cached for the
        /// lifetime of this instance.
        /// </summary>
        private bool? m_testMode;
        private event EventHandler m_AllowMetricsChanged;
        private event EventHandler m_PromptForMultipleInstancesChanged;
        private event EventHandler m_UserInactivitySecondsChanged;
        private event EventHandler m_RegionChanged;

        public LauncherSettings()
        {
        }

        /// <summary>
        /// DateTime.MinValue until it is first set (the default .NET gives a value type; Mono
        /// leaves it null).
        /// </summary>
        [ConfigurationProperty("OnceADayTimer", DefaultValue = null)]
        public DateTime OnceADayTimer
        {
            get { return (DateTime)(base["OnceADayTimer"] ?? DateTime.MinValue); }
            set { base["OnceADayTimer"] = value; }
        }

        public event EventHandler AfterLaunchBehaviorChanged { add { m_AfterLaunchBehaviorChanged += value; } remove { m_AfterLaunchBehaviorChanged -= value; } }

        [ConfigurationProperty("AfterLaunchBehavior", DefaultValue = AfterLaunchBehavior.KeepLauncherOnDesktop)]
        public AfterLaunchBehavior AfterLaunchBehavior
        {
            get { return (AfterLaunchBehavior)base["AfterLaunchBehavior"]; }
            set
            {
                // Like AllowMetrics, PromptForMultipleInstances and Region, this setter raises its
                // event only when the value differs, and after storing it.
                if ((AfterLaunchBehavior)base["AfterLaunchBehavior"] != value)
                {
                    base["AfterLaunchBehavior"] = value;
                    if (this.m_AfterLaunchBehaviorChanged != null)
                    {
                        this.m_AfterLaunchBehaviorChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Checks once whether TestMode.ini exists next to the original app. A set overrides that
        /// result in memory only, since this property is not a config attribute.
        /// </summary>
        public bool TestMode
        {
            get
            {
                if (m_testMode == null)
                {
                    m_testMode = File.Exists(Path.Combine(SystemUtilities.GetOriginalAppDirectory(), "TestMode.ini"));
                }
                return (bool)m_testMode;
            }
            set
            {
                m_testMode = value;
            }
        }

        /// <summary>
        /// The result depends on whether the Run key holds the launcher's value. CreateSubKey opens
        /// the key for writing and creates it if it is absent.
        /// </summary>
        public bool RunOnStartup
        {
            get
            {
                RegistryKey runKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");

                if (runKey.GetValue("PriraVio Launcher") == null)
                {
                    return false;
                }
                return true;
            }

            set
            {
                RegistryKey runKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");

                // Enabling writes the launcher executable path followed by /Minimized, but only
                // when no value exists, so an existing entry is left unchanged. Disabling deletes
                // the value and does not throw if it is absent.
                if (value == true && runKey.GetValue("PriraVio Launcher") == null)
                {
                    string filename = Path.Combine(Constants.LauncherExeDirectory, "NCLauncher.exe");
                    filename += " /Minimized";
                    runKey.SetValue("PriraVio Launcher", filename);
                }
                else if (value == false)
                {
                    runKey.DeleteValue("PriraVio Launcher", false);
                }
            }
        }

        [ConfigurationProperty("LastRunVersion", DefaultValue = null)]
        public string LastRunVersion
        {
            get { return base["LastRunVersion"] as string; }
            set { base["LastRunVersion"] = value; }
        }

        /// <summary>
        /// AppEverStarted through BackgroundBalloonTipClicked are plain persisted flags with no
        /// events; all of them except FetchDataByIp default to false.
        /// </summary>
        [ConfigurationProperty("AppEverStarted", DefaultValue = false)]
        public bool AppEverStarted
        {
            get { return (bool)base["AppEverStarted"]; }
            set { base["AppEverStarted"] = value; }
        }

        [ConfigurationProperty("MetricsEverStarted", DefaultValue = false)]
        public bool MetricsEverStarted
        {
            get { return (bool)base["MetricsEverStarted"]; }
            set { base["MetricsEverStarted"] = value; }
        }

        [ConfigurationProperty("FetchDataByIp", DefaultValue = true)]
        public bool FetchDataByIp
        {
            get { return (bool)base["FetchDataByIp"]; }
            set { base["FetchDataByIp"] = value; }
        }

        [ConfigurationProperty("QuestionAskedMinimizeOnClose", DefaultValue = false)]
        public bool QuestionAskedMinimizeOnClose
        {
            get { return (bool)base["QuestionAskedMinimizeOnClose"]; }
            set { base["QuestionAskedMinimizeOnClose"] = value; }
        }
        [ConfigurationProperty("QuestionAskedMetricsAllowed", DefaultValue = false)]
        public bool QuestionAskedMetricsAllowed
        {
            get { return (bool)base["QuestionAskedMetricsAllowed"]; }
            set { base["QuestionAskedMetricsAllowed"] = value; }
        }
        [ConfigurationProperty("BackgroundBalloonTipClicked", DefaultValue = false)]
        public bool BackgroundBalloonTipClicked
        {
            get { return (bool)base["BackgroundBalloonTipClicked"]; }
            set { base["BackgroundBalloonTipClicked"] = value; }
        }

        public event EventHandler AllowMetricsChanged { add { m_AllowMetricsChanged += value; } remove { m_AllowMetricsChanged -= value; } }
        
        [ConfigurationProperty("AllowMetrics", DefaultValue = false)]
        public bool AllowMetrics
        {
            get { return (bool)base["AllowMetrics"]; }
            set
            {
                if ((bool)base["AllowMetrics"] != value)
                {
                    base["AllowMetrics"] = value;
                    if (m_AllowMetricsChanged != null)
                    {
                        m_AllowMetricsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }


        [ConfigurationProperty("MinimizeOnClose", DefaultValue = true)]
        public bool MinimizeOnClose
        {
            get { return (bool)base["MinimizeOnClose"]; }
            set
            {
                base["MinimizeOnClose"] = value;
                // Turning this off also marks the minimize-on-close question as asked; turning it
                // on leaves that flag alone. No change event is raised.
                if (value == false && (bool)base["QuestionAskedMinimizeOnClose"] == false)
                {
                    base["QuestionAskedMinimizeOnClose"] = true;
                }
            }
        }

        public event EventHandler PromptForMultipleInstancesChanged { add { m_PromptForMultipleInstancesChanged += value; } remove { m_PromptForMultipleInstancesChanged -= value; } }

        [ConfigurationProperty("PromptForMultipleInstances", DefaultValue = false)]
        public bool PromptForMultipleInstances
        {
            get { return (bool)base["PromptForMultipleInstances"]; }
            set
            {
                if ((bool)base["PromptForMultipleInstances"] != value)
                {
                    base["PromptForMultipleInstances"] = value;
                    if (m_PromptForMultipleInstancesChanged != null)
                    {
                        m_PromptForMultipleInstancesChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Marked Obsolete, so using it in code produces a compiler warning, but the attribute can
        /// still be read from the config.
        /// </summary>
        [ConfigurationProperty("ExitOnLaunch", DefaultValue = false)]
        [Obsolete]
        public bool ExitOnLaunch
        {
            get { return (bool)base["ExitOnLaunch"]; }
            set { base["ExitOnLaunch"] = value; }
        }

        [ConfigurationProperty("DefaultGameInstallDirectory", DefaultValue = null)]
        public string DefaultGameInstallDirectory
        {
            get 
            {
                // A null or empty stored value is replaced by a PriraVio folder under Program
                // Files and written back to the section, so the first read changes the in-memory
                // config.
                string dir = (string)base["DefaultGameInstallDirectory"];

                // install the default if it's not been set
                if (dir == null || dir == "")
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "PriraVio");
                    base["DefaultGameInstallDirectory"] = dir;
                }

                return dir; 
            }
            set { base["DefaultGameInstallDirectory"] = value; }
        }

        public event EventHandler UserInactivitySecondsChanged { add { m_UserInactivitySecondsChanged += value; } remove { m_UserInactivitySecondsChanged -= value; } }

        /// <summary>
        /// The default is 1800 seconds, which is 30 minutes. The upper bound of 59940 is 999
        /// minutes.
        /// </summary>
        [ConfigurationProperty("UserInactivitySeconds", DefaultValue = 30u * 60u)]
        public uint UserInactivitySeconds
        {
            get
            {
                uint oldSeconds = (uint)base["UserInactivitySeconds"];

                // 999 * 60 = 59,940
                if (oldSeconds > 59940)
                {
                    // don't allow values higher than 999 minutes
                    return 59940;
                }

                if (oldSeconds < 1)
                {
                    // don't allow values zero or lower
                    return 1;
                }

                return oldSeconds;
            }
            set
            {
                uint oldSeconds = (uint)base["UserInactivitySeconds"];
                // The comparison uses the stored value before clamping. Setting 70000 stores 59940
                // and raises the event, and setting 70000 again still differs from 59940, so the
                // event is raised again.
                if (oldSeconds != value)
                {
                    if (value > 59940)
                    {
                        // don't allow values higher than 999 minutes
                        base["UserInactivitySeconds"] = 59940u;
                    }
                    else if (value < 1)
                    {
                        // don't allow values zero or lower
                        base["UserInactivitySeconds"] = 1u;
                    }
                    else
                    {
                        base["UserInactivitySeconds"] = value;
                    }

                    if (m_UserInactivitySecondsChanged != null)
                    {
                        m_UserInactivitySecondsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler RegionChanged { add { m_RegionChanged += value; } remove { m_RegionChanged -= value; } }

        /// <summary>
        /// Defaults to None. PatcherManager compares Region.ToString() with region strings from
        /// patch data, so those strings must match the enum member names.
        /// </summary>
        [ConfigurationProperty("Region", DefaultValue = LauncherRegion.None, IsRequired = false)]
        public LauncherRegion Region
        {
            get { return (LauncherRegion)base["Region"]; }
            set
            {
                if (value != (LauncherRegion)base["Region"])
                {
                    base["Region"] = value;
                    if (m_RegionChanged != null)
                    {
                        m_RegionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
