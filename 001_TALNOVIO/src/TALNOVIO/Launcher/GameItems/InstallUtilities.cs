using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Win32;
using Microsoft.Xml.Serialization.GeneratedAssembly;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Settings;
using XmlPreprocess;

namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Implementation of installation-related calls.
    /// </summary>
    public static class InstallUtilities
    {
        #region public methods

        /// <summary>
        /// This will take an <see cref="InstallManifest"/> and perform a string substitution on it to replace
        /// all instances of %InstallDirectory% token with the actual path.  Note that the structure returned
        /// here is a deep copy of the passed in parameter.  If you desired to, you could cache this structure
        /// and get performance gains in your app
        /// </summary>
        /// <param name="manifest">The starting manifest</param>
        /// <param name="installDirectory">The actual directory that we need to substitute for all instances %InstallDirectory%</param>
        /// <returns>A new fully substituted manifest</returns>
        public static InstallManifest PerformTextSubstitutions(InstallManifest manifest, string installDirectory)
        {
            ArgumentValidation.CheckForNullReference(manifest, "manifest");

            XmlSerializerContract XMLcontract = new XmlSerializerContract();
            System.Xml.Serialization.XmlSerializer ser = XMLcontract.GetSerializer(typeof(InstallManifest));

            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                ser.Serialize(sw, manifest);
            }

            // A null installDirectory removes the token instead of replacing it, because
            // StringBuilder.Replace treats a null new value as empty.
            sb.Replace("%InstallDirectory%", System.Security.SecurityElement.Escape(installDirectory));

            using (StringReader sr = new StringReader(sb.ToString()))
            {
                // Reading the substituted text back gives a separate object graph, so the caller's
                // manifest is never changed.
                return (InstallManifest)ser.Deserialize(sr);
            }
        }
        
        public static InstallManifest ReadManifestFromFile(string filename)
        {
            return ReadManifestFromFile(filename, null);
        }
        public static InstallManifest ReadManifestFromFile(string filename, string installDirectory)
        {
            // This rewrites the manifest file itself, so a later read of the same file no longer
            // finds the token.
            if (installDirectory != null)
            {
                // do the string replacement in the outer layer here.
                string fileContent = FileUtilities.ReadTextFile(filename);

                fileContent = fileContent.Replace("%InstallDirectory%", installDirectory);

                FileUtilities.WriteTextFile(filename, fileContent);
            }

            using (MemoryStream m = new MemoryStream())
            {

                    // Make a PropertyBag to store the full EXE file and Directory of the Exe
                    PropertyBag propertyBag = new PropertyBag();

                    // These properties are given the highest precedence in the preprocessor's
                    // property bag, so they are the values it substitutes for these names.
                    propertyBag.Add("_LauncherExe", Program.FullLauncherFilename, PropertyPrecedence.Highest);
                    propertyBag.Add("_LauncherDirectory", Path.GetDirectoryName(Program.FullLauncherFilename), PropertyPrecedence.Highest);
                    propertyBag.Add("_DefaultGameInstallDirectory", LauncherConfigurationManager.LauncherSettings.DefaultGameInstallDirectory, PropertyPrecedence.Highest);

                    XmlPreprocessor.Preprocess(filename, m, propertyBag);

                    // Preprocess leaves the stream at its end; without the rewind Deserialize
                    // would start at the end and find no document.
                    m.Position = 0;

                    // then de-serialize that
                    XmlSerializerContract contract = new XmlSerializerContract();
                    System.Xml.Serialization.XmlSerializer ser = contract.GetSerializer(typeof(InstallManifest));

                    return (InstallManifest)ser.Deserialize(m);
            }

            
        }
        #endregion

        #region Constants
        /// <summary>
        /// Constants for the InstallUtilities.  
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// The first part of the unique ID for shortcuts installed from the launcher that will live
            /// in &lt;HKEY_CURRENT_USER&gt;\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\&lt;GameID&gt;
            /// 
            /// Multiple shortcuts could be installed
            /// </summary>
            public const string ShortcutRegistrySubKeyPrefix = "TALNOVIO-Shortcut";

            /// <summary>
            /// The first part of the unique ID for registry keys installed from the launcher that will live
            /// in &lt;HKEY_CURRENT_USER&gt;\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\&lt;GameID&gt;
            /// 
            /// Multiple registry keys could be installed
            /// </summary>
            public const string RegistryRegistrySubKeyPrefix = "TALNOVIO-RegistryKey";
        }
        #endregion


        #region Shortcut Management

        /// <summary>
        /// The location where shortcuts will be created
        /// </summary>
        public enum ShortcutType
        {
            /// <summary>
            /// Desktop shortcut
            /// </summary>
            Desktop,
            /// <summary>
            /// Shortcut in the start menu
            /// </summary>
            StartMenu
        }

        /// <summary>
        /// The result of calling the <see cref="CreateShortcut"/>
        /// </summary>
        public enum ShortcutCreationResult
        {
            /// <summary>
            /// The shortcut was created successfully
            /// </summary>
            Success,

            /// <summary>
            /// The shortcut was not created successfully because the destination file already exists
            /// </summary>
            ShortcutAlreadyExists,

            /// <summary>
            /// The shortcut was not created successfully for some unspecified reason.
            /// Consult the log for more details.
            /// </summary>
            UnknownError
        }



        /// <summary>
        /// Attempt to automatically get the filename for a shortcut.
        /// </summary>
        /// <param name="game">The game that this shortcut will be for</param>
        /// <param name="shortcutType">The type that where the shortcut will be installed</param>
        /// <returns>An automatically derived filename based upon the game</returns>
        public static string GetShortcutFilename(GameItem game, ShortcutType shortcutType)
        {
            //derive the destination directory from the ShortcutType
            string destinationDirectory;

            switch (shortcutType)
            {
                case ShortcutType.Desktop:
                    destinationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    break;

                case ShortcutType.StartMenu:
                    destinationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
                    // Start menu shortcuts go into a subfolder of Programs, which may not exist
                    // yet; CreateShortcut creates it before saving.
                    destinationDirectory = Path.Combine(destinationDirectory, @"PriraVio\");
                    break;

                default:
                    // Only the two enum members are valid; a value cast from any other integer
                    // lands here.
                    throw new ArgumentException("Invalid shortcut type", "shortcutType");
            }

            //attempt to automatically get the right filename
            string shortcutFilename = StringUtilities.ReplaceIllegalFilenameCharacters(game.DisplayName, '-') + ".lnk";
            string fullOutputFilename = Path.Combine(destinationDirectory, shortcutFilename);

            return fullOutputFilename;
        }

        /// <summary>
        /// Create a shortcut to a game in either the Start Menu (under a category) or on the Desktop.
        /// </summary>
        public static ShortcutCreationResult CreateShortcut(GameItem gameItem, ShortcutType shortcutType)
        {
            Data.Shortcut shortcut = new Data.Shortcut();

            shortcut.ShortcutFilename = GetShortcutFilename(gameItem, shortcutType);

            // The shortcut starts the launcher, not the game, and passes the game ID, so launching
            // always goes through the launcher.
            shortcut.TargetPath = Program.FullLauncherFilename;
            shortcut.Arguments = string.Format("/LaunchGame={0}", gameItem.ID);

            // A custom icon path is taken relative to the launcher's directory. Otherwise the game
            // executable is used, and the ", 0" suffix picks its first icon in the "path, index"
            // form that IconLocation expects.
            if (gameItem.IconLocation != null)
            {
                shortcut.Icon = Path.Combine(TALNOVIO.Launcher.Constants.LauncherExeDirectory, gameItem.IconLocation);
            }
            else
            {
                shortcut.Icon = string.Format("{0}, 0", Path.Combine(gameItem.CurrentInstallDirectory, gameItem.ExecutableFilename));
            }

            shortcut.Description = gameItem.DisplayName;

            // The working directory is the launcher's module directory, not the game's install
            // directory.
            shortcut.WorkingDirectory = SystemUtilities.GetModuleDirectory();

            return CreateShortcut(gameItem, shortcut);
        }

        /// <summary>
        /// Create a shortcut to a game using a shortcut structure.
        /// </summary>
        /// <param name="gameItem">The game to create a shortcut to</param>
        /// <param name="shortcutData"></param>
        /// <returns></returns>
        public static ShortcutCreationResult CreateShortcut(GameItem gameItem, Launcher.Data.Shortcut shortcutData)
        {
            // The not-installed check sits outside the try, so it throws to the caller instead of
            // becoming UnknownError.
            if (!gameItem.IsInstalled)
            {
                throw new ArgumentException("gameItem");
            }
            Logger.LogInformation("Creating shortcut to " + gameItem);

            // An existing file is never overwritten; the caller gets ShortcutAlreadyExists and the
            // file is left as it was.
            if (File.Exists(shortcutData.ShortcutFilename))
            {
                return ShortcutCreationResult.ShortcutAlreadyExists;
            }

            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();

                //use windows scripting host's shortcut interface to create the shortcut
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)(shell.CreateShortcut(shortcutData.ShortcutFilename));
                shortcut.TargetPath = shortcutData.TargetPath;
                shortcut.Arguments = shortcutData.Arguments;
                shortcut.IconLocation = shortcutData.Icon;
                shortcut.Description = shortcutData.Description;
                shortcut.WorkingDirectory = shortcutData.WorkingDirectory;

                // guarantee exist
                string directory = Path.GetDirectoryName(shortcutData.ShortcutFilename);
                // Save needs the containing folder to exist, which is not the case the first time
                // a start menu shortcut is made.
                DirectoryUtilities.GuaranteeDirectoryExists(directory);

                //save the shortcut
                shortcut.Save();

                Logger.LogInformation("Shortcut created: " + shortcutData.ShortcutFilename);

                return ShortcutCreationResult.Success;
            }
            catch (Exception exception)
            {
                // Any failure from the scripting host or the file system is logged and reported
                // only as UnknownError.
                Logger.LogAndSwallowException("Error creating shortcut", exception);
                return ShortcutCreationResult.UnknownError;
            }
        }

        #endregion

        #region Uninstall


        /// <summary>
        /// Deletes the specified shortcut if it exists.  This silently succeeds if it doesn't exist already.
        /// It is okay to call this function even if you don't know whether this game has a desktop shortcut,
        /// because this will do nothing if it doesn't exist already.
        /// </summary>
        /// <param name="gameItem">The game who's shortcut we intend to delete</param>
        /// <param name="shortcutType">Where the shortcut could reside</param>
        public static void DeleteShortcutIfExists(GameItem gameItem, ShortcutType shortcutType)
        {
            if (!gameItem.IsInstalled)
            {
                throw new ArgumentException("gameItem");
            }

            // Only the automatically derived filename is checked. Shortcut names recorded under
            // the uninstall key are not read here.
            string shortcutFilename = GetShortcutFilename(gameItem, shortcutType);

            if (File.Exists(shortcutFilename))
            {
                FileUtilities.ForceDelete(shortcutFilename);
            }
        }


        /// <summary>
        /// The TALNOVIO installations will be in the Uninstall subkey.
        /// </summary>
        /// <param name="createIfDoesntExist">Whether or not to create the key if it doesn't exist yet</param>
        public static RegistryKey GetHKCUUninstallRegistryKey(bool createIfDoesntExist)
        {
            //HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Uninstall\

            if (createIfDoesntExist)
            {
                // CreateSubKey opens the key writable, or creates it. The caller owns the returned
                // key and should dispose it.
                return Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\");
            }
            else
            {
                // OpenSubKey returns null when the key is absent, so callers must handle null in
                // this branch.
                return Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
        }

        /// <summary>
        /// Get the uninstall registry key for an item.
        /// </summary>
        /// <param name="game">The game to uninstall</param>
        /// <param name="createIfDoesntExist">Whether or not to create the key if it doesn't exist yet</param>
        public static RegistryKey GetHKCUUninstallRegistryKey(GameItem game, bool createIfDoesntExist)
        {
            //HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Uninstall\PriraVio-{ID}

            string subkey = GetUninstallRegistrySubKeyName(game.ID);

            RegistryKey key = GetHKCUUninstallRegistryKey(createIfDoesntExist);

            // The parent is null only when it was not found without creating it; the game subkey
            // may still be null from OpenSubKey.
            if (key != null)
            {
                if (createIfDoesntExist)
                {
                    return key.CreateSubKey(subkey);
                }
                else
                {
                    return key.OpenSubKey(subkey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Get the name of the value inside the Uninstall subkey that would reside in
        /// HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Uninstall
        /// </summary>
        /// <param name="gameID">The ID of this game</param>
        /// <returns></returns>
        public static string GetUninstallRegistrySubKeyName(string gameID)
        {
            // The uninstall subkey name is "PriraVio-" followed by the game ID, e.g. ID "42" gives
            // "PriraVio-42".
            return "PriraVio-" + gameID;
        }



        /// <summary>
        /// One running counter is used for all entries, and an entry takes one or two slots. For
        /// example, A without key removal and B with it give RegistryKey0 = A.Key\A.ValueName,
        /// RegistryKey1 = B.Key\B.ValueName and RegistryKey2 = B.Key. A value is always listed
        /// before its own key. Numbering restarts at 0 on each call, and entries must not be null.
        /// </summary>
        private static void WriteRegistryKeyUninstallInfo(RegistryKey uninstallKey, InstallManifestRegistryEntry[] entries)
        {
            int registryKeysInstalled = 0;

            for (int i = 0; i < entries.Length; i++)
            {
                InstallManifestRegistryEntry entry = entries[i];

                //TALNOVIO-RegistryKey<n> = <Key>\<ValueName>
                uninstallKey.SetValue(Constants.RegistryRegistrySubKeyPrefix + (registryKeysInstalled++).ToString(),
                    string.Format(@"{0}\{1}", entry.Key, entry.ValueName));

                if (entry.UninstallKeyAlongWithValue)
                {
                    //TALNOVIO-RegistryKey<n> = <Key>

                    uninstallKey.SetValue(Constants.RegistryRegistrySubKeyPrefix + (registryKeysInstalled++).ToString(),
                        entry.Key);
                }
            }
        }

        /// <summary>
        /// Desktop shortcuts are numbered first and start menu shortcuts continue the same count.
        /// For example, two desktop shortcuts and one start menu shortcut give Shortcut0 and
        /// Shortcut1 for the desktop and Shortcut2 for the start menu. Both arrays must be
        /// non-null.
        /// </summary>
        private static void WriteShortcutUninstallInfo(RegistryKey uninstallKey, InstallManifestShortcuts shortcuts)
        {
            int shortcutsInstalled = 0;

            foreach (Shortcut shortcut in shortcuts.Desktop)
            {
                uninstallKey.SetValue(Constants.ShortcutRegistrySubKeyPrefix + (shortcutsInstalled++).ToString(), 
                    shortcut.ShortcutFilename);
            }

            foreach (Shortcut shortcut in shortcuts.StartMenu)
            {
                uninstallKey.SetValue(Constants.ShortcutRegistrySubKeyPrefix + (shortcutsInstalled++).ToString(),
                    shortcut.ShortcutFilename);
            }
        }

        /// <summary>
        /// Write uninstall information to the registry for the given game and installation info
        /// </summary>
        /// <param name="game">Ah, the game</param>
        /// <param name="manifest"></param>
        public static void WriteUninstallInfo(GameItem game, InstallManifest manifest)
        {
            // The key is created if missing. Every value written below must be non-null, because
            // RegistryKey.SetValue throws on a null value.
            RegistryKey uninstallKey = GetHKCUUninstallRegistryKey(game, true);

            uninstallKey.SetValue("DisplayName", game.DisplayName);
            // DWORD 1 for NoModify and NoRepair tells the Windows programs list to offer only
            // removal for this entry.
            uninstallKey.SetValue("NoModify", 1, RegistryValueKind.DWord);
            uninstallKey.SetValue("NoRepair", 1, RegistryValueKind.DWord);

            uninstallKey.SetValue("DisplayIcon", manifest.UninstallationInfo.DisplayIcon);
            uninstallKey.SetValue("HelpLink", manifest.UninstallationInfo.HelpLink);
            uninstallKey.SetValue("Publisher", manifest.UninstallationInfo.Publisher);
            uninstallKey.SetValue("UninstallString", manifest.UninstallationInfo.UninstallString);
            uninstallKey.SetValue("URLInfoAbout", manifest.UninstallationInfo.URLInfoAbout);

            uninstallKey.SetValue("InstallLocation", game.CurrentInstallDirectory);

            // Registry entries are written before shortcuts, and each list uses its own name
            // prefix and counter, so the two numberings never collide.
            WriteRegistryKeyUninstallInfo(uninstallKey, manifest.RegistryEntries);

            WriteShortcutUninstallInfo(uninstallKey, manifest.Shortcuts);
        }
        #endregion Uninstall
    }
}
