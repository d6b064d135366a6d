/*
 * Performs a local install. It writes the launcher ID file, confirms the install directory, and
 * records uninstall information, shortcuts and registry values. It then has the game's patcher
 * bring the files up to the latest version. Enter does this synchronous part with WOW64 file
 * system redirection turned off on Vista or later. Any failure there ends either in an error state
 * that can finish the install or, when no install directory is known, in NotInstalledState plus a
 * message box. m_patcher_Completed ends the asynchronous part and picks the ready-to-play,
 * update-check, uninstall or error state. Without admin rights, registry values are first
 * collected into one shared argument string and later written in a single elevated call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.Forms;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem
    {
        /// <summary>
        /// The state used while copying local files and creating the registry entries.
        /// </summary>
        public class InstallingState : LaunchableState, ICanCancelInstallState
        {

            /// <summary>
            /// Supplies the registry entries, shortcuts and uninstall data used during Enter.
            /// </summary>
            InstallManifest m_installManifest;
            string m_installationDirectory;
            bool m_shouldInstallStartMenuShortcut;
            bool m_shouldInstallDesktopShortcut;
            /// <summary>
            /// Passed to ErrorStateNeedsToFinishInstall when Enter fails. Failures after the
            /// patcher finishes always pass true instead.
            /// </summary>
            bool m_userInitiated;

            /// <summary>
            /// Set in Enter and cleared to null once the patcher completes. After completion,
            /// ForceUninstall and StopListeningToPatcherEvents therefore see null.
            /// </summary>
            TALNOVIO.Patcher.IPatcher m_patcher;

            public override ResourceLoad CPULoad
            {
                get
                {
                    // Both CPU and bandwidth load report High for the whole state.
                    return ResourceLoad.High;
                }
            }

            public override ResourceLoad BandwidthLoad
            {
                get
                {
                    return ResourceLoad.High;
                }
            }

            public InstallingState(GameItem parent,
                InstallManifest installManifest,
                string installationDirectory,
                bool shouldInstallStartMenuShortcut,
                bool shouldInstallDesktopShortcut,
                bool userInitiated)
                : base(parent)
            {
                m_installManifest = installManifest;
                m_installationDirectory = installationDirectory;
                m_shouldInstallStartMenuShortcut = shouldInstallStartMenuShortcut;
                m_shouldInstallDesktopShortcut = shouldInstallDesktopShortcut;
                m_userInitiated = userInitiated;
            }

            #region impl GameItemState methods and properties

            public override Status StateStatus
            {
                get { return Status.Processing; }
            }

            public override string StateText
            {
                get { return SR.InstallingStateText; }
            }

            #endregion

            public override Command[] GetValidCommands()
            {
                return new List<Command>
                {
                    GetLaunchCommand(SR.CommandLaunch),
                    new RequestCancelInstallProductCommand(this),
                }.ToArray();
            }

            public override void Enter()
            {
                // Holds the redirection state saved by the disable call and handed back to the
                // revert call in finally. This restores redirection even when Enter fails.
                IntPtr wow64State = IntPtr.Zero;
                try
                {

                    base.Enter();

                    // Redirection is toggled only on Vista or later. On older systems both the
                    // disable and revert calls are skipped.
                    if (SystemUtilities.IsVistaOrBetter())
                        SingleInstanceLauncherApp.Wow64DisableWow64FsRedirection(ref wow64State);

                    try
                    {
                        // If IsInstalling is still true on entry, an earlier install did not
                        // finish, so this run is logged as a resume rather than a start.
                        if (ParentGame.IsInstalling)
                        {
                            ParentGame.WorkItem.MetricsLogger.InstallResumed(ParentGame.ID);
                        }
                        else
                        {
                            ParentGame.WorkItem.MetricsLogger.InstallStarted(ParentGame.ID);
                        }
                        // Set before any file or registry work, so an interrupted install is
                        // recognised the next time this state is entered.
                        ParentGame.IsInstalling = true;
                        // The file doesn't exist, create it in the location where the files will be moved
                        if (!SingleInstanceLauncherApp.IsAppAdmin())
                            AddRegistryInfoToAccess();

                        // Written before SearchForInstallDirectory, which must then report this
                        // same directory as the current install directory.
                        ParentGame.CreateLauncherIDIniFile(m_installationDirectory);
                    }
                    catch (Exception e)
                    {
                        // Any failure in this block, including the non-admin registry step, is
                        // rethrown with the launcher ID file message and the cause as the inner
                        // exception.
                        throw new Exception(SR.ExceptionCouldntCreateLauncherIDFile(m_installationDirectory), e);
                    }

                    ParentGame.SearchForInstallDirectory(m_installationDirectory, false);
                    // If CurrentInstallDirectory does not match the requested directory after the
                    // search, the install stops here with an exception handled by the catch below.
                    if (!PathUtilities.PathsAreEquivalent(m_installationDirectory, ParentGame.CurrentInstallDirectory))
                    {
                        throw new Exception(SR.ExceptionInstallOnDemandFailure(ParentGame.ID, m_installationDirectory));
                    }

                    WriteUninstallInfo();

                    CreateShortcuts(m_shouldInstallDesktopShortcut, m_shouldInstallStartMenuShortcut);
                    // Must follow AddRegistryInfoToAccess, because for a non-admin user it writes
                    // the arguments collected there.
                    CreateRegistryEntries();

                    // A patcher is created only when the game has none yet; an existing one is
                    // reused.
                    if (ParentGame.Patcher == null)
                    {
                        ParentGame.GuaranteeAppropriatePatcherExists();
                    }

                    m_patcher = ParentGame.Patcher;
                    ParentGame.MirroredProgressNotifier = m_patcher;

                    // if there are patches partially downloaded / partially applied, we may be resuming
                    if (m_patcher.CheckForInterruptedPatches() != null)
                    {
                        // Leftover partial patch work is cancelled rather than resumed before the
                        // update to latest starts.
                        m_patcher.CancelInterruptedPatches();
                    }

                    // Handlers are attached before BeginUpdateToLatest so that the completion
                    // reaches m_patcher_Completed.
                    StartListeningToPatcherEvents();
                    m_patcher.BeginUpdateToLatest();

                    // Tell other instances of the Launcher to refresh
                    ParentGame.WorkItem.RefreshCurrentItem();
                }
                catch (Exception e)
                {
                    // A known install directory means files may already be on disk, so the game
                    // moves to an error state that can finish the install. Otherwise it returns to
                    // NotInstalledState and the error is shown in a message box.
                    if (!string.IsNullOrEmpty(ParentGame.CurrentInstallDirectory))
                    {
                        ParentGame.SetCurrentState(this,
                            new ErrorStateNeedsToFinishInstall(ParentGame, e, m_userInitiated));
                    }
                    else
                    {
                        ParentGame.SetCurrentState(this,
                            new NotInstalledState(ParentGame));

                        LauncherMessageBox.Show(
                            SR.ErrorInstallingGame(
                                ParentGame.DisplayName,
                                LauncherErrorUtilities.GetExceptionString(e, false)),
                                SR.GenericErrorWindowTitle,
                                MessageBoxButtons.OK);
                    }
                }
                finally
                {
                    if (SystemUtilities.IsVistaOrBetter())
                        SingleInstanceLauncherApp.Wow64RevertWow64FsRedirection(wow64State);
                }
            }

            private void StartListeningToPatcherEvents()
            {
                this.m_patcher.IsCancelAllowedChanged += new EventHandler(m_patcher_IsCancelAllowedChanged);
                this.m_patcher.Completed += new AsyncOperationCompletedEventHandler(m_patcher_Completed);
            }

            private void StopListeningToPatcherEvents()
            {
                // Guarded because m_patcher_Completed sets the field to null. Removing handlers
                // through new delegate instances works because delegate equality compares target
                // and method.
                if (m_patcher != null)
                {
                    this.m_patcher.IsCancelAllowedChanged -= new EventHandler(m_patcher_IsCancelAllowedChanged);
                    this.m_patcher.Completed -= new AsyncOperationCompletedEventHandler(m_patcher_Completed);
                }
            }

            void m_patcher_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                try
                {
                    // Detached first so that this handler runs only once for this install.
                    m_patcher.Completed -= new AsyncOperationCompletedEventHandler(m_patcher_Completed);

                    // While the work item is terminating, no state change is made, but the finally
                    // block still clears the progress mirror and the patcher field.
                    if (!ParentGame.WorkItem.WorkItemTerminating)
                    {
                        // Okay to modify state
                        if (args.Cancelled)
                        {
                            ParentGame.IsInstalling = false;
                            ParentGame.WorkItem.MetricsLogger.InstallCancelled(ParentGame.ID);
                            // Calls the inherited ForceUninstall rather than the override below,
                            // which only cancels a busy patcher.
                            base.ForceUninstall();
                        }
                        else
                        {
                            if (args.Error != null)
                            {
                                // Rethrown so that the catch below logs it and moves to
                                // ErrorStateNeedsToFinishInstall.
                                throw args.Error;
                            }

                            // A patchable game still compares versions. Equal local and server
                            // versions go straight to ReadyToPlayPatchableState, and any
                            // difference goes to CheckingForUpdatesState with false.
                            if (ParentGame.IsPatchable)
                            {
                                ParentGame.WorkItem.MetricsLogger.InstallFinished(ParentGame.ID);
                                ParentGame.IsInstalling = false;

                                if (ParentGame.LocalVersion == ParentGame.ServerVersion)
                                {
                                    ParentGame.SetCurrentState(this,
                                        new ReadyToPlayPatchableState(ParentGame));
                                }
                                else
                                {
                                    ParentGame.SetCurrentState(this,
                                        new CheckingForUpdatesState(ParentGame, false));
                                }
                            }
                            else
                            {
                                // No File manifest to work on, no patches to check / download.
                                ParentGame.IsInstalling = false;
                                ParentGame.WorkItem.MetricsLogger.InstallFinished(ParentGame.ID);
                                ParentGame.SetCurrentState(this,
                                    new ReadyToPlayState(ParentGame));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every failure here, including the patcher's own error, ends in
                    // ErrorStateNeedsToFinishInstall with the flag set to true, whatever
                    // m_userInitiated holds.
                    Logger.LogAndSwallowException("Error occurred while installing: ", e);
                    ParentGame.WorkItem.MetricsLogger.InstallError(ParentGame.ID, e.Message);
                    ParentGame.SetCurrentState(this, new ErrorStateNeedsToFinishInstall(ParentGame, e, true));
                }
                finally
                {
                    // Runs on every path, so after completion the state holds no patcher and
                    // ForceUninstall returns Failure.
                    ParentGame.MirroredProgressNotifier = null;
                    m_patcher = null;
                }
            }

            void m_patcher_IsCancelAllowedChanged(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// For non-admin users, appends one EditReg group per manifest entry, in manifest
            /// order, to the shared SystemUtilities.AdditionalNCAccessArguments string.
            /// CreateRegistryEntries later passes that string to a single NCAccessEditReg call and
            /// resets it.
            /// </summary>
            private void AddRegistryInfoToAccess()
            {
                if (m_installManifest.RegistryEntries != null)
                {
                    foreach (InstallManifestRegistryEntry entry in m_installManifest.RegistryEntries)
                    {
                        string keyname = entry.Key;
                        // The key name may be rewritten by reference. The adjusted name is used
                        // both in the argument and in the registry lookup.
                        RegistryUtilties.checkRegKeyName(ref keyname);

                        String setString = SystemUtilities.AdditionalNCAccessArguments;
                        // Each group reads EditReg followed by the key, value name and value.
                        // Every part is quoted by QuoteArgument, so spaces and quotes stay inside
                        // one argument.
                        SystemUtilities.AdditionalNCAccessArguments = setString + " EditReg " + QuoteArgument(keyname) + " " + QuoteArgument(entry.ValueName) + " " + QuoteArgument(entry.Value);

                        // On some bad Game Entry Scripts, they have a key that has a value of file type. If it is a file Type
                        // It crashes us out. We need this HACK to check to see if the key already exists before we try to write the existing key to
                        // to the Uninstall list.
                        try
                        {
                            // Registry.GetValue yields null when the value is missing, and the
                            // as-string cast also gives null for non-string kinds. Only existing
                            // string values therefore lead to deletion.
                            string result = Registry.GetValue(keyname, entry.ValueName, null) as string;
                            // If the value already exists under HKEY_LOCAL_MACHINE, the value is
                            // deleted. Everything before the first backslash, the hive name, is
                            // cut off to give a subkey path. Any error here is ignored.
                            if ((result != null) && (keyname.Contains("HKEY_LOCAL_MACHINE")))
                            {
                                // For example, HKEY_LOCAL_MACHINE\Software\Game becomes
                                // Software\Game, which is opened writable under LocalMachine.
                                // DeleteValue with false does not throw when the value is absent.
                                string temp = keyname.Remove(0, keyname.IndexOf('\\') + 1);
                                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(temp, true))
                                {
                                    if (key != null)
                                        key.DeleteValue(entry.ValueName, false);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            /// <summary>
            /// Wraps a value in double quotes so that it is passed as a single command line argument.
            /// </summary>
            private static string QuoteArgument(string value)
            {
                // Follows the usual Windows argument parsing rules. Backslashes are counted rather
                // than copied, then written doubled plus one before a quote and unchanged before
                // any other character. For example, a\"b becomes "a\\\"b", and null gives "".
                StringBuilder quoted = new StringBuilder("\"");
                int backslashes = 0;
                foreach (char ch in value ?? string.Empty)
                {
                    if (ch == '\\')
                    {
                        backslashes++;
                        continue;
                    }
                    quoted.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                    quoted.Append(ch);
                    backslashes = 0;
                }
                // Trailing backslashes are doubled so the closing quote is not read as escaped.
                // For example, C:\dir\ becomes "C:\dir\\".
                quoted.Append('\\', backslashes * 2);
                quoted.Append('"');
                return quoted.ToString();
            }

            /// <summary>
            /// Writes each manifest value that is missing or different. An admin writes entries one
            /// by one through CreateRegistryEntry. For a non-admin, the first entry needing a
            /// change may trigger an explanatory dialog, after which all arguments collected by
            /// AddRegistryInfoToAccess are sent in one NCAccessEditReg call and the loop stops.
            /// </summary>
            private void CreateRegistryEntries()
            {
                if (m_installManifest.RegistryEntries != null)
                {
                    foreach (InstallManifestRegistryEntry entry in m_installManifest.RegistryEntries)
                    {
                        string keyname = entry.Key;
                        RegistryUtilties.checkRegKeyName(ref keyname);
                        
                        // This lookup is not inside a try, so a failure propagates to the catch in
                        // Enter.
                        string result = Registry.GetValue(keyname, entry.ValueName, null) as string;
                        if ((result == null) || (result != entry.Value))
                        {
                            // For an admin process, a changed entry is written directly and skips
                            // the batched path.
                            if (SingleInstanceLauncherApp.IsAppAdmin() == true)
                            {
                                CreateRegistryEntry(entry);
                                continue;
                            }
                        }

                        if ((result == null) || (result != entry.Value))
                        {
                            // Only a non-admin process with pending collected arguments reaches
                            // the batched write. With nothing pending, the entry is skipped.
                            if ((SingleInstanceLauncherApp.IsAppAdmin() == false) && (SystemUtilities.AdditionalNCAccessArguments != ""))
                            {
                                // We don't have before user account is on so we will just force a dialog message for testing.
                                if ((SystemUtilities.IsOSVista()) && (SingleInstanceLauncherApp.IsUserAdmin() == false) && (SystemUtilities.GetElevationType() == SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault))
                                {
                                    // Reached on Vista when the user is not an administrator and
                                    // the elevation type is the default one.
                                    LauncherMessageBoxForm messageBox = new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccess_VistaNoUACDesc"), LocalizedStrings.GetString("NCAccess_VistaNoUACTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    messageBox.TopMost = true;
                                    // The dialog is modal and topmost, so the install waits until
                                    // the user dismisses it.
                                    messageBox.ShowDialog();
                                    messageBox.Dispose();
                                    
                                }
                                else if ((!(SystemUtilities.IsVistaOrBetter())) || (SingleInstanceLauncherApp.IsUserAdmin() == false) || (SystemUtilities.GetElevationType() != SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault))
                                {
                                    // Shown when the system is older than Vista, the user is not
                                    // an administrator, or elevation is not the default type.
                                    // Because the first branch needs a non-admin user, only Vista
                                    // or later with an admin user and default elevation shows no
                                    // dialog.
                                    LauncherMessageBoxForm messageBox = new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccessPopup_RegDesc"), LocalizedStrings.GetString("NCAccessPopup_Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    messageBox.TopMost = true;
                                    messageBox.ShowDialog();
                                    messageBox.Dispose();
                                }

                                // One call sends every entry collected earlier, so the loop ends
                                // with break after it. The string is emptied so it is not sent
                                // twice.
                                RegistryUtilties.NCAccessEditReg(SystemUtilities.AdditionalNCAccessArguments);
                                SystemUtilities.AdditionalNCAccessArguments = "";
                                break;
                            }
                        }
                    }

                    // Clears arguments left over when no batched write happened, for example when
                    // every value already matched or the process is admin.
                    if (SystemUtilities.AdditionalNCAccessArguments != "")
                    {
                        SystemUtilities.AdditionalNCAccessArguments = "";
                    }
                }
            }

            /// <summary>
            /// Creates an individual registry entry.
            /// <para>Errors are only rethrown when the entry is required.</para>
            /// </summary>
            private static void CreateRegistryEntry(InstallManifestRegistryEntry entry)
            {
                try
                {
                    RegistryUtilties.NCAccessEditReg(entry.Key, entry.ValueName, entry.Value);
                }
                catch (Exception e)
                {
                    // A failing optional entry is logged and skipped. A required one is rethrown
                    // with its original stack trace and aborts Enter.
                    if (entry.Required)
                    {
                        throw;
                    }
                    else
                    {
                        Logger.LogAndSwallowException("There was an error while writing a registry key while installing a game, but it's not required, so we're going to ignore it.", e);
                    }
                }
            }

            private void WriteUninstallInfo()
            {
                InstallUtilities.WriteUninstallInfo(ParentGame, m_installManifest);
            }

            /// <summary>
            /// Each shortcut list is null-checked separately. A group is created only when its flag
            /// is set, and the call in Enter passes the desktop flag first.
            /// </summary>
            private void CreateShortcuts(bool createDesktopShortcut, bool createStartMenuShortcut)
            {
                // Create shortcuts to the desktop and start menu.
                if (m_installManifest.Shortcuts != null)
                {
                    if (createDesktopShortcut && m_installManifest.Shortcuts.Desktop != null)
                    {
                        foreach (Data.Shortcut shortcut in m_installManifest.Shortcuts.Desktop)
                        {
                            GameItem parentGame = (GameItem)m_parent;
                            InstallUtilities.CreateShortcut(parentGame, shortcut);
                        }
                    }

                    if (createStartMenuShortcut && m_installManifest.Shortcuts.StartMenu != null)
                    {
                        foreach (Data.Shortcut shortcut in m_installManifest.Shortcuts.StartMenu)
                        {
                            GameItem parentGame = (GameItem)m_parent;
                            InstallUtilities.CreateShortcut(parentGame, shortcut);
                        }
                    }
                }
            }

            /// <summary>
            /// Detaches from a patcher that is still running and stops mirroring its progress.
            /// After completion, m_patcher is already null and only the mirror is cleared.
            /// </summary>
            public override void Exit()
            {
                base.Exit();
                StopListeningToPatcherEvents();
                ParentGame.MirroredProgressNotifier = null;
            }

            #region ICanCancelInstall

            /// <summary>
            /// Only asks the work item to cancel. This method neither cancels the patcher nor
            /// changes state itself, and it returns Success whenever the work item accepts.
            /// </summary>
            public CommandResult RequestCancel()
            {
                if (IsObsolete)
                {
                    return CommandResult.CommandObsolete;
                }
                else if (this.ParentGame.WorkItem.RequestToCancelInstallation(this.ParentGame))
                {
                    return CommandResult.Success;
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            #endregion

            public override CommandResult ForceUninstall()
            {
                // Calls to this method are serialised by locking on the state instance.
                lock (this)
                {
                    if (IsObsolete)
                    {
                        return CommandResult.CommandObsolete;
                    }
                    else
                    {
                        // Cancelling a busy patcher leads to m_patcher_Completed with Cancelled
                        // set, which performs the uninstall through the base method. With no
                        // patcher or an idle one, nothing happens and Failure is returned.
                        if (m_patcher != null && m_patcher.IsBusy)
                        {
                            m_patcher.Cancel();
                            return CommandResult.Success;
                        }
                        else
                        {
                            return CommandResult.Failure;
                        }
                    }
                }
            }
        }
    }
}
