/*
 * GameItem wraps one game entry from the launcher definition (GameEntryType) and its per-user
 * addendum record (GameAddendumEntry), exposes both as properties, and runs a state machine that
 * starts in PreInitializedState. Most addendum-backed setters raise PropertyChanged and then
 * AddendumDataChanged, so listeners see every edit to the per-user data. The
 * CurrentInstallDirectory setter is the main path: it updates LastStartLocation, raises
 * notifications, creates or destroys the patcher, compares the game's registry value with the
 * directory and appends EditReg/DelReg command strings to the static EditRegBootStack, writes
 * language-version ini files for a few IDs, and finally resets the state.
 * ForgetInstallDirectoryWithoutRescanning clears the directory through that setter, then rebuilds
 * the DelReg command list from the configured install search paths.
 */
namespace TALNOVIO.Launcher.GameItems
{
    #region Using directives

    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using TALNOVIO.Logging;
    using TALNOVIO.Downloaders;
    using TALNOVIO.Utilities;

    using TALNOVIO.Launcher;
    using TALNOVIO.Launcher.Data;
    using TALNOVIO.Launcher.Settings;
    using TALNOVIO.Launcher.StateMachine;
    using TALNOVIO.Launcher.Resources;
    using TALNOVIO.Launcher.Services;

    using TALNOVIO.Patcher;

    using System.Windows.Forms;
    using System.Text;
    using TALNOVIO.Launcher.Forms;
    
    #endregion Using directives

    // *****************************
    // Public Class
    // *****************************
    
    #region Public Class: GameItem
    
    public partial class GameItem : LauncherItemBase, IPatchable, IStateMachine, INotifyPropertyChanged, IProgressNotifier, ISynchronizeInvoke
    {
        // *****************************
        // Constructors
        // *****************************

        #region Constructors
        
        public GameItem(
            string definitionFile, 
            GameEntryType gameEntry, 
            LauncherWorkItem workItem, 
            GameAddendumEntry addendumData, 
            ISynchronizeInvoke invokeContext) : base(definitionFile, gameEntry, workItem)
        {
            // Fields are assigned before CreateComponentManager and SetCurrentState run, because
            // those calls and the states they build read this item's data.
            m_invokeContext = invokeContext;
            m_launchedProcesses = new List<Process>();
            m_addendumData = addendumData;
            m_gameData = gameEntry;

            // Updates start at BackgroundHigh; the UpdateDownloadPriority setter later pushes any
            // change on to the patcher when one exists.
            m_updateDownloadPriority = DownloadPriority.BackgroundHigh;

            // Must follow the m_gameData assignment, since CreateComponentManager reads PatchData
            // and GamePatchData, which both return m_gameData.PatchData.
            CreateComponentManager();

            // The item always starts in PreInitializedState; ResetToAppropriateBaseState later
            // checks for this state to choose the flag it passes to PreparingToInstallState.
            SetCurrentState(this, new PreInitializedState(this));
        }

        #endregion
        
        // *****************************
        // Public Static Methods
        // *****************************

        #region Public Static Methods

        public static GameItem Create(
            string definitionFile, 
            GameEntryType gameEntry, 
            LauncherWorkItem workItem, 
            GameAddendumEntry addendumData, 
            ISynchronizeInvoke invokeContext)
        {
            // Plain factory: forwards every argument unchanged to the constructor.
            return new GameItem(
                definitionFile, 
                gameEntry, 
                workItem, 
                addendumData, 
                invokeContext);
        }
        #endregion

        // *****************************
        // Properties
        // *****************************

        #region Properties

        protected GameEntryType GameData
        {
            get
            {
                return m_gameData;
            }
        }

        /// <summary>
        /// Returns the live list created in the constructor, not a copy, so adding or removing
        /// processes here changes what IsRunning and FirstRunningInstance report.
        /// </summary>
        protected List<Process> LaunchedProcesses
        {
            get
            {
                return m_launchedProcesses;
            }
        }

        /// <summary>
        /// Plain flag, false by default; nothing in this file reads it.
        /// </summary>
        public bool ForceLaunch
        {
            get
            {
                return m_bForceRun;
            }
            set
            {
                m_bForceRun = value;
            }
        }
        /// <summary>
        /// Plain flag, true by default; nothing in this file reads it.
        /// </summary>
        public bool DeletePatches
        {
            get
            {
                return m_bDeletePatchesOnLaunch;
            }
            set
            {
                m_bDeletePatchesOnLaunch = value;
            }
        }
        /// <summary>
        /// Stores and returns the caller's array reference as is.
        /// </summary>
        public DownloadablePatchApplicationInfo[] IncrementalPatches
        {
            get
            {
                return m_Incrementalpatches;
            }
            set
            {
                m_Incrementalpatches = value;
            }
        }

        #endregion

        // *****************************
        // IPatchable Implementation
        // *****************************

        #region IPatchable Implementation
        
        protected IPatcher Patcher
        {
            get
            {
                return m_patcher;
            }
        }

        /// <summary>
        /// True when at least one process is in the list; it does not check whether those processes
        /// have exited.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (m_launchedProcesses != null && m_launchedProcesses.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Returns the first entry of the launched-process list, or null when the list is empty.
        /// </summary>
        public System.Diagnostics.Process FirstRunningInstance
        {
            get
            {
                if (m_launchedProcesses != null && m_launchedProcesses.Count > 0)
                {
                    return m_launchedProcesses[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Derived only from the install directory being non-null, so only a null directory means
        /// not installed.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                return (CurrentInstallDirectory != null);
            }
        }

        /// <summary>
        /// True whenever the game entry carries any AuthData element, whatever it contains.
        /// </summary>
        public bool UsesAuthV3
        {
            get
            {
                // Handle legacy V2 tag case.
                return (AuthData != null);
            }
        }

        /// <summary>
        /// In test mode an item shows if it is installable or its setting resolves to "true".
        /// Otherwise a missing setting means show, and a present one must resolve to exactly
        /// "true". Example: no DisplayIfNotInstalled value gives true in normal mode, but in test
        /// mode the result then depends only on IsInstallable.
        /// </summary>
        public bool DisplayIfNotInstalled
        {
            get
            {
                LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;
                if (settings.TestMode)
                {
                    return (IsInstallable || LauncherConfigurationManager.ResolveRegionBasedValue(m_itemData.DisplayIfNotInstalled) == "true");
                }
                else
                {
                    return ((m_itemData.DisplayIfNotInstalled == null) || (LauncherConfigurationManager.ResolveRegionBasedValue(m_itemData.DisplayIfNotInstalled) == "true"));
                }
            }
        }

        /// <summary>
        /// All three conditions must hold; a missing PatchData or InlinePatchData gives false
        /// instead of throwing.
        /// </summary>
        public bool IsPatchable
        {
            get
            {
                return (m_gameData.PatchData != null && 
                        m_gameData.PatchData.InlinePatchData != null && 
                        m_gameData.PatchData.InlinePatchData.SupportsPatch);
            }
        }

        public bool IsPatching
        {
            get
            {
                return m_bPatching;
            }
            set
            {
                m_bPatching = value;
            }
        }

        /// <summary>
        /// Looks up the HKCU uninstall key on every read; UninstallOnDemand throws when this is
        /// false.
        /// </summary>
        public bool CanBeUninstalledThroughLauncher
        {
            get
            {
                RegistryKey uninstallKey = InstallUtilities.GetHKCUUninstallRegistryKey(this, false);
                return (uninstallKey != null);
            }
        }

        /// <summary>
        /// False until a patcher exists, which happens only while the item is installed and
        /// patchable.
        /// </summary>
        public bool IsRepairable
        {
            get
            {
                return ((m_patcher != null) && (m_patcher.SupportsRepair));
            }
        }


        /// <summary>
        /// Setting true logs a DetailsShown metric every time, even if details were already
        /// showing.
        /// </summary>
        public bool IsShowingDetails
        {
            get
            {
                return m_isShowingDetails;
            }
            set
            {
                if (value == true)
                {
                    WorkItem.MetricsLogger.DetailsShown(this.ID);
                }
                m_isShowingDetails = value;
            }
        }

        /// <summary>
        /// Static, so all GameItem instances share one string. The install-directory logic appends
        /// space-separated commands such as EditReg "key" "value" "data" and DelReg "key" to it.
        /// </summary>
        public static string EditRegBootStack
        {
            get { return m_EditRegBootStack; }
            set { m_EditRegBootStack = value; }
        }

        /// <summary>
        /// The field keeps the value even while no patcher exists; the setter copies it to the
        /// patcher only when one is present.
        /// </summary>
        public DownloadPriority UpdateDownloadPriority
        {
            get
            {
                return m_updateDownloadPriority;
            }
            set
            {
                // Locks on the instance, the same monitor that the Synchronized event accessors
                // below use, so field and patcher are updated as one step.
                lock (this)
                {
                    m_updateDownloadPriority = value;

                    if (m_patcher != null) 
                    {
                        m_patcher.UpdateDownloadPriority = value;
                    }
                }
            }
        }
        #endregion

        // *****************************
        // Data Access
        // *****************************

        #region Data Access
        public bool IsInstallable
        {
            get
            {
                // Computed once and cached in m_cachedIsInstallable; later changes to PatchData
                // are not seen. A missing PatchData or InlinePatchData caches false.
                if (m_cachedIsInstallable == null)
                {
                    if (this.PatchData != null && this.PatchData.InlinePatchData != null)
                        m_cachedIsInstallable = this.PatchData.InlinePatchData.SupportsInstall;
                    else
                        m_cachedIsInstallable = false;
                }

                return m_cachedIsInstallable.Value;
            }
        }


        /// <summary>
        /// One-shot flag: the next real change of CurrentInstallDirectory reads it, marks
        /// LastStartLocation as manually removed, and clears it.
        /// </summary>
        public bool RemovedManually
        {
            get
            {
                return m_ManualRemove;
            }
            set
            {
                m_ManualRemove = value;
            }
        }

        /// <summary>
        /// Each URL below is passed through region resolution before it is returned.
        /// </summary>
        public string InstalledUrl
        {
            get
            {
                return LauncherConfigurationManager.ResolveRegionBasedValue(m_gameData.InstalledUrl);
            }
        }

        public string NotInstalledUrl
        {
            get
            {
                return LauncherConfigurationManager.ResolveRegionBasedValue(m_gameData.NotInstalledUrl);
            }
        }

        public string CreateAcctUrl
        {
            get
            {
                return LauncherConfigurationManager.ResolveRegionBasedValue(m_gameData.CreateAcctUrl);
            }
        }

        public string PatchNotesUrl
        {
            get
            {
                return LauncherConfigurationManager.ResolveRegionBasedValue(m_gameData.PatchNotesUrl);
            }
        }

        /// <summary>
        /// Unlike the URLs above, returned raw without region resolution.
        /// </summary>
        public string EULAUrl
        {
            get
            {
                return m_gameData.EULAUrl;
            }
        }

        /// <summary>
        /// Same object as GamePatchData, typed as PatchDataType; GamePatchData exposes the more
        /// specific type that carries ComponentsData.
        /// </summary>
        public PatchDataType PatchData
        {
            get
            {
                return m_gameData.PatchData;
            }
        }
        public GameEntryTypePatchData GamePatchData
        {
            get
            {
                return m_gameData.PatchData;
            }
        }

        public AuthDataType AuthData
        {
            get
            {
                return m_gameData.AuthData;
            }
        }

        public GameEntryTypeInstallData InstallData
        {
            get
            {
                return m_gameData.InstallData;
            }
        }

        public string IconLocation
        {
            get
            {
                return m_gameData.Icon;
            }
        }

        /// <summary>
        /// Returns null when no config file name is set. A rooted or empty name comes back
        /// unchanged. A relative name is searched for first beside the definition file, then in the
        /// patcher config directory.
        /// </summary>
        public string ResolvedProductConfigFilename
        {
            get
            {
                string filename = null;
                if (PatchData != null && PatchData.ProductConfigFilename != null)
                {
                    filename = PatchData.ProductConfigFilename;

                    // Try the some default directories
                    if (!string.IsNullOrEmpty(filename) && !Path.IsPathRooted(filename))
                    {
                        filename = PathUtilities.Search(
                            new string[] 
                            { 
                                Path.GetDirectoryName(DefinitionFile), 
                                LauncherConfigurationManager.PatcherConfigDirectory
                            },
                            filename);
                    }
                }
                return filename;
            }
        }

        /// <summary>
        /// Setting this drives most side effects of the class; see the steps in the setter.
        /// </summary>
        public string CurrentInstallDirectory
        {
            get
            {
                return m_installDirectory;
            }
            protected set
            {
                // The ID is captured once for the per-game string comparisons below.
                string ID2 = ID;
                // An equivalent path causes no notification, patcher change or state reset; only
                // the else-if branch at the end can still run, for an empty value.
                if (!PathUtilities.PathsAreEquivalent(m_installDirectory, value))
                {
                    string oldInstallDirectory = m_installDirectory;
                    // Trim out backslashes if it ends in one, we probably don't want this.
                    if (!string.IsNullOrEmpty(value) && value[value.Length - 1] == '\\')
                    {
                        value = value.Remove(value.Length - 1);
                    }
                    m_installDirectory = value;

                    // Normally the start location follows the new directory. After a manual
                    // removal the flag is cleared and the previous location is only prefixed, e.g.
                    // "C:\G" becomes "ManuallyRemoved::(C:\G"; the new value is not stored.
                    if (m_ManualRemove == false)
                    {
                        LastStartLocation = value;
                    }
                    else
                    {
                        m_ManualRemove = false;
                        LastStartLocation = "ManuallyRemoved::(" + LastStartLocation;
                    }

                    OnPropertyChanged("CurrentInstallDirectory", oldInstallDirectory, this.CurrentInstallDirectory);

                    // IsInstalled is announced only when the change crosses null: old was null
                    // (newly installed) or new is null (removed).
                    if ((oldInstallDirectory == null || m_installDirectory == null))
                    {
                        OnPropertyChanged("IsInstalled");
                    }

                    // The patcher exists only while installed and patchable; otherwise component
                    // necessity is refreshed and the patcher destroyed. This must come before the
                    // version check below, because LocalVersion reads the patcher.
                    if (IsInstalled && IsPatchable)
                    {
                        GuaranteeAppropriatePatcherExists();
                    }
                    else
                    {
                        RefreshComponentNecessity();
                        DestroyPatcher();
                    }
                    
                    string regKey = "";
                    // Returns the full registry key name, starting with its root, and fills regKey
                    // with the value name through the ref argument; both feed Registry.GetValue
                    // below.
                    string sKey = GetSupposidRegKey(ref regKey);
                    try
                    {
                        // While installed and not mid-install, the stored registry value is
                        // compared with the directory, trimmed and case-insensitively. A missing
                        // or different value only appends an EditReg command to the shared stack;
                        // the registry is not written here.
                        if (IsInstalled == true && !IsInstalling && sKey != null)
                        {
                            string sReg = Registry.GetValue(sKey, regKey, null) as string;

                            if (sReg == null)
                            {
                                // For this one ID the expected data is the directory plus the
                                // executable name shown, not the bare directory. Example: value
                                // "C:\G" expects the registry to hold "c:\g\" plus that file name,
                                // lower-cased.
                                if (ID2 == "GuildWars")
                                {
                                    // Logs a built exception for diagnostics without throwing it.
                                    Logger.LogAndSwallowException("~~~~ :: " + value + "\\GW.exe", new Exception(value + "\\GW.exe"));
                                    m_EditRegBootStack = m_EditRegBootStack + "EditReg \"" + sKey + "\" \"" + regKey + "\" \"" + value + "\\GW.exe\" ";
                                }
                                else
                                {
                                    m_EditRegBootStack = m_EditRegBootStack + "EditReg \"" + sKey + "\" \"" + regKey + "\" \"" + value + "\" ";
                                }
                            }
                            else
                            {
                                if (ID2 == "GuildWars")
                                {
                                    if (sReg.ToLower().Trim() != (value.ToLower().Trim() + "\\gw.exe"))
                                    {
                                        Logger.LogAndSwallowException("~~~~ sReg = " + sReg + " :: " + value + "\\GW.exe", new Exception("~~~~" + value + "\\GW.exe"));
                                        m_EditRegBootStack = m_EditRegBootStack + "EditReg \"" + sKey + "\" \"" + regKey + "\" \"" + value + "\\GW.exe\" ";
                                    }
                                }
                                else
                                {
                                    if (sReg.ToLower().Trim() != value.ToLower().Trim())
                                    {
                                        m_EditRegBootStack = m_EditRegBootStack + "EditReg \"" + sKey + "\" \"" + regKey + "\" \"" + value + "\" ";
                                    }
                                }
                            }
                        }
                        else if ((IsInstalled == false && value == null) && sKey != null)
                        {
                            if (SingleInstanceLauncherApp.IsAppAdmin())
                            {
                                RegistryUtilties.DeleteKeyOrValue(sKey + "\\" + regKey);
                            }
                            else
                            {
                                string sReg = Registry.GetValue(sKey, regKey, null) as string;
                                if (sReg != null && sKey.Contains("HKEY_LOCAL_MACHINE"))
                                {
                                    if (!m_EditRegBootStack.Contains("DelReg \"" + sKey + "\" "))
                                        m_EditRegBootStack = m_EditRegBootStack + "DelReg \"" + sKey + "\" ";
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any registry error in the block above is only logged; the setter carries
                        // on with the ini and state steps.
                        Logger.LogError("~~~ Error in GameItem RegEdit Section ~~~");
                    }

                    // Runs only when both the ID and the new directory are non-empty, and only for
                    // the four IDs listed.
                    if (!string.IsNullOrEmpty(this.ID) && !string.IsNullOrEmpty(m_installDirectory))
                    {
                        if (this.ID == "Aion" || this.ID == "AionEU" || this.ID == "Aion(QA)" || this.ID == "AionEU(QA)")
                        {

                            Version V = new Version(1, 5, 0, 0);
                            Version V1 = new Version(1, 5, 0, 5); // changed to 1.5 1.0 was acting odd on first release
                            Version V2 = this.LocalVersion;

                            if (V2 >= V && V2 < V1)
                            {
                                // File.CreateText overwrites an existing file; each file gets a
                                // "[Settings]" line and a Version line with no trailing newline.
                                // Windows accepts the "/" separators in these paths.
                                StreamWriter sw1 = File.CreateText(m_installDirectory + "/L10N/components/en_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/en_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/fr_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/fr_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/de_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/de_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1.Dispose();

                            }
                            else if (V2 == V1)
                            {
                                StreamWriter sw1 = File.CreateText(m_installDirectory + "/L10N/components/en_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=1.0.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/en_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=1.0.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/fr_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/fr_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/de_EU_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1 = File.CreateText(m_installDirectory + "/L10N/components/de_NA_lang_version.ini");
                                sw1.WriteLine("[Settings]");
                                sw1.Write("Version=0.5.0.0");
                                sw1.Close();

                                sw1.Dispose();
                            }

                        }

                    }


                    // The field is initialised true and never changed in this file, so a real
                    // directory change normally re-selects the base state.
                    if (m_resetStateWhenCurrentInstallDirectoryChanges)
                    {
                        ResetToAppropriateBaseState();
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    string regKey = "";
                    string sKey = GetSupposidRegKey(ref regKey);

                    string sReg = Registry.GetValue(sKey, regKey, null) as string;
                    if (sReg != null && sKey.Contains("HKEY_LOCAL_MACHINE"))
                    {
                        if (SingleInstanceLauncherApp.IsAppAdmin())
                        {
                            // Strips the root name so the path is relative to LocalMachine, e.g.
                            // "HKEY_LOCAL_MACHINE\SOFTWARE\X" becomes "SOFTWARE\X".
                            string sKeyNoHKEY = sKey.Remove(0, sKey.IndexOf('\\') + 1);
                            Registry.LocalMachine.DeleteSubKeyTree(sKeyNoHKEY);
                        }
                        else
                        {
                            // A non-admin process still tries the delete, ignores any failure, and
                            // also queues the DelReg command once.
                            try
                            {
                                string sKeyNoHKEY = sKey.Remove(0, sKey.IndexOf('\\') + 1);
                                Registry.LocalMachine.DeleteSubKeyTree(sKeyNoHKEY);
                            }
                            catch { }

                            if (!m_EditRegBootStack.Contains("DelReg \"" + sKey + "\" "))
                                m_EditRegBootStack = m_EditRegBootStack + "DelReg \"" + sKey + "\" ";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the state from install flags. Installed and mid-install goes to
        /// PreparingToInstall. Installed and patchable goes to ReadyToCheckForUpdates. Installed
        /// but not patchable goes to ReadyToPlay. Not installed goes to NotInstalled.
        /// </summary>
        private void ResetToAppropriateBaseState()
        {
            if (IsInstalled)
            {
                if (IsInstalling)
                {
                    // The flag passed on is false only while the item is still in its constructor
                    // state, e.g. when a directory is set before any other transition.
                    bool noPriorLocationInAddendum = (this.CurrentState is PreInitializedState);
                    SetCurrentState(this, new PreparingToInstallState(this, !noPriorLocationInAddendum));
                }
                else 
                {
                    if (IsPatchable)
                    {
                        SetCurrentState(this, new ReadyToCheckForUpdatesState(this));
                    }
                    else
                    {
                        SetCurrentState(this, new ReadyToPlayState(this));
                    }
                }
            }
            else
            {
                SetCurrentState(this, new NotInstalledState(this));
            }

        }

        /// <summary>
        /// This can be null to signify a null date.
        /// </summary>
        public DateTime? LastUpdatedDate
        {
            // The getter returns null whenever the Specified flag is false, whatever date is
            // stored; the same pattern holds for the three dates below.
            get
            {
                if (m_addendumData.LastUpdatedDateSpecified)
                {
                    return m_addendumData.LastUpdatedDate;
                }
                return null;
            }
            set
            {
                // Null is stored as DateTime.MinValue with Specified false. Both events fire even
                // when the value did not change.
                if (value.HasValue)
                {
                    m_addendumData.LastUpdatedDate = value.Value;
                }
                else
                {
                    m_addendumData.LastUpdatedDate = DateTime.MinValue;
                }
                m_addendumData.LastUpdatedDateSpecified = value.HasValue;

                OnPropertyChanged("LastUpdatedDate");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// This can be null to signify a null date.
        /// </summary>
        public DateTime? LastSelectedDate
        {
            get
            {
                if (m_addendumData.LastSelectedDateSpecified)
                {
                    return m_addendumData.LastSelectedDate;
                }
                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    m_addendumData.LastSelectedDate = value.Value;
                }
                else
                {
                    m_addendumData.LastSelectedDate = DateTime.MinValue;
                }
                m_addendumData.LastSelectedDateSpecified = value.HasValue;

                OnPropertyChanged("LastSelectedDate");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// This can be null to signify a null date.
        /// </summary>
        public DateTime? LastViewedPatchNotesDate
        {
            get
            {
                if (m_addendumData.LastViewedPatchNotesDateSpecified)
                {
                    return m_addendumData.LastViewedPatchNotesDate;
                }
                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    m_addendumData.LastViewedPatchNotesDate = value.Value;
                }
                else
                {
                    m_addendumData.LastViewedPatchNotesDate = DateTime.MinValue;
                }
                m_addendumData.LastViewedPatchNotesDateSpecified = value.HasValue;

                OnPropertyChanged("LastViewedPatchNotesDate");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// This can be null to signify a null date.
        /// </summary>
        public DateTime? LastPlayedDate
        {
            get
            {
                if (m_addendumData.LastPlayedDateSpecified)
                {
                    return m_addendumData.LastPlayedDate;
                }
                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    m_addendumData.LastPlayedDate = value.Value;
                }
                else
                {
                    m_addendumData.LastPlayedDate = DateTime.MinValue;
                }
                m_addendumData.LastPlayedDateSpecified = value.HasValue;

                OnPropertyChanged("LastPlayedDate");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// Stored in the addendum; note that the change notification uses the name
        /// "InstallingGame", so listeners must match that string.
        /// </summary>
        public bool IsInstalling
        {
            get
            {
                return m_addendumData.InstallingGame;
            }
            set
            {
                m_addendumData.InstallingGame = value;
                OnPropertyChanged("InstallingGame");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// Null when there is no patcher or the item is not installed; the ini-writing step in
        /// CurrentInstallDirectory relies on this value.
        /// </summary>
        public Version LocalVersion
        {
            get
            {
                if (m_patcher != null && IsInstalled)
                {
                    return m_patcher.LocalProductVersion;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the patcher's cached server version, without querying it afresh; null under the
        /// same conditions as LocalVersion.
        /// </summary>
        public Version ServerVersion
        {
            get
            {
                if (m_patcher != null && IsInstalled)
                {
                    return m_patcher.CachedCurrentProductVersion;
                }
                return null;
            }
        }

        public string ExecutableFilename
        {
            get
            {
                return m_gameData.Exe;
            }
        }

        public string ExecutableLaunchFilename
        {
            get
            {
                return m_gameData.ExeLaunch;
            }
        }
        
        public bool UseOnlineArguments
        {
            get
            {
                return m_gameData.OnlineArguments;
            }
        }

        public bool UseLanguageSelection 
        {
            get
            {
                return m_gameData.LanguageSelection;
            }
        }

        public bool CanBeSwitchedTo
        {
            get
            {
                return m_gameData.CanBeSwitchedTo;
            }
        }

        public bool CanRunMultipleInstances
        {
            get
            {
                return m_gameData.CanRunMultipleInstances;
            }
        }

        /// <summary>
        /// Setting this always raises both events, even if the value is unchanged; the comparison
        /// only skips the assignment.
        /// </summary>
        public string LastStartLocation
        {
            get
            {
                return m_addendumData.LastStartLocation;
            }
            protected set
            {
                if (m_addendumData.LastStartLocation != value)
                {
                    m_addendumData.LastStartLocation = value;
                }
                OnPropertyChanged("LastStartLocation");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// Replacing the whole record makes every addendum-backed property, such as the dates and
        /// IsInstalling, read from the new object.
        /// </summary>
        public GameAddendumEntry AddendumData
        {
            get
            {
                return m_addendumData;
            }
            set
            {
                m_addendumData = value;
                OnPropertyChanged("AddendumData");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// Normalised on set: "none" becomes a single space, an empty string becomes null, and any
        /// other value, or null, is kept as given.
        /// </summary>
        public string StubGameArguments
        {
            get
            {
                return m_stubGameArguments;
            }
            set
            {
                m_stubGameArguments = value;

                if (m_stubGameArguments != null)
                {
                    if (m_stubGameArguments == "none")
                    {
                        m_stubGameArguments = " ";
                    }
                    else if (m_stubGameArguments == string.Empty)
                    {
                        m_stubGameArguments = null;
                    }
                }
            }
        }

        public bool RequiresLauncherIDIni
        {
            get
            {
                return m_gameData.RequiresLauncherIDIni;
            }
        }

        public string PermanentGameArguments
        {
            get
            {
                return m_gameData.ExeArguments;
            }
        }

        public string UserGameArguments
        {
            get
            {
                return m_addendumData.UserGameArguments;
            }
            set
            {
                m_addendumData.UserGameArguments = value;
                OnPropertyChanged("UserGameArguments");
                OnAddendumDataChanged();
            }
        }

        /// <summary>
        /// Returns DateTime.MaxValue when no patcher exists, so an uninstalled or unpatchable item
        /// never looks overdue for a check.
        /// </summary>
        public DateTime TimeLastCheckedForUpdates
        {
            get
            {
                if (m_patcher != null)
                {
                    return m_patcher.LastCheckForPatches;
                }
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Set once in the constructor; every definition-backed property reads through it.
        /// </summary>
        private GameEntryType m_gameData;
        private List<Process>  m_launchedProcesses;
      private bool m_bForceRun = false;
      private bool m_bDeletePatchesOnLaunch = true;
      private bool m_bPatching = false;
      private DownloadablePatchApplicationInfo[] m_Incrementalpatches;

        /// <summary>
        /// Protected, so subclasses can write it directly, bypassing all the side effects of the
        /// CurrentInstallDirectory setter.
        /// </summary>
        protected string m_installDirectory;
        protected bool  m_isInstalled;

        protected GameAddendumEntry m_addendumData;

        private DownloadPriority m_updateDownloadPriority;

        private IPatcher m_patcher;

        /// <summary>
        /// Null means IsInstallable has not been computed yet.
        /// </summary>
        private bool? m_cachedIsInstallable = null;
        private bool m_resetStateWhenCurrentInstallDirectoryChanges = true;
        #endregion
        
        // *****************************
        // Events
        // *****************************

        #region Events

        // Thread Safe Multicast Event Handler, backed by an Event Subscriber List.
        public event GameProcessEventHandler ProcessStarted 
        {
            // MethodImplOptions.Synchronized on an instance accessor locks on this, so subscribing
            // and unsubscribing are serialized with each other and with UpdateDownloadPriority.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ProcessStarted += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ProcessStarted -= value;
            }
        }

        // Thread Safe Multicast Event Handler, backed by an Event Subscriber List.
        public event GameProcessEventHandler ProcessExited 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ProcessExited += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ProcessExited -= value;
            }
        }

        // Thread Safe Multicast Event Handler, backed by an Event Subscriber List.
        public event EventHandler AddendumDataChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_AddendumDataChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_AddendumDataChanged -= value;
            }
        }

        #endregion

        #region Private Fields
        
        /// <summary>
        /// Backing delegates for the custom events above; they are null while there are no
        /// subscribers.
        /// </summary>
        private GameProcessEventHandler m_ProcessStarted; 
        private GameProcessEventHandler m_ProcessExited; 
        private EventHandler            m_AddendumDataChanged;

        #endregion Private Fields

        #region Components

        /// <summary>
        /// A manager is built only when the patch data has a components section; otherwise
        /// m_componentManager stays null and the component members below return false or null.
        /// </summary>
        private void CreateComponentManager()
        {
            if (this.PatchData != null && GamePatchData.ComponentsData != null)
            {
                m_componentManager = new PatchableComponentsManager(this, GamePatchData.ComponentsData);
            }
        }

        /// <summary>
        /// Returns the manager's result, or false when there is no manager.
        /// </summary>
        private bool RefreshComponentNecessity()
        {
            if (m_componentManager != null)
            {
                return m_componentManager.RefreshComponentNecessity();
            }

            return false;
        }

        /// <summary>
        /// Returns null, not an empty array, when the game defines no components.
        /// </summary>
        public PatchableComponent[] PatchableComponents
        {
            get
            {
                if (m_componentManager != null)
                {
                    return m_componentManager.PatchableComponents;
                }
                return null;
            }
        }

        private PatchableComponentsManager m_componentManager;

        #endregion Components

        /// <summary>
        /// Same as the three-argument overload with no ini creation and a strict launcher-ID check.
        /// </summary>
        public bool IsInstalledInDirectory(string directory)
        {
            return IsInstalledInDirectory(directory, false);
        }

        public bool IsInstalledInDirectory(string directory, bool createLauncherIDIniFileIfNecessary)
        {
            return IsInstalledInDirectory(directory, createLauncherIDIniFileIfNecessary, true);
        }
        /// <summary>
        /// For installable games a matching ID in the launcher ini wins. When asked, an ini is
        /// created and the answer is true without checking the exe. A required but mismatched ini
        /// under the strict check gives false. Every other case, including non-installable games,
        /// falls through to the exe check.
        /// </summary>
        public bool IsInstalledInDirectory(string directory, bool createLauncherIDIniFileIfNecessary, bool requireProperLauncherID)
        {
            if (IsInstallable)
            {
                string containedID = GetGameIDFromLauncherIni(directory);
                bool gameIDMatches = (this.ID == containedID);
                if (gameIDMatches)
                    return true;

                if (createLauncherIDIniFileIfNecessary)
                {
                    CreateLauncherIDIniFile(directory);
                    return true;
                }
                else if (m_gameData.RequiresLauncherIDIni)
                {
                    if (requireProperLauncherID)
                    {
                        return false;
                    }
                }
            }

            // If Exe is a rooted path, Path.Combine returns it unchanged and the directory is
            // ignored.
            bool test = File.Exists(Path.Combine(directory, m_gameData.Exe));
            return test;
        }

        /// <summary>
        /// Defaults to showing the access prompts and deleting the game's key through
        /// NCAccessDeleteRegKey.
        /// </summary>
        public void ForgetInstallDirectoryWithoutRescanning()
        {
            ForgetInstallDirectoryWithoutRescanning(true);
        }

        public void ForgetInstallDirectoryWithoutRescanning(bool callNCAccess)
        {
            // Going through the setter first runs all its side effects, including the patcher
            // teardown, registry queueing and state reset to NotInstalled.
            CurrentInstallDirectory = null;

            string regKey = "";
            string sKeyToKill = GetSupposidRegKey(ref regKey);


            // Cleared after the setter ran, so commands that call queued are dropped. The field is
            // static, so commands from other items are dropped too.
            m_EditRegBootStack = "";
            if (m_gameData != null && m_gameData.InstallSearchPaths != null)
            {

                // Just DELETE the keys. We have no way to set it to an authentic "not really here" state.
                List<string> delRegs = new List<string>();
                // Each InstallPathKey whose registry value currently reads as a string yields a
                // DelReg for its key, with "\" plus the value name removed. Example:
                // "HKLM\SOFTWARE\X\Path" with regKey "Path" becomes "HKLM\SOFTWARE\X".
                foreach (var iter in m_gameData.InstallSearchPaths.Items)
                {
                    var regpath = iter as InstallPathKey;
                    if (regpath != null)
                    {
                        var pathVal = RegistryUtilties.GetSubKeyFieldValue(regpath.Key);
                        var pathString = pathVal as string;
                        if (pathString != null)
                        {
                            string regpathString = regpath.Key;

                            if (regpathString.Contains("\\" + regKey))
                            {
                                regpathString = regpathString.Replace("\\" + regKey, "");
                            }

                            delRegs.Add("DelReg \"" + regpathString + "\" ");
                        }
                    }
                }

                // for Lineage block add...

                if (this.ID == "Lineage1")
                {
                    // A 32-bit process on a 32-bit OS uses the plain SOFTWARE paths. A 32-bit
                    // process on a 64-bit OS, or a 64-bit process, uses the Wow6432Node paths.
                    if (IntPtr.Size * 8 == 32 && !SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
                    {
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\TALNOVIO Soft\\Lineage\" ");
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\WelveLio\\Lineage\" ");
                    }
                    else
                    {
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\TALNOVIO Soft\\Lineage\" ");
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\WelveLio\\Lineage\" ");
                    }
                }

                if (this.ID == "Lineage2")
                {
                    if (IntPtr.Size * 8 == 32 && !SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor()) 
                    {
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\PriraVio\\L2Client_us\" ");
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\PriraVio\\Lineage2\" ");
                    }
                    else
                        {
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\PriraVio\\L2Client_us\" ");
                        delRegs.Add("DelReg \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\PriraVio\\Lineage2\" ");
                    }
                }

                // The HKCU uninstall key, if present, is queued by its full name.
                RegistryKey uninstallKey = InstallUtilities.GetHKCUUninstallRegistryKey(this, false);
                if (uninstallKey != null)
                {
                    delRegs.Add("DelReg \"" + uninstallKey.Name + "\" ");
                }


                // Delete only the Key/Value that DEL args had.  The rest are user settings?
                if (delRegs.Count > 0)
                {

                    // Each command is stripped back to its key path, e.g. 'DelReg "HKLM\X" '
                    // becomes "HKLM\X". Only keys that open are appended to
                    // RegistryUtilties.ExtraDELRegArgs, so keys that no longer exist are skipped.
                    foreach (string str in delRegs)
                    {
                        string newstr = str.Replace("DelReg", "");
                        newstr = newstr.Replace("\"", "").Trim();

                        RegistryKey rKey = RegistryUtilties.OpenSubKey(newstr);

                        if (rKey != null)
                            RegistryUtilties.ExtraDELRegArgs += str;
                    }
                }
            }
            // Check the game's sKey and keep track to edit/create/delete the reg
            if (sKeyToKill != null)
            {
                // With prompts enabled, the game's key is deleted through NCAccessDeleteRegKey.
                // Otherwise the collected extra commands move into the boot stack along with a
                // DelReg for the game's key.
                if (callNCAccess)
                {

                    // Rovolved issue for Vista...
                    if (SystemUtilities.IsOSVista() && !SingleInstanceLauncherApp.IsUserAdmin() &&
                        SystemUtilities.GetElevationType() == SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault)
                    {
                        LauncherMessageBoxForm launcherMessageBoxForm = new LauncherMessageBoxForm(
                            LocalizedStrings.GetString("NCAccess_VistaNoUACDesc"),
                            LocalizedStrings.GetString("NCAccess_VistaNoUACTitle"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        launcherMessageBoxForm.TopMost = true;
                        // ShowDialog blocks until the user closes the box; a form shown this way
                        // is not disposed on close, hence the explicit Dispose.
                        launcherMessageBoxForm.ShowDialog();
                        launcherMessageBoxForm.Dispose();
                    }
                    else if (SingleInstanceLauncherApp.IsUserAdmin() == false)
                    {
                        LauncherMessageBoxForm launcherMessageBoxForm = new LauncherMessageBoxForm(
                            LocalizedStrings.GetString("NCAccessPopup_UninstallDesc"),
                            LocalizedStrings.GetString("NCAccessPopup_Title"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        launcherMessageBoxForm.TopMost = true;
                        launcherMessageBoxForm.ShowDialog();
                        launcherMessageBoxForm.Dispose();
                    }
                    RegistryUtilties.NCAccessDeleteRegKey(sKeyToKill);
                }

                else
                {
                    // ExtraDELRegArgs is handed over and reset only in this branch; in the prompt
                    // branch it keeps its accumulated commands.
                    m_EditRegBootStack = RegistryUtilties.ExtraDELRegArgs;
                    RegistryUtilties.ExtraDELRegArgs = "";
                    RegistryUtilties.checkRegKeyName(ref sKeyToKill);

                    m_EditRegBootStack = m_EditRegBootStack + " DelReg \"" + sKeyToKill + "\" ";
                }
            }

        }

        /// <summary>
        /// Throws InvalidOperationException when there is no HKCU uninstall key; otherwise it only
        /// switches to UninstallingState and passes the folder-deletion choice on.
        /// </summary>
        public void UninstallOnDemand(bool deleteFolderContents)
        {
            if (!CanBeUninstalledThroughLauncher)
            {
                throw new InvalidOperationException();
            }

            SetCurrentState(this, new UninstallingState(this, deleteFolderContents));
        }

        private bool m_isShowingDetails;
        /// <summary>
        /// Consumed and reset by the CurrentInstallDirectory setter; see RemovedManually.
        /// </summary>
        private bool m_ManualRemove;

        /// <summary>
        /// Holds the normalised value from StubGameArguments: null, a single space, or the caller's
        /// text.
        /// </summary>
        protected string m_stubGameArguments;

        private ISynchronizeInvoke m_invokeContext;
        private IState m_currentState;
        private Boolean m_isFiringStateChangedEvent = false;
        private PropertyChangedEventHandler  m_ProperyChanged = null;
        private StateMachineStateChangedEventHandler m_StateChanged = null;
        private IProgressNotifier m_mirroredProgressNotifier;
        private ProgressEventHandler m_statusText = null;
        private ProgressEventHandler m_progressMaximum = null;
        private ProgressEventHandler m_progressValue = null;
    }
    #endregion Public class: GameItem
}
