/*
 * Finds, loads and repairs the launcher's configuration, and defines two configuration sections
 * for skin and update settings. On first use, any static property of LauncherConfigurationManager
 * calls Initialize. Initialize picks a configuration group, loads it, and then seeds region and
 * language from an installer INI file. Language goes into Launcher.config in the original
 * application directory, which is opened lazily through MainConfigurationFile. If that file is
 * missing or loading fails, it is rewritten with a minimal default layout and the work is retried
 * once. AutoUpdateSection clamps its polling and CPU threshold values and raises change events
 * only when a stored value actually changes.
 */
#region Using Directives

using System;
using System.Text;
using System.Threading;
using System.Xml;
using System.Configuration;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Security.Permissions;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Utilities;

#endregion

namespace TALNOVIO.Launcher.Settings
{
    /// <summary>
    /// This object is a bridge between the launcher's configuration system
    /// and the standard <see cref="System.Configuration"/> namespace classes.
    /// </summary>
    internal class LauncherConfigurationManager
    {
        /// <summary>
        /// Looked up inside the chosen configuration group's directory, not the application
        /// directory.
        /// </summary>
        private const string InstallerConfigFilename = "InstallerConfig.ini";

        /// <summary>
        /// Set by Initialize and never reset here, so Initialize can succeed only once per process.
        /// </summary>
        private static bool s_isInitialized;

        /// <summary>
        /// Kept apart from s_isInitialized because Launcher.config is opened on its own lazy path,
        /// which can run before or during Initialize.
        /// </summary>
        private static bool s_isMainConfigurationLoaded;

        /// <summary>
        /// Holds the group picked by Initialize; it supplies the launcher Configuration and both
        /// directory paths.
        /// </summary>
        private static ConfigurationGroup s_configurationGroup;

        /// <summary>
        /// Cached result of opening Launcher.config; it is only meaningful once
        /// s_isMainConfigurationLoaded is true.
        /// </summary>
        private static Configuration s_mainConfiguration;

        /// <summary>
        /// Has it been initialized?
        /// </summary>
        public static bool IsInitialized
        {
            get { return s_isInitialized; }
        }

        /// <summary>
        /// The loaded configuration group
        /// </summary>
        public static ConfigurationGroup LoadedConfigurationGroup
        {
            get
            {
                // Reading this before any explicit Initialize call initializes with no
                // user-specified group, so the group name comes from GetConfigurationGroupName.
                if (!IsInitialized)
                {
                    Initialize();
                }
                return s_configurationGroup;
            }
        }

        /// <summary>
        /// Returns the loaded configuration object
        /// </summary>
        public static Configuration Configuration
        {
            get
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                // The returned Configuration belongs to the loaded group, not to Launcher.config.
                return s_configurationGroup.LauncherConfiguration;
            }
        }

        public static string PatcherConfigDirectory
        {
            get
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                return s_configurationGroup.PatcherConfigDirectory;
            }
        }

        public static string ExtensionsDirectory
        {
            get
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                return s_configurationGroup.ExtensionsDirectory;
            }
        }

        /// <summary>
        /// Gets a configuration section
        /// </summary>
        public static object GetSection(string sectionName)
        {
            if (!IsInitialized)
            {
                Initialize();
            }
            // Section names are slash-separated paths of group and section, as in
            // "settings/LauncherSettings".
            return s_configurationGroup.LauncherConfiguration.GetSection(sectionName);
        }

        public static LauncherSettings LauncherSettings
        {
            get 
            { 
                if(!IsInitialized)
                {
                    Initialize();
                }
                // A missing section gives null, while a section of another type makes this cast
                // throw.
                return (LauncherSettings)GetSection("settings/LauncherSettings"); 
            }
        }

        public static string ResolveRegionBasedValue(RegionBasedValue regionBasedValue)
        {
            if(regionBasedValue == null)
            {
                // A null input gives null, so callers can pass optional values through without
                // checking them.
                return (null);
            }
            // The region is passed as its enum name, together with the main thread's UI culture.
            return regionBasedValue.ResolvedValue(LauncherSettings.Region.ToString(), CurrentUICulture);
        }

        /// <summary>
        /// Initialize the <see cref="LauncherConfigurationManager"/> (determines
        /// which language is being used and loads the configuration group with that name)
        /// </summary>
        public static void Initialize()
        {
            Initialize(null);
        }

        public static CultureInfo CurrentUICulture
        {
            // Read from the main thread so that callers on worker threads resolve
            // culture-dependent values the same way.
            get { return Program.MainThread.CurrentUICulture; }
        }

        public static string GetConfigurationGroupName(string cultureName)
        {
            // Ignores cultureName, so every culture maps to the "Default" group.
            return "Default";
        }

        /// <summary>
        /// Initialize the <see cref="LauncherConfigurationManager"/>.
        /// </summary>
        /// <param name="userSpecifiedConfigurationGroup">If given and is a
        /// valid configuration group, the configuration group named will
        /// be used instead of the one associated with the current culture.</param>
        public static void Initialize(string userSpecifiedConfigurationGroup)
        {
            if (IsInitialized)
            {
                // Only explicit calls can reach this, because every property checks IsInitialized
                // before calling Initialize.
                throw new InvalidOperationException("LauncherConfigurationManager is already loaded");
            }

            string groupToSearchFor = userSpecifiedConfigurationGroup;
            // Null and empty are treated alike; both fall back to the culture-derived name.
            if (String.IsNullOrEmpty(groupToSearchFor))
            {
                groupToSearchFor = GetConfigurationGroupName(Thread.CurrentThread.CurrentUICulture.Name);
            }

            s_configurationGroup = ConfigurationGroup.LoadSpecificGroup(groupToSearchFor);
            // Must be set before ReadInstallerConfig runs. That method reads LauncherSettings,
            // whose getter would otherwise call Initialize again and throw the exception above.
            s_isInitialized = true;
            ReadInstallerConfig(ConfigurationGroup.GetConfigurationGroupDirectory(groupToSearchFor));
        }

        /// <summary>
        /// Reads shared settings from the installer
        /// </summary>
        protected static void ReadInstallerConfig(string configDirectory)
        {
            // Allows exactly one repair-and-retry pass; a second failure is rethrown to the
            // caller.
            bool alreadyRetried = false;
            while(true)
            {
                try
                {
                    // Installer values seed settings only until the launcher has started once;
                    // after that the INI file is ignored.
                    if(!LauncherSettings.AppEverStarted)
                    {
                        string filename = Path.Combine(configDirectory, InstallerConfigFilename);
                        if(File.Exists(filename))
                        {
                            IniHandler.IniHandler iniHandler = new IniHandler.IniHandler(filename);
                            // Both keys live in the [Settings] section, and a missing key yields
                            // null, so it is skipped below.
                            string language = iniHandler.ReadValue("Settings", "Language", null);
                            string region = iniHandler.ReadValue("Settings", "Region", null);
                            bool changedSomething = false;
                            if (!String.IsNullOrEmpty(region))
                            {
                                try
                                {
                                    // Parsing ignores case. A value that names no LauncherRegion
                                    // member throws here and is swallowed, so the region stays
                                    // unchanged and nothing counts as changed.
                                    LauncherSettings.Region = (LauncherRegion)Enum.Parse(typeof(LauncherRegion), region, true);
                                    changedSomething = true;
                                }
                                catch (Exception)
                                {
                                }
                            }

                            if (!String.IsNullOrEmpty(language))
                            {
                                try
                                {
                                    // The language override is written to Launcher.config rather
                                    // than to the group's configuration. A missing or differently
                                    // typed section is skipped.
                                    LanguageSection languageSection = MainConfigurationFile.GetSection("settings/Language") as LanguageSection;
                                    if (languageSection != null)
                                    {
                                        languageSection.UICultureOverride = language;
                                        changedSomething = true;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            if (changedSomething)
                            {
                                // Saving only when something was set avoids rewriting
                                // Launcher.config on every start.
                                MainConfigurationFile.Save();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure in the block, such as reading LauncherSettings, opening
                    // Launcher.config or saving, first rebuilds Launcher.config and reruns the
                    // whole block.
                    if (!alreadyRetried)
                    {
                        alreadyRetried = true;
                        CreateDefaultLauncherConfig();
                        continue;
                    }
                    else
                    {
                        throw e;
                    }
                }
                // Reached only when the try block finishes without an exception, which ends the
                // retry loop.
                break;
            }
        }

        /// <summary>
        /// Does our main configuration.  This must NEVER contain any configuration info
        /// as it is used to find where to go search for a configuration group
        /// </summary>
        public static Configuration MainConfigurationFile
        {
            get
            {
                // The first successful open is cached, and later reads return it without touching
                // the disk.
                if (!s_isMainConfigurationLoaded)
                {
                    bool alreadyRetried = false;
                    while (true)
                    {
                        try
                        {
                            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                            // Launcher.config is always resolved against the original application
                            // directory, independent of the configuration group.
                            string directory = SystemUtilities.GetOriginalAppDirectory();
                            string configFilename = Path.Combine(directory, "Launcher.config");
                            if (!File.Exists(configFilename))
                            {
                                // A missing file is turned into an exception, so it takes the same
                                // rebuild-and-retry path as a file that fails to parse.
                                throw new Exception();
                            }
                            map.ExeConfigFilename = configFilename;
                            // ConfigurationUserLevel.None opens only this mapped file, with no
                            // per-user configuration layered on top.
                            s_mainConfiguration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                            s_isMainConfigurationLoaded = true;
                            return (s_mainConfiguration);
                        }
                        catch (Exception e)
                        {
                            if (!alreadyRetried)
                            {
                                // On the first failure the file is regenerated from scratch,
                                // discarding whatever was there, and the open is attempted once
                                // more.
                                alreadyRetried = true;
                                CreateDefaultLauncherConfig();
                                continue;
                            }
                            else
                            {
                                // A second failure means even the regenerated file could not be
                                // opened, so the exception propagates to the caller.
                                throw e;
                            }                            
                        }
                    }
                }
                else
                {
                    return (s_mainConfiguration);
                }
            }
        }

        private static void CreateDefaultLauncherConfig()
        {
            string directory = SystemUtilities.GetOriginalAppDirectory();
            string configFilename = Path.Combine(directory, "Launcher.config");
            if (File.Exists(configFilename))
            {
                // Resetting attributes to Normal clears a read-only flag, which would otherwise
                // make File.Delete fail.
                File.SetAttributes(configFilename, FileAttributes.Normal);
                File.Delete(configFilename);
            }
            // Writes a configuration element holding a configSections element with a "settings"
            // sectionGroup, which declares the Language and ConfigSettings sections, followed by
            // an empty settings element.
            XmlTextWriter fileWriter = new XmlTextWriter(configFilename, Encoding.UTF8);
            fileWriter.WriteStartDocument();
            fileWriter.WriteStartElement("configuration");

            fileWriter.WriteStartElement("configSections");

            fileWriter.WriteStartElement("sectionGroup");
            fileWriter.WriteStartAttribute("name");
            fileWriter.WriteValue("settings");
            fileWriter.WriteEndAttribute();

            fileWriter.WriteStartElement("section");
            fileWriter.WriteStartAttribute("name");
            fileWriter.WriteValue("Language");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("type");
            // The type names are qualified with the assembly name "_Launcher". The configuration
            // system needs that assembly to load these types when the section is requested.
            fileWriter.WriteValue("TALNOVIO.Launcher.Settings.LanguageSection, _Launcher");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("allowLocation");
            fileWriter.WriteValue("true");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("allowDefinition");
            fileWriter.WriteValue("Everywhere");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteEndElement();

            fileWriter.WriteStartElement("section");
            fileWriter.WriteStartAttribute("name");
            fileWriter.WriteValue("ConfigSettings");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("type");
            fileWriter.WriteValue("TALNOVIO.Launcher.Settings.ConfigSettings, _Launcher");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("allowLocation");
            fileWriter.WriteValue("true");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteStartAttribute("allowDefinition");
            fileWriter.WriteValue("Everywhere");
            fileWriter.WriteEndAttribute();
            fileWriter.WriteEndElement();

            fileWriter.WriteEndElement();

            fileWriter.WriteEndElement();

            // An empty settings element leaves every declared section at its default values until
            // something is saved.
            fileWriter.WriteStartElement("settings");
            fileWriter.WriteEndElement();

            fileWriter.WriteEndElement();
            fileWriter.WriteEndDocument();
            // Closing flushes and releases the file, so the retried OpenMappedExeConfiguration can
            // read it.
            fileWriter.Close();
        }
    }

    /// <summary>
    /// Configuration section for the skin name and whether the direct skin is used; UseDirectSkin
    /// defaults to true when absent.
    /// </summary>
    public class SkinSection : ConfigurationSection
    {
        public SkinSection()
        {
        }

        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("UseDirectSkin", DefaultValue = "true")]
        public bool UseDirectSkin
        {
            get { return (bool)this["UseDirectSkin"]; }
            set { this["UseDirectSkin"] = value; }
        }
    }

    /// <summary>
    /// This section is for settings revolving around patch checking and 
    /// downloading.
    /// </summary>
    public class AutoUpdateSection : ConfigurationSection
    {
	    /// <summary>
	    /// Floor of 360 minutes for game update polling; both the getter and setter of
	    /// MinutesBetweenGameUpdatePolls enforce it.
	    /// </summary>
	    private const int MinMinutesBetweenGameUpdatePolls = 6*60; // 6 hours

        /// <summary>
        /// Raised only by the AutoDownloadUpdates setter, and only when the new value differs from
        /// the stored one.
        /// </summary>
        public event EventHandler AutoDownloadUpdatesChanged;

        /// <summary>
        /// Should we automatically download available updates from the patch server?
        /// </summary>
        [ConfigurationProperty("AutoDownloadUpdates", DefaultValue = true)]
        public bool AutoDownloadUpdates
        {
            get { return (bool)this["AutoDownloadUpdates"]; }
            set 
            { 
                // Comparing first means assigning the current value neither marks the section
                // changed nor raises the event.
                if((bool)this["AutoDownloadUpdates"] != value)
                {
                    this["AutoDownloadUpdates"] = value;
                    if (AutoDownloadUpdatesChanged != null)
                    {
                        AutoDownloadUpdatesChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler AutoApplyUpdatesChanged;

        /// <summary>
        /// Should we automatically apply available updates downloaded from the patch server?
        /// </summary>
        [ConfigurationProperty("AutoApplyUpdates", DefaultValue = true)]
        public bool AutoApplyUpdates
        {
            get { return (bool)this["AutoApplyUpdates"]; }
            set 
            { 
                if((bool)this["AutoApplyUpdates"] != value)
                {
                    this["AutoApplyUpdates"] = value;
                    if (AutoApplyUpdatesChanged != null)
                    {
                        AutoApplyUpdatesChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler ShowUpdateNotificationsChanged;

        /// <summary>
        /// Should we show patch download notification balloons?
        /// </summary>
        [ConfigurationProperty("ShowUpdateNotifications", DefaultValue = true)]
        public bool ShowUpdateNotifications
        {
            get { return (bool)this["ShowUpdateNotifications"]; }
            set 
            { 
                if((bool)this["ShowUpdateNotifications"] != value)
                {
                    this["ShowUpdateNotifications"] = value;
                    if (ShowUpdateNotificationsChanged != null)
                    {
                        ShowUpdateNotificationsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// If they're downloading an update in the background, how many other updates can be downloaded
        /// at the same time
        /// </summary>
        [ConfigurationProperty("MaxOtherDownloadsDuringAutoDownload", DefaultValue = 0)]
        public int MaxOtherDownloadsDuringAutoDownload
        {
            // A default of 0 allows no other downloads while an automatic download runs.
            get { return (int)this["MaxOtherDownloadsDuringAutoDownload"]; }
            set { this["MaxOtherDownloadsDuringAutoDownload"] = value; }
        }

        /// <summary>
        /// Minimum minutes between polls of the patch server
        /// to see if the game is updated
        /// </summary>
        [ConfigurationProperty("MinutesBetweenGameUpdatePolls", DefaultValue = MinMinutesBetweenGameUpdatePolls)]
        public int MinutesBetweenGameUpdatePolls
        {
            get
            {
                // Values stored below the floor are raised on read. For example, a stored 30 is
                // returned as 360, while a stored 720 is returned as is.
                var ret = (int)this["MinutesBetweenGameUpdatePolls"];
                if (ret < MinMinutesBetweenGameUpdatePolls) return MinMinutesBetweenGameUpdatePolls;
                return ret;
            }
            set
            {
                var val = value;
                // Values below the floor are raised before storing. For example, setting 100
                // stores 360.
                if (value < MinMinutesBetweenGameUpdatePolls) val = MinMinutesBetweenGameUpdatePolls;
                this["MinutesBetweenGameUpdatePolls"] = val;
            }
        }

        /// <summary>
        /// Minimum minutes between polls of the patch site
        /// to see if the launcher is out of date
        /// </summary>
        [ConfigurationProperty("MinutesBetweenLauncherUpdatePolls", DefaultValue = 60)]
        public int MinutesBetweenLauncherUpdatePolls
        {
            // Unlike the game poll interval, this value has no minimum and is returned as stored.
            get { return (int)this["MinutesBetweenLauncherUpdatePolls"]; }
            set { this["MinutesBetweenLauncherUpdatePolls"] = value; }
        }

        /// <summary>
        /// Raised by the AutoApplyProcessorUsageThreshold setter when the incoming value differs
        /// from the raw stored one.
        /// </summary>
        public event EventHandler AutoApplyProcessorThresholdChanged;

        /// <summary>
        /// This is the threshold of what percent CPU usage must drop to for
        /// a downloaded update to be applied (if the configurations is set
        /// appropriately).  The games run a lot better if this is configured
        /// low, usually to idle (2-4).
        /// </summary>
        [ConfigurationProperty("AutoApplyProcessorUsageThreshold", DefaultValue = (uint)15)]
        public uint AutoApplyProcessorUsageThreshold
        {
            get 
            { 
                // The stored value is clamped to the range 1 to 100 on read. Since it is unsigned,
                // only 0 falls below 1; for example, 250 reads as 100 and 0 reads as 1.
                uint value = (uint)this["AutoApplyProcessorUsageThreshold"];
                if(value > 100)
                {
                    return 100;
                }
                else if(value < 1)
                {
                    return 1;
                }
                else
                {
                    return value;
                }
            }
            set 
            {
                // The check compares against the raw stored value before clamping, and the value
                // then written is clamped the same way as on read. For example, setting 0 stores
                // 1.
                uint oldValue = (uint)this["AutoApplyProcessorUsageThreshold"];
                if(oldValue != value)
                {
                    if (value > 100)
                    {
                        this["AutoApplyProcessorUsageThreshold"] = (uint)100;
                    }
                    else if(value < 1)
                    {
                        this["AutoApplyProcessorUsageThreshold"] = (uint)1;
                    }
                    else
                    {
                        this["AutoApplyProcessorUsageThreshold"] = value; 
                    }
                    if(AutoApplyProcessorThresholdChanged != null)
                    {
                        AutoApplyProcessorThresholdChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
