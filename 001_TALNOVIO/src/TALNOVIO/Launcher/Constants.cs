/*
 * Central table of fixed values for the launcher: UI colors, event and workspace names, timeouts,
 * file names, registry keys and web addresses. Nested static classes group related names, so
 * callers write forms such as Constants.ColorConstants.Background. The color properties build a
 * new Color on each get, while FadedLabelColor and ErrorLabelColor are static readonly fields set
 * once when the type initializes. Path properties are recomputed on each access from the launcher
 * module's directory through SystemUtilities, so they follow wherever the executable runs from.
 */
using System;
using System.Drawing;
using System.IO;

using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
    internal static class Constants
    {
        /// <summary>
        /// Colors for launcher controls; Color.FromArgb with three arguments sets alpha to 255, so
        /// Background is an opaque dark gray from red, green and blue all 75.
        /// </summary>
        public static class ColorConstants
        {
            public static Color Background
            {
                get { return Color.FromArgb(75, 75, 75); }
            }

            public static Color Foreground
            {
                get { return Color.White; }
            }

            public static Color ForegroundDisabled
            {
                get { return Color.SlateGray; }
            }

            public static Color ButtonBorder
            {
                get { return Color.Black; }
            }

            public static Color ButtonMouseDown
            {
                get { return Color.FromArgb(255, 219, 132); }
            }

            public static Color ButtonMouseOver
            {
                get { return Color.FromArgb(255, 180, 0); }
            }

            public static Color ButtonBackground
            {
                get { return Color.FromArgb(124, 112, 255); }
            }
        }

        /// <summary>
        /// Event names are plain strings, so publishers and subscribers must both use these
        /// constants; a misspelled literal elsewhere would compile but never match.
        /// </summary>
        public static class EventNameConstants
        {
            public const String GameStartedRunning = "GameStartedRunning";
            public const String LauncherUpdatesAvailable = "LauncherUpdatesAvailable";
            public const String UserIdleChanged = "UserIdleChanged";
            public const String IdleTimerTick = "IdleTimerTick";
            public const String LauncherSettingsChanged = "LauncherSettingsChanged";
        }

        /// <summary>
        /// Names with a leading underscore that are looked up while preprocessing XML; only the
        /// names are held here, and their values are resolved elsewhere.
        /// </summary>
        public static class XmlPreprocessConstants
        {
            public const string LauncherGameInstallDirectoryPropertyName = "_LauncherGameInstallDirectory";
            public const string LauncherGameExecutablePropertyName = "_LauncherGameExecutable";
            public const string LauncherExe = "_LauncherExe";
            public const string LauncherDirectory = "_LauncherDirectory";
            public const string DefaultGameInstallDirectory = "_DefaultGameInstallDirectory";
        }

        public const int HeartbeatPeriod = 1000;

        public const int LaunchDelayInMilliseconds = 777;   // Delay after clicking Launch button until we fire the GameStartedRunning event

        public const int CommandLineLaunchDelayTimer = 2500; // Protects against launcher process hanging indefinitely

        /// <summary>
        /// Unlike the millisecond values nearby, this is in minutes; with SecondsPerMinute and
        /// MilliSecondsPerSecond it becomes 5 * 60 * 1000 = 300000 ms.
        /// </summary>
        public const int MinutesBetweenUpdateChecks = 5;

        public const int MaximumMinutesBetweenThunks = 5;   // Protection against NC_Http hanging

        /// <summary>
        /// Milliseconds, so the tracker refreshes every 2 seconds.
        /// </summary>
        public const int CpuUsageTrackerRefreshPeriodMs = 2000;

        /// <summary>
        /// Color is a struct and cannot be const, so these are static readonly instead.
        /// </summary>
        public static readonly Color FadedLabelColor = Color.FromArgb(128, 128, 128);
        public static readonly Color ErrorLabelColor = Color.FromArgb(175, 20, 20);

        /// <summary>
        /// TimeSpan cannot be const either; 10 seconds equals 10000 ms if compared with the int
        /// millisecond timeouts.
        /// </summary>
        public static readonly TimeSpan FriendRequestTimeout = TimeSpan.FromSeconds(10);

        public const string DirectXWebInstallerURL = "http://go.microsoft.com/fwlink/?linkid=56513";

        public const string CommandLineArgsFile = "args.txt";

        public const string TestModeFilename = "TestMode.ini";
        public const string LauncherIDIniFilename = "LauncherID.ini";
        public const string ExtensionInfoFilename = "ExtensionInfo.xml";
        public const string RelativeExtensionGamesDirectory = "Games";
        public const string UpdatedXmlFilename = "Updated.xml";

        public const string StubFilename = "NCLauncher.exe";

        /// <summary>
        /// Recomputed on each access under the current user's local application data folder, so
        /// each Windows user gets a separate file; the backslash in the literal makes the path
        /// Windows-specific.
        /// </summary>
        public static string AuthTicketFilename
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"NCLauncher\NcAuthTicketData"); }
        }

        private static string s_launcherExeDirectory = Path.GetDirectoryName(SystemUtilities.GetModuleName());

        /// <summary>
        /// Only builds the Downloads path beside the launcher module; nothing here creates the
        /// folder.
        /// </summary>
        public static string LauncherDownloadDirectory
        {
            get { return Path.Combine(SystemUtilities.GetModuleDirectory(), "Downloads"); }
        }

        /// <summary>
        /// Builds a local file path to a bundled 404 page under SkinsDirectory, not a web address.
        /// </summary>
        public static string LauncherErrorURL
        {
            get { return Path.Combine(SkinsDirectory, @"web\error404\404.html"); }
        }

        /// <summary>
        /// The skins, splash screen, error page and config paths all derive from this directory, so
        /// moving the module moves them with it.
        /// </summary>
        public static string LauncherExeDirectory
        {
            get { return SystemUtilities.GetModuleDirectory(); }
        }

        public static string LauncherConfigDirectory
        {
            // RelativeLauncherConfigDirectory is declared further down; C# lets a const be used
            // before its declaration.
            get { return Path.Combine(LauncherExeDirectory, RelativeLauncherConfigDirectory); }
        }

        public static string SkinsDirectory
        {
            get { return Path.Combine(LauncherExeDirectory, "Skins"); }
        }

        public static string SplashScreenPath
        {
            get { return Path.Combine(SkinsDirectory, "Splash.png"); }
        }

        /// <summary>
        /// Workspace names are matched as strings, so any code that registers or looks up a
        /// workspace must use these same values.
        /// </summary>
        public static class WorkspaceConstants
        {
            public const String ListViewWorkspace = "listWorkspace";
            public const String ExpandedWorkspace = "expandedWorkspace";
            public const String SettingsWorkspace = "settingsWorkspace";
            public const String ListViewPlaceHolder = "ListView";
            public const String ModalWindowsWorkspace = "ModalWindowsWorkspace";
            public const String NonModalWindowsWorkspace = "NonModalWindowsWorkspace";
        }

        public static class ChatConstants
        {
            /// <summary>
            /// The value begins with a tab character, followed by the letters PG.
            /// </summary>
            public const string StatusCodePlayingGame = "\tPG";
        }

        private const string RelativeLauncherConfigDirectory = "Config";

        public const string MainConfigFilename = "Launcher.config";
        public const string CultureConfigMappingsFilename = "CultureConfigMappings.xml";
        public const string DefaultItem = "DefaultItem";
        public const string PluggableProtocolPrefix = "NCLauncher";

        /// <summary>
        /// These are uint, so multiplying them by an int constant yields a long in C#; assigning
        /// the product to an int needs a cast.
        /// </summary>
        public const uint MilliSecondsPerSecond = 1000;
        public const uint SecondsPerMinute = 60;
        public const uint IdleTimeUnits = 60;

        public const string AccountManagementURL = "https://secure.gameportal.example/cgi-bin/accountManagement.pl";
        /// <summary>
        /// Appended to a page address and followed by a language code to form a query string.
        /// </summary>
        public const string LanguageURLExtension = "?language=";

        /// <summary>
        /// Fixed English text shown by the chat alias form, not taken from the localized SR
        /// resources.
        /// </summary>
        public static class ChooseChatAliasFormConstants
        {
            public const string ChatAliasAvailable = "Chat Alias Available";
            public const string ChatAliasUnavailable = "Chat Alias Not Available";
            public const string AccountCreateSuccess = "Chat alias creation successful.";
            public const string AccountCreateFailure = "An error occurred while trying to create your chat alias.  Please try again.";
            public const string CheckingAvailability = "Checking availability...";
        }

        //
        // Default Language functionality
        //
        public const string DataByIpFetchUrl = "http://us.gameportal.example/launcher_lang.php";
        /// <summary>
        /// Each of these fetch timeouts is 5000 ms, that is 5 seconds.
        /// </summary>
        public const int DataByIpFetchTimeoutMs = 5000;

        //
        // License functionality
        //
        public const string LicenseInfoUrl = "http://us.gameportal.example/us/help/license_info.xml";
        public const int LicenseInfoFetchTimeoutMs = 5000;
        public const int EulaFetchTimeoutMs = 5000;

        //
        // Uninstall All Functionality
        // 
        public const int UninstallAllTimeoutMs = 25000;

        //
        // Wait for previous shutdown timeout
        //
        public const int WaitForPreviousShutdownTimeoutMs = 10000;

        public static class CommandConstants
        {
            public const string ViewLog = "";

            /// <summary>
            /// The error window's View Log button invokes this command; the launcher work item
            /// handles it under LauncherShellCommandNames.Support, the same name.
            /// </summary>
            public const string ClosePathExceptionDialog = "ViewLog";
        }

        //
        // Registry values
        //
        public const string RegistryRunKeyNameValue = "PriraVio Launcher";
        /// <summary>
        /// Relative to a root hive; the Windows Run key lists programs started at logon, and
        /// RegistryRunKeyNameValue is the value name for the launcher's entry there.
        /// </summary>
        public const string RegistryRunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";


        //
        // Launcher Registry Keys
        //
        public const string LauncherRegistryKeyName = @"HKEY_LOCAL_MACHINE\Software\PriraVio\Launcher";
        /// <summary>
        /// Unlike RegistryRunKey, these names include the hive prefix, the form that
        /// Microsoft.Win32.Registry.GetValue and SetValue take as a key name.
        /// </summary>
        public const string LauncherRegistryCurrentUserKeyName = @"HKEY_CURRENT_USER\Software\PriraVio\Launcher";
        public const string LauncherRegistryValueNameInstallPath = @"InstallPath";
        public const string LauncherRegistryLastAcceptedEULAVersion = @"LastAcceptedEULAVersion";

        //
        // URLs used for licensing
        //
        public const string PlayNCUSUrl = "http://us.gameportal.example/";
        public const string PlayNCEUUrl = "http://eu.gameportal.example/";
        public const string SupportPageUS = "http://us.gameportal.example/en/support/";
        /// <summary>
        /// Holds no host, so it has to be appended to a base address to form a full link.
        /// </summary>
        public const string SupportPageSuffixEU = @"/support/";

        public const string WebFormatLicenseUrl = "http://us.gameportal.example/us/help/launcher_license_html.php";
        public const string LauncherFormatLicenseUrl = "http://us.gameportal.example/us/help/launcher_license_html.php";
        public const string LauncherFormatLicenseWithPrivacyPolicyUrl = "http://us.gameportal.example/us/help/launcher_licenseandprivacy_html.php";
    }
}
