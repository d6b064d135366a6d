/*
 * Defines four nested GameItem states that handle preparing an install, copying an install from a
 * local folder, part of uninstalling, and downloading and running a DirectX setup.
 * PreparingToInstallState, InstallOnDemandCopyingSourceState and UpdateDirectXState start their
 * work in Enter. Each leaves by calling ParentGame.SetCurrentState(this, next) from a completion
 * handler or a command. The first two set ParentGame.MirroredProgressNotifier to their worker
 * while it runs and clear it again afterwards. Completion callbacks that may arrive off the GUI
 * thread are passed back through Invoke before they touch the state or any form. Cancel and launch
 * commands check IsObsolete first, so a state that has already been replaced answers
 * CommandObsolete instead of acting.
 */
#pragma warning disable 1574, 1734
using System;
using System.Diagnostics;
using TALNOVIO.Logging;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Net;
using System.Management;
using System.Windows.Forms;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Forms;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.WorkItems.LaunchingGame;
using TALNOVIO.Launcher.Data;
using System.Drawing;
using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher.GameItems
{
    public partial class GameItem : LauncherItemBase, IPatchable, IStateMachine, INotifyPropertyChanged, IProgressNotifier, ISynchronizeInvoke
    {
        #region States

        #region PreparingToInstallState
        /// <summary>
        /// Processing state that fetches the game's install manifest before an install. A
        /// successful download leads to ReadyToInstallState with the parsed manifest. A failed
        /// download raises ErrorPreparingToInstall and falls back to NotInstalledState. Its
        /// uninstall members simply cancel.
        /// </summary>
        public class PreparingToInstallState : GameItemState, ICanUninstallState
        {
            /// <summary>
            /// Created anew on every Enter. Exit and ForceCancel dereference it, so they rely on
            /// Enter having run first.
            /// </summary>
            private InstallManifestDownloader m_manifestDownloader;
            /// <summary>
            /// Taken from the downloader's OperationResult on success and handed to
            /// ReadyToInstallState.
            /// </summary>
            private InstallManifest m_installManifest;
            /// <summary>
            /// Local path the manifest is downloaded to. It is deleted once the manifest has been
            /// parsed into m_installManifest.
            /// </summary>
            private string m_manifestFilename;
            /// <summary>
            /// Not read here except to pass it unchanged to ReadyToInstallState.
            /// </summary>
            private bool m_userInitiated;

            /// <summary>
            /// Raised only on a failed manifest download, just before the fallback to
            /// NotInstalledState. Handlers get the downloader's completion args, including Error.
            /// </summary>
            public event AsyncOperationCompletedEventHandler ErrorPreparingToInstall;

            /// <summary>
            /// No work starts here. The download begins only when the state machine calls Enter.
            /// </summary>
            public PreparingToInstallState(GameItem parent, bool userInitiated)
                : base(parent)
            {
                // If this is true, then we're initiating this install manually.   This means that we should
                //     continue with it, so long as Install on-demand is still valid for things that are already fully
                //     on disk.
                m_userInitiated = userInitiated;
            }

            #region IGameItemState Members

            public override GameItemState.Status StateStatus
            {
                get { return GameItemState.Status.Processing; }
            }

            public override string StateText
            {
                get { return SR.PreparingToInstallStateText; }
            }

            /// <summary>
            /// No commands are offered while the manifest downloads, so the returned array is
            /// always empty.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> validCommands = new List<Command>();

                return validCommands.ToArray();

            }

            #endregion

            /// <summary>
            /// Starts the download right after base setup. The result arrives later through
            /// installer_CompletedDownloadingManifest.
            /// </summary>
            public override void Enter()
            {
                base.Enter();

                StartDownloadingInstallManifest();
            }

            /// <summary>
            /// Downloads the install manifest, then goes on to start patching.
            /// </summary>
            protected void StartDownloadingInstallManifest()
            {
                m_manifestDownloader = new InstallManifestDownloader(ParentGame);
                // Progress reported by the downloader is mirrored through the game until Exit
                // resets this to null.
                ParentGame.MirroredProgressNotifier = m_manifestDownloader;
                // For a game whose ID is 42 this gives "<InstallManifestsDirectory>\42.xml".
                m_manifestFilename = Path.Combine(LauncherConfigurationManager.LoadedConfigurationGroup.InstallManifestsDirectory,
                    String.Format("{0}.xml", ParentGame.ID));
                // The handler is attached before the download begins, so no completion can be
                // raised while nothing is listening.
                m_manifestDownloader.Completed += installer_CompletedDownloadingManifest;
                m_manifestDownloader.BeginDownloadManifest(m_manifestFilename);
            }

            /// <summary>
            /// Completion handler for the manifest download. It picks the next state from whether
            /// args.Error is set.
            /// </summary>
            private void installer_CompletedDownloadingManifest(object sender, AsyncOperationCompletedEventArgs args)
            {
                InstallManifestDownloader installer = (InstallManifestDownloader)sender;
                // Detaching here means the handler runs at most once per downloader. Exit and
                // ForceCancel detach it again, and removing a handler that is no longer attached
                // does nothing.
                installer.Completed -= installer_CompletedDownloadingManifest;

                if (args.Error != null)
                {
                    //We couldn't download the install manifest. Perform fallback/recovery code here.
                    Logger.LogAndSwallowException("Error occurred while downloading the manifest. The ErrorPreparingToInstall event is about to fire.",
                        args.Error);

                    // The event may have no subscribers, so it is raised only when one exists.
                    if (ErrorPreparingToInstall != null)
                        ErrorPreparingToInstall(this, args);

                    //Bring the state back to NotInstalled
                    ParentGame.SetCurrentState(this, new NotInstalledState(ParentGame));
                }
                else
                {
                    // The downloader's result must be an InstallManifest; any other type fails
                    // this cast.
                    m_installManifest = (InstallManifest)args.OperationResult;

                    try
                    {
                        // Once parsed, the file on disk is only a leftover. A failed delete is
                        // logged and ignored so the install can still go ahead.
                        if (File.Exists(m_manifestFilename))
                            FileUtilities.ForceDelete(m_manifestFilename);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogAndSwallowException("Could not delete the temporary install manifest. Ignoring...", ex);
                    }

                    // The user-initiated flag from the constructor travels on with the manifest.
                    ParentGame.SetCurrentState(this, new ReadyToInstallState(ParentGame, m_installManifest, m_userInitiated));
                }
            }

            /// <summary>
            /// Detaches the completion handler and stops mirroring progress, so a late completion
            /// or progress report from this downloader no longer reaches the game.
            /// </summary>
            public override void Exit()
            {
                base.Exit();

                m_manifestDownloader.Completed -= installer_CompletedDownloadingManifest;

                ParentGame.MirroredProgressNotifier = null;
            }

            #region ICanCancelState Members

            /// <summary>
            /// No confirmation is asked; this behaves exactly like ForceCancel.
            /// </summary>
            public CommandResult RequestCancel()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                return ForceCancel();
            }

            public CommandResult ForceCancel()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                // The handler is removed before Cancel, so any completion the cancelled download
                // raises cannot run the error path in installer_CompletedDownloadingManifest.
                m_manifestDownloader.Completed -= installer_CompletedDownloadingManifest;
                m_manifestDownloader.Cancel();

                // If the launcher can uninstall the game, whatever is already on disk is removed
                // through UninstallOnDemand(true). Otherwise the game just goes back to
                // NotInstalledState.
                if (ParentGame.CanBeUninstalledThroughLauncher)
                {
                    ParentGame.UninstallOnDemand(true);
                }
                else
                {
                    ParentGame.SetCurrentState(this, new NotInstalledState(ParentGame));
                }

                return CommandResult.Success;
            }

            #endregion

            #region ICanUninstallState Members

            /// <summary>
            /// An uninstall request during preparation becomes a cancel, and that cancel may itself
            /// uninstall (see ForceCancel).
            /// </summary>
            public CommandResult RequestUninstall()
            {
                return ForceCancel();
            }

            public CommandResult ForceUninstall()
            {
                return ForceCancel();
            }

            #endregion

        }
        #endregion

        #region InstallOnDemandCopyingSourceState
        /// <summary>
        /// High-CPU, low-bandwidth state that copies a local source folder into the game's current
        /// install directory. LauncherID.ini is excluded from the copy. On success it moves to
        /// RepairingState, and any failure leads to ErrorStatePatchable. It stays launchable while
        /// the copy runs.
        /// </summary>
        public class InstallOnDemandCopyingSourceState : LaunchableState
        {
            /// <summary>
            /// Folder supplied by the caller and used as the copy source in Enter.
            /// </summary>
            private string m_sourceDirectory;
            /// <summary>
            /// Created in Enter. ForceCancel cancels it, and copier_Completed receives its result.
            /// </summary>
            private DirectoryCopier m_directoryCopier;

            /// <summary>
            /// Reports a high CPU load and a low bandwidth load for this state.
            /// </summary>
            public override ResourceLoad CPULoad
            {
                get { return ResourceLoad.High; }
            }
            public override ResourceLoad BandwidthLoad
            {
                get { return ResourceLoad.Low; }
            }


            public override GameItemState.Status StateStatus
            {
                get { return GameItemState.Status.Processing; }
            }

            public override string StateText
            {
                get { return SR.InstallOnDemandCopyingSourceStateText; }
            }

            public InstallOnDemandCopyingSourceState(GameItem parent, string sourceDirectory) : base(parent)
            {
                m_sourceDirectory = sourceDirectory;
            }

            /// <summary>
            /// Keeps the base launchable commands and adds a cancel-copy command bound to this
            /// state.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> validCommands = new List<Command>();

                validCommands.AddRange(base.GetValidCommands());
                validCommands.Add(new RequestCancelIODCopySource(this));

                return validCommands.ToArray();
            }

            public override void Enter()
            {
                GameItem storedParentGame = ParentGame;
                try
                {
                    // Setup failures, such as a null CurrentInstallDirectory making the
                    // DirectoryInfo constructor throw, go to the catch below, which enters
                    // ErrorStatePatchable.
                    DirectoryInfo sendFolder = new DirectoryInfo(m_sourceDirectory);
                    DirectoryInfo receiveFolder = new DirectoryInfo(ParentGame.CurrentInstallDirectory);

                    m_directoryCopier = new DirectoryCopier(null);
                    // Copy progress is mirrored through the game until copier_Completed clears it.
                    storedParentGame.MirroredProgressNotifier = m_directoryCopier;
                    m_directoryCopier.Completed += copier_Completed;

                    // Full path of LauncherID.ini in the source root, passed as the only entry of
                    // the exclusion list for BeginCopyDirectory.
                    string iniToIgnore = Path.Combine(sendFolder.FullName, "LauncherID.ini");

                    m_directoryCopier.BeginCopyDirectory(sendFolder, receiveFolder, new string[] {iniToIgnore});
                }
                catch (Exception ex)
                {
                    // Setup exceptions pass false to ErrorStatePatchable, while copy errors
                    // reported on completion pass true.
                    Logger.LogAndSwallowException("Transitioning into ErrorState", ex);
                    storedParentGame.SetCurrentState(this, new ErrorStatePatchable(storedParentGame, ex, false));
                }
            }

            /// <summary>
            /// Runs the copy result on the GUI thread. When it is called from another thread, it
            /// re-invokes itself through Invoke and returns.
            /// </summary>
            private void copier_Completed(object sender, AsyncOperationCompletedEventArgs args)
            {
                //Insure that we are processing on the GUI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new AsyncOperationCompletedEventHandler(copier_Completed), new object[] {sender, args});
                    return;
                }

                //Lock this object down because its state transition and status are being adjusted.
                lock (this)
                {
                    ParentGame.MirroredProgressNotifier = null;
                    // A null Error means the copy finished. In that case the state hands over to
                    // RepairingState.
                    if (args.Error == null)
                    {
                        //The copy is complete! Go ahead a repair!
                        ParentGame.SetCurrentState(this, new RepairingState(ParentGame));
                    }
                    else
                    {
                        Logger.LogAndSwallowException("Error occurred while copying in preparation for an install: ",
                            args.Error);
                        ParentGame.SetCurrentState(this, new ErrorStatePatchable(ParentGame, args.Error, true));
                    }
                }

            }

            #region ICanCancelState Members

            /// <summary>
            /// No confirmation is asked; this behaves exactly like ForceCancel.
            /// </summary>
            public CommandResult RequestCancel()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                return ForceCancel();
            }

            /// <summary>
            /// Only the copier is cancelled. The state is not changed here; any transition comes
            /// from copier_Completed.
            /// </summary>
            public CommandResult ForceCancel()
            {
                lock (this)
                {
                    // The check is repeated inside the lock, so a completion that has just
                    // replaced this state is seen before Cancel is called.
                    if (IsObsolete)
                        return CommandResult.CommandObsolete;

                    m_directoryCopier.Cancel();
                }
               
                return CommandResult.Success;
            }

            #endregion
        }
        #endregion

        #region UninstallingState
        public partial class UninstallingState : LaunchableState
        {
            #region Private Methods
            /// <summary>
            /// Shows a warning box only when the launcher is not running as administrator. There
            /// are three cases. On Vista with a non-admin user and default elevation type, it shows
            /// the VistaNoUAC text. On Vista or later with an admin user and default elevation
            /// type, it shows nothing. In every other case it shows the generic uninstall warning.
            /// </summary>
            private void NCAccessWarning()
            {
                if (!SingleInstanceLauncherApp.IsAppAdmin())
                {
                    if (
                        (SystemUtilities.IsOSVista() && !SingleInstanceLauncherApp.IsUserAdmin() && SystemUtilities.GetElevationType() ==
                                SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault)
                        )
                    {
                        // TopMost keeps the box above the launcher's windows. ShowDialog blocks
                        // until the user closes it.
                        LauncherMessageBoxForm msgBox = new LauncherMessageBoxForm(
                            LocalizedStrings.GetString("NCAccess_VistaNoUACDesc"),
                            LocalizedStrings.GetString("NCAccess_VistaNoUACTitle"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        msgBox.TopMost = true;
                        msgBox.ShowDialog();
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed explicitly here.
                        msgBox.Dispose();
                    }
                    else if (
                        (SystemUtilities.IsVistaOrBetter() && SingleInstanceLauncherApp.IsUserAdmin() && SystemUtilities.GetElevationType() ==
                                SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault)
                        )
                    {
                        //Launcher IS running as Admin on WinVista or above. It does NOT need to warn the user that the LQA requires admin privileges.
                    }
                    else
                    {
                        LauncherMessageBoxForm msgBox = new LauncherMessageBoxForm(
                            LocalizedStrings.GetString("NCAccessPopup_UninstallDesc"),
                            LocalizedStrings.GetString("NCAccessPopup_Title"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        msgBox.TopMost = true;
                        msgBox.ShowDialog();
                        msgBox.Dispose();
                    }
                }
            }
            #endregion

            #region Delegates
            /// <summary>
            /// Signature matches DeleteDirectoryCallback, so the callback can be re-invoked on the
            /// GUI thread.
            /// </summary>
            private delegate void DeleteDirectoryCallbackDelegate(IAsyncResult result);
            #endregion

            #region LauncherStateBase Overrides
            /// <summary>
            /// Called when leaving this state because of a Transition.
            /// </summary>
            public override void Exit()
            {
                // When DisplayIfNotInstalled is set, the work item refreshes its current item
                // after the uninstall state is left.
                base.Exit();

                if (ParentGame.DisplayIfNotInstalled)
                {
                    ParentGame.WorkItem.RefreshCurrentItem();
                }

                // Stops mirroring any progress notifier set while uninstalling.
                ParentGame.MirroredProgressNotifier = null;
            }

            #region ICanCancelState Members

            /// <summary>
            /// Asks for Yes/No confirmation. Yes forwards to ForceCancel, and No returns Failure
            /// without changing state.
            /// </summary>
            public CommandResult RequestCancel()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                DialogResult result= LauncherMessageBox.Show("Really Cancel this installation?",
                    "Temp box", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    return ForceCancel();
                }
                else
                {
                    return CommandResult.Failure;
                }
            }

            /// <summary>
            /// Under the lock, re-checks IsObsolete and then hands over to
            /// CancellingApplyingUpdatesState with a null argument.
            /// </summary>
            public CommandResult ForceCancel()
            {
                lock (this)
                {
                    if (IsObsolete)
                        return CommandResult.CommandObsolete;

                    ParentGame.SetCurrentState(this,
                        new CancellingApplyingUpdatesState(ParentGame, null));
                    return CommandResult.Success;
                }
            }

            #endregion

            /// <summary>
            /// Handles delete completion on the GUI thread
            /// </summary>
            /// <param name="result"></param>
            private void DeleteDirectoryCallback(IAsyncResult result)
            {
                // Completion of the async delete may come from another thread. The callback
                // re-invokes itself through Invoke and returns.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DeleteDirectoryCallbackDelegate(DeleteDirectoryCallback), new object[] { result });
                    return;
                }
                try
                {
                    // Failures from the directory delete surface here. They are logged and
                    // reported to the user, and the uninstall then carries on.
                    m_directoryDeleter.EndDeleteDirectory();
                    ParentGame.MirroredProgressNotifier = null;
                }
                catch (Exception ex)
                {
                    Logger.LogAndSwallowException("Error occurred while deleting: ", ex);
                    // A failure while showing the message box is swallowed so the remaining
                    // cleanup still runs.
                    try
                    {
                        // Show failue message box if DirectoryDeleter has failed for other reasons.
                        LauncherMessageBox.Show(SR.UninstallNotAllFilesCouldBeDeleted(ParentGame.CurrentInstallDirectory), SR.GenericWindowCaption);
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the notifier on the error path too, since the line inside the try is
                    // skipped when EndDeleteDirectory throws.
                    ParentGame.MirroredProgressNotifier = null;
                }

                try
                {
                    // Runs whether or not the directory delete succeeded. Its own errors are
                    // logged and swallowed.
                    DeleteEverythingElse();
                }
                catch (Exception ex)
                {
                    Logger.LogAndSwallowException("Error occurred while uninstalling.", ex);
                    
                }
                // Cleared last, after both cleanup steps, whatever their outcome.
                ParentGame.CurrentInstallDirectory = null;
            }
            #endregion
        }
        #endregion
        #endregion

        #region States

        #region UpdateDirectXState
        /// <summary>
        /// Downloads a fixed list of DirectX setup files into a DXSETUP folder under the install
        /// directory and then runs DXSETUP.exe silently. Enter opens a progress window and starts
        /// an STA worker thread. That thread downloads each missing file in turn and passes
        /// progress to the view through Invoke. When all files are done, the install button (or the
        /// launch command) starts the setup. The process's Exited event moves the game to a
        /// ready-to-play state and may launch it.
        /// </summary>
        public class UpdateDirectXState : LaunchableState, ICanLaunchState
        {
            /// <summary>
            /// These delegate types let the worker thread and the Exited handler run their view
            /// updates through Invoke.
            /// </summary>
            public delegate void DownloadCompleteCallback(int iOverallPercent);
            public delegate void DownloadStartedCallback(string sFileName);
            public delegate void DownloadingDXFileProgress(int iProgress);
            public delegate void DownloadingDXFilesComplete();
            public delegate void DXUpdateComplete();

            /// <summary>
            /// Whether to launch the game once DirectX is installed. It starts from the constructor
            /// argument and follows the view's checkbox through RunAfterInstall.
            /// </summary>
            private bool m_StartAfterDownload;

            /// <summary>
            /// Set once the window has been created the first time. DownloadDirectXFiles still
            /// recreates the window if m_LauncherWindow is null.
            /// </summary>
            private bool m_bSetup = false;
            /// <summary>
            /// Set when every file has been downloaded. It switches RequestLaunch from downloading
            /// to installing.
            /// </summary>
            private bool m_bDone = false;
            /// <summary>
            /// True while DXSETUP.exe is being started or is running, so the install button cannot
            /// start it twice.
            /// </summary>
            private bool m_bInstalling = false;
            /// <summary>
            /// Last overall percentage reported. CreateUpdateWindow copies it into a newly created
            /// view.
            /// </summary>
            private int m_iOverallProgress = 0;
            private LaunchingGameView m_LaunchingGameView;
            /// <summary>
            /// Name of the file being downloaded, shown again when the window is recreated.
            /// </summary>
            private string m_CurrentFile = "";
            /// <summary>
            /// Download worker. It is set to null only when it is aborted, so a thread that
            /// finished normally still blocks a new one from starting in DownloadDirectXFiles.
            /// </summary>
            private Thread m_UpdateThread;
            private List<string> m_DXFileNames = new List<string>();
            /// <summary>
            /// Null whenever the window has been closed or disposed. That is the signal to create
            /// it again.
            /// </summary>
            GenericLauncherForm m_LauncherWindow;

            /// <summary>
            /// The file list is filled here, so it is complete before Enter starts the worker.
            /// </summary>
            public UpdateDirectXState(GameItem parent, bool startApplicationAfterDownload)
                : base(parent)
            {
                m_StartAfterDownload = startApplicationAfterDownload;
                PopulateFileNames();
            }

            public override GameItemState.Status StateStatus
            {
                get { return GameItemState.Status.Processing; }
            }

            public override string StateText
            {
                get
                {
                    return SR.GameControlDownloadingNoTime;
                }
            }

            /// <summary>
            /// Offers a single launch command labelled with the update text. Invoking it ends up in
            /// RequestLaunch.
            /// </summary>
            public override Command[] GetValidCommands()
            {
                List<Command> validCommands = new List<Command>();

                validCommands.Add(GetLaunchCommand(SR.CommandUpdate));

                return validCommands.ToArray();
            }

            /// <summary>
            /// Logs the start of the download for this game ID and resets the overall progress
            /// before starting.
            /// </summary>
            public override void Enter()
            {
                base.Enter();
                this.ParentGame.WorkItem.MetricsLogger.DownloadingUpdatesStarted(this.ParentGame.ID);

                m_iOverallProgress = 0;
                DownloadDirectXFiles();
            }

            /// <summary>
            /// Before all files are downloaded, this reopens the window if needed and starts the
            /// worker if none exists. Afterwards it behaves like pressing the install button.
            /// </summary>
            public override CommandResult RequestLaunch()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;
                if (!m_bDone)
                {
                    DownloadDirectXFiles();
                }
                else
                {
                    // Apply button was pushed
                    m_InstallButton_Click(this, new EventArgs());
                }
                return CommandResult.Success;
            }

            /// <summary>
            /// Closes the progress window and aborts the download thread, so neither outlives the
            /// state.
            /// </summary>
            public override void Exit()
            {
                base.Exit();

                if (m_LauncherWindow != null)
                {
                    m_LauncherWindow.Dispose();
                    m_LauncherWindow = null;
                }
                if (m_UpdateThread != null)
                {
                    m_UpdateThread.Abort();
                    m_UpdateThread = null;
                }
            }

            /// <summary>
            /// Return StartAfterDownload function. It has variable sender and e for Event Handling.
            /// </summary>
            /// <param name="sender">not used but required by EventHandler.</param>
            /// <param name="e">not used but required by EventHandler.</param>
            public void RunAfterInstall(object sender, EventArgs e)
            {
                // Checkbox callback that copies the view's launch-when-done setting into
                // m_StartAfterDownload.
                m_StartAfterDownload = m_LaunchingGameView.ShouldLaunchWhenUpdateComplete;
            }

            /// <summary>
            /// Initializes a LauncherForm as well as its associated controls using supplied parameters. Note that
            /// the controls supplied are repositioned within the LauncherForm in order to fit properly within its
            /// client space.
            /// </summary>
            private void CreateUpdateWindow()
            {
                // Builds a new window and view every time it is called. The previous
                // m_LauncherWindow is expected to be null or already disposed.
                m_LauncherWindow = new GenericLauncherForm();
                m_LauncherWindow.Controls.Clear();

                // Looks up the game's launching work item by the game ID, for the view to use.
                LaunchingGameWorkItem pWorkItem = ParentGame.WorkItem.WorkItems.Get<LaunchingGameWorkItem>(ParentGame.ID);
                m_LaunchingGameView = new LaunchingGameView();
                m_LaunchingGameView.Initialize(pWorkItem, ParentGame);

                m_LaunchingGameView.SetPlayButtonText(SR.LaunchingGameButtonNextInstallText);
                // The view's play and close buttons are rewired to this state's install and cancel
                // handlers.
                m_LaunchingGameView.ChangePlayButtonClickHandler(this.m_InstallButton_Click);
                m_LaunchingGameView.ChangeButtonCloseHandler(this.m_CancelButton_Click);
                m_LaunchingGameView.AddCheckBoxCallback(this.RunAfterInstall);
                m_LaunchingGameView.ShouldLaunchWhenUpdateComplete = m_StartAfterDownload;
                // Initial text shows zero progress before any file has started.
                m_LaunchingGameView.OverallOperationStateText = SR.GameControlDownloadingFormatStringUnknownTime("DirectX", 0);

                // Attach astructive controls and resize m_LauncherWindow Form in order to accomidate those controls.
                m_LauncherWindow.Width = m_LaunchingGameView.Width;
                m_LauncherWindow.Height = m_LaunchingGameView.Height;
                m_LauncherWindow.Controls.Add(m_LaunchingGameView);
                // Shifts the view up by 15 pixels, per the inline note about the title bar.
                m_LauncherWindow.Controls[0].Location = new Point(m_LauncherWindow.Controls[0].Location.X, m_LauncherWindow.Controls[0].Location.Y - 15); //There's a 15 pixel bar (the title bar)
                // Closing the window disposes it and nulls the field. The next
                // DownloadDirectXFiles or install click then builds a fresh one.
                m_LauncherWindow.FormClosed += m_LauncherWindow_FormClosed;

                m_LauncherWindow.WindowState = FormWindowState.Normal;
                m_LauncherWindow.Show();
                m_LauncherWindow.Activate();
                m_LauncherWindow.BringToFront();
                
                // Label Input.
                m_LaunchingGameView.OverallProgress = m_iOverallProgress;
                // For example, 37 is shown as "37%".
                m_LaunchingGameView.OverallProgressText = m_iOverallProgress.ToString() + "%";
                m_LaunchingGameView.DetailProgressText = m_CurrentFile;
            }

            /// <summary>
            /// Ensures a window exists, creates the DXSETUP folder and starts the worker thread
            /// unless one is already held in m_UpdateThread.
            /// </summary>
            public void DownloadDirectXFiles()
            {
                if (!m_bSetup || m_LauncherWindow == null)
                {
                    m_bSetup = true;
                    CreateUpdateWindow();
                }

                // Forces an immediate repaint, since the rest of this method runs synchronously on
                // the GUI thread.
                m_LauncherWindow.Update();

                // The folder is the download target for every file and the location from which
                // DXSETUP.exe is later started.
                if (!System.IO.Directory.Exists(ParentGame.CurrentInstallDirectory + "\\DXSETUP"))
                {
                    System.IO.Directory.CreateDirectory(ParentGame.CurrentInstallDirectory + "\\DXSETUP");
                }

                if (m_UpdateThread == null)
                {
                    m_UpdateThread = new Thread(DownloadFiles);
                    // The worker is created as a single-threaded apartment thread.
                    m_UpdateThread.SetApartmentState(ApartmentState.STA);
                    m_UpdateThread.Start();
                }
            }

            private void m_LauncherWindow_FormClosed(object sender, FormClosedEventArgs e)
            {
                // The form is already closed, so disposing it and nulling the field is all that is
                // left.
                m_LauncherWindow.Dispose();
                m_LauncherWindow = null;
            }

            /// <summary>
            /// Called after a file is finished downloading, to set up for the next download.
            /// Parameters: int iOverallPercent, the progress of the DirectX download.
            /// </summary>
            /// <param name="iOverallPercent"></param>
            private void m_LaunchingGameView_FileDownloaded(int iOverallPercent)
            {
                m_iOverallProgress = iOverallPercent;
                m_LaunchingGameView.DetailProgress = 100;

                m_LaunchingGameView.OverallProgress = iOverallPercent;
                m_LaunchingGameView.OverallProgressText = iOverallPercent.ToString() + "%";
                m_LaunchingGameView.Update();
            }

            /// <summary>
            /// Called when a file download starts, It renames file infromation label 
            /// to the file being downloaded.
            /// Parameters: string sFileName, renamed new file name.
            /// </summary>
            /// <param name="sFileName"></param>
            private void m_LaunchingGameView_FileDownloadStarted(string sFileName)
            {
                m_CurrentFile = sFileName;
                m_LaunchingGameView.DetailProgress = 0;
                m_LaunchingGameView.DetailProgressText = sFileName;
                m_LaunchingGameView.Update();
            }

            /// <summary>
            /// Called within DownloadFile, after a portion of the file has been downloaded
            /// Parameters: iProgress, the progress of the file being downloaded.
            /// </summary>
            /// <param name="iProgress"></param>
            private void m_LaunchingGameView_FileDownloadProgressChange(int iProgress)
            {
                m_LaunchingGameView.DetailProgress = iProgress;
            }


            /// <summary>
            /// Called after all DirectX components are downloaded.
            /// </summary>
            private void m_LaunchingGameView_Done()
            {
                m_LaunchingGameView.EnablePlayButton();
                m_LaunchingGameView.Update();

                m_bDone = true;

                if (m_LaunchingGameView.ShouldLaunchWhenUpdateComplete)
                {
                    m_InstallButton_Click(this, new EventArgs());
                }
            }

            /// <summary>
            /// Downloads all given DirectX(*.cab) files.
            /// </summary>
            private void DownloadFiles()
            {
                // Creates a web client to download with
                WebClient webClient = new WebClient();
                // Progress events are forwarded to the GUI thread as the current file's
                // percentage.
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);

                int iIndex = 0;
                // Runs through all of the files in the file names list.
                foreach (string fileName in m_DXFileNames)
                {
                    iIndex++;
                    // Integer division gives a rising overall percentage. With 3 files the values
                    // are 33, 66 and 100, and the last file always gives 100 because iIndex equals
                    // Count.
                    int iOverallPercent = iIndex * 100 / m_DXFileNames.Count;
                    DownloadFile(webClient, fileName, iOverallPercent);
                    // Pauses 250 ms between files.
                    Thread.Sleep(250);
                }

                // Final step of the worker thread, run on the GUI thread through Invoke.
                Invoke(new DownloadingDXFilesComplete(m_LaunchingGameView_Done), new object[0]);
            }

            void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
            {
                Invoke(new DownloadingDXFileProgress(m_LaunchingGameView_FileDownloadProgressChange), new object[] { e.ProgressPercentage });
            }

            /// <summary>
            /// Downloads given file that is added in DXSettings. while downloading, parmeter string sFileName
            /// will be send to m_LaunchingGameView_FileDownloadStarted to update curFile infromation label. 
            /// after downloading is done then calls m_LaunchingGameView_FileDownloaded.
            /// Parameters: string sFileName, current downloading file's name.
            /// int iOverallPercent, current downloading file's progress.
            /// </summary>
            /// <param name="sFileName"></param>
            /// <param name="iOverallPercent"></param>
            private void DownloadFile(WebClient webClient, string sFileName, int iOverallPercent)
            {
                // Reports the file name before any download, including for files that already
                // exist.
                Invoke(new DownloadStartedCallback(m_LaunchingGameView_FileDownloadStarted), new object[] { sFileName });

                // Only download the cab if it doesn't already exist
                if (!File.Exists(ParentGame.CurrentInstallDirectory + "\\DXSETUP\\" + sFileName))
                {
                    // Builds a URI to use for the download
                    Uri URI = new Uri("http://launcher.example/DXSETUP/" + sFileName);

                    // Download the file itself
                    webClient.DownloadFileAsync(URI, ParentGame.CurrentInstallDirectory + "\\DXSETUP\\" + sFileName);
                    
                    // Wait for the file to be downloaded
                    while (webClient.IsBusy)
                    {
                        Thread.Sleep(100);
                    }
                }
                // Just pretend we downloaded anyway if we have it already, faster
                Invoke(new DownloadCompleteCallback(m_LaunchingGameView_FileDownloaded), new object[] { iOverallPercent });
            }

            /// <summary>
            /// Change UI to show that DirectX is being installed, then starts DXSETUP.exe.
            /// When the installation exits, DXInstallComplete is called.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void m_InstallButton_Click(object sender, EventArgs e)
            {
                // Puts the view into its installing display and disables both buttons. If the
                // window was closed, a new one is built first.
                if (m_LauncherWindow != null && m_LaunchingGameView != null)
                {
                    m_LaunchingGameView.OverallOperationStateText = SR.PreparingToInstallStateText;
                    m_LaunchingGameView.OverallProgressText = SR.InstallingGameCaption("DirectX");
                    m_LaunchingGameView.OverallProgress = 100;
                    m_LaunchingGameView.DetailProgress = 100;
                    m_LaunchingGameView.DetailProgressText = "";
                    m_LaunchingGameView.DisablePlayButton();
                    m_LaunchingGameView.DisableCancelButton();
                }
                else
                {
                    // Setup update window
                    CreateUpdateWindow();

                    m_LaunchingGameView.OverallOperationStateText = SR.PreparingToInstallStateText;
                    m_LaunchingGameView.OverallProgressText = SR.InstallingGameCaption("DirectX");
                    m_LaunchingGameView.OverallProgress = 100;
                    m_LaunchingGameView.DetailProgress = 100;
                    m_LaunchingGameView.DetailProgressText = "";
                    m_LaunchingGameView.DisablePlayButton();
                    m_LaunchingGameView.DisableCancelButton();
                }

                // Stops any download still running before the installer starts.
                if (m_UpdateThread != null)
                {
                    m_UpdateThread.Abort();
                    m_UpdateThread = null;
                }

                // Prevents a second DXSETUP.exe while one is being started or is running.
                if (!m_bInstalling)
                {
                    // The installer must be present in DXSETUP. Otherwise the method throws to its
                    // caller.
                    if (System.IO.File.Exists(ParentGame.CurrentInstallDirectory + "\\DXSETUP\\DXSETUP.exe"))
                    {
                        ProcessStartInfo installProcessInfo = new ProcessStartInfo(ParentGame.CurrentInstallDirectory + "\\DXSETUP\\DXSETUP.exe");
                        installProcessInfo.WorkingDirectory = ParentGame.CurrentInstallDirectory;
                        // Runs the installer with "/silent" from the install directory.
                        installProcessInfo.Arguments = "/silent";

                        Process dxInstallProcess = null;
                        try
                        {
                            dxInstallProcess = new Process();
                            dxInstallProcess.StartInfo = installProcessInfo;
                            dxInstallProcess.StartInfo.UseShellExecute = false;
                            // Exited is only raised when EnableRaisingEvents is true, and
                            // DXInstallComplete depends on it.
                            dxInstallProcess.EnableRaisingEvents = true;
                            dxInstallProcess.Exited += this.DXInstallComplete;

                            // The process is tracked before Start. The catch block removes it
                            // again if starting fails.
                            ParentGame.LaunchedProcesses.Add(dxInstallProcess);
                            m_bInstalling = true;
                            dxInstallProcess.Start();
                            ParentGame.OnProcessStarted(dxInstallProcess);
                        }
                        catch (Exception ex)
                        {
                            // The flag is reset so a later click can try the install again, and
                            // the exception is rethrown after cleanup.
                            m_bInstalling = false;
                            Logger.LogAndSwallowException("There was an error while updating DirectX!", ex);

                            if (dxInstallProcess != null)
                            {
                                //Get rid of that process. It's useless because we can't kill it and it's has exited.
                                ParentGame.LaunchedProcesses.Remove(dxInstallProcess);
                            }

                            throw;
                        }
                    }
                    else
                    {
                        m_bInstalling = false;
                        throw new Exception("DXSETUP.exe was either not downloaded or is corrupt!");
                    }
                }
            }

            /// <summary>
            /// Runs on the GUI thread once the installer exits. It closes the window, stops any
            /// worker, clears every launched process of the game and picks the ready state.
            /// </summary>
            private void DirectXUpdateComplete()
            {
                m_bInstalling = false;
                if (m_LauncherWindow != null)
                {
                    m_LauncherWindow.Dispose();
                    m_LauncherWindow = null;
                }
                if (m_UpdateThread != null)
                {
                    m_UpdateThread.Abort();
                    m_UpdateThread = null;
                }

                //We are done, clear the list of launched processes.
                ParentGame.LaunchedProcesses.Clear();

                // The ready state depends on whether the game is patchable.
                if (ParentGame.IsPatchable)
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
                }
                else
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayState(ParentGame));
                }

                // After the transition, the launch request goes to whichever ready state is now
                // current.
                if (m_StartAfterDownload)
                {
                    if (ParentGame.CurrentState is ReadyToPlayPatchableState)
                        (ParentGame.CurrentState as ReadyToPlayPatchableState).RequestLaunch();

                    if (ParentGame.CurrentState is ReadyToPlayState)
                        (ParentGame.CurrentState as ReadyToPlayState).RequestLaunch();
                }
            }

            /// <summary>
            /// Used to signal the DirectX update system that the installation has terminated
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="args"></param>
            private void DXInstallComplete(object sender, EventArgs args)
            {
                // Process.Exited is raised on a thread-pool thread when no synchronizing object is
                // set, so completion is marshaled through Invoke.
                Invoke(new DXUpdateComplete(this.DirectXUpdateComplete), new object[0]);
            }

            /// <summary>
            /// Aborts the download, closes the window (which disposes it through FormClosed) and
            /// returns to the ready-to-play state matching IsPatchable.
            /// </summary>
            private void m_CancelButton_Click(object sender, EventArgs e)
            {
                m_UpdateThread.Abort();
                m_LauncherWindow.Close();
                if (ParentGame.IsPatchable)
                {
                    ParentGame.SetCurrentState(this, new ReadyToPlayPatchableState(ParentGame));
                    return;
                }
                ParentGame.SetCurrentState(this, new ReadyToPlayState(ParentGame));
            }

            /// <summary>
            /// Populates the list with the names of the DirectX setup files to download.
            /// </summary>
            private void PopulateFileNames()
            {

                // The list order is the download order and sets the steps of the overall
                // percentage. DXSETUP.exe is among the entries, which is what
                // m_InstallButton_Click later starts.
                m_DXFileNames.AddRange(new string[] {
                "Apr2005_d3dx9_25_x64.cab",
                "Apr2005_d3dx9_25_x86.cab",
                "Apr2006_d3dx9_30_x64.cab",
                "Apr2006_d3dx9_30_x86.cab",
                "Apr2006_MDX1_x86.cab",
                "Apr2006_MDX1_x86_Archive.cab",
                "Apr2006_XACT_x64.cab",
                "Apr2006_XACT_x86.cab",
                "Apr2006_xinput_x64.cab",
                "Apr2006_xinput_x86.cab",
                "APR2007_d3dx9_33_x64.cab",
                "APR2007_d3dx9_33_x86.cab",
                "APR2007_d3dx10_33_x64.cab",
                "APR2007_d3dx10_33_x86.cab",
                "APR2007_XACT_x64.cab",
                "APR2007_XACT_x86.cab",
                "APR2007_xinput_x64.cab",
                "APR2007_xinput_x86.cab",
                "Aug2005_d3dx9_27_x64.cab",
                "Aug2005_d3dx9_27_x86.cab",
                "AUG2006_XACT_x64.cab",
                "AUG2006_XACT_x86.cab",
                "AUG2006_xinput_x64.cab",
                "AUG2006_xinput_x86.cab",
                "AUG2007_d3dx9_35_x64.cab",
                "AUG2007_d3dx9_35_x86.cab",
                "AUG2007_d3dx10_35_x64.cab",
                "AUG2007_d3dx10_35_x86.cab",
                "AUG2007_XACT_x64.cab",
                "AUG2007_XACT_x86.cab",
                "Aug2008_d3dx9_39_x64.cab",
                "Aug2008_d3dx9_39_x86.cab",
                "Aug2008_d3dx10_39_x64.cab",
                "Aug2008_d3dx10_39_x86.cab",
                "Aug2008_XACT_x64.cab",
                "Aug2008_XACT_x86.cab",
                "Aug2008_XAudio_x64.cab",
                "Aug2008_XAudio_x86.cab",
                "BDANT.cab",
                "BDAXP.cab",
                "Dec2005_d3dx9_28_x64.cab",
                "Dec2005_d3dx9_28_x86.cab",
                "DEC2006_d3dx9_32_x64.cab",
                "DEC2006_d3dx9_32_x86.cab",
                "DEC2006_d3dx10_00_x64.cab",
                "DEC2006_d3dx10_00_x86.cab",
                "DEC2006_XACT_x64.cab",
                "DEC2006_XACT_x86.cab",
                "dsetup32.dll",
                "DSETUP.dll",
                "dxdllreg_x86.cab",
                "dxnt.cab",
                "DXSETUP.exe",
                "dxupdate.cab",
                "Feb2005_d3dx9_24_x64.cab",
                "Feb2005_d3dx9_24_x86.cab",
                "Feb2006_d3dx9_29_x64.cab",
                "Feb2006_d3dx9_29_x86.cab",
                "Feb2006_XACT_x64.cab",
                "Feb2006_XACT_x86.cab",
                "FEB2007_XACT_x64.cab",
                "FEB2007_XACT_x86.cab",
                "Jun2005_d3dx9_26_x64.cab",
                "Jun2005_d3dx9_26_x86.cab",
                "JUN2006_XACT_x64.cab",
                "JUN2006_XACT_x86.cab",
                "JUN2007_d3dx9_34_x64.cab",
                "JUN2007_d3dx9_34_x86.cab",
                "JUN2007_d3dx10_34_x64.cab",
                "JUN2007_d3dx10_34_x86.cab",
                "JUN2007_XACT_x64.cab",
                "JUN2007_XACT_x86.cab",
                "JUN2008_d3dx9_38_x64.cab",
                "JUN2008_d3dx9_38_x86.cab",
                "JUN2008_d3dx10_38_x64.cab",
                "JUN2008_d3dx10_38_x86.cab",
                "JUN2008_X3DAudio_x64.cab",
                "JUN2008_X3DAudio_x86.cab",
                "JUN2008_XACT_x64.cab",
                "JUN2008_XACT_x86.cab",
                "JUN2008_XAudio_x64.cab",
                "JUN2008_XAudio_x86.cab",
                "Mar2008_d3dx9_37_x64.cab",
                "Mar2008_d3dx9_37_x86.cab",
                "Mar2008_d3dx10_37_x64.cab",
                "Mar2008_d3dx10_37_x86.cab",
                "Mar2008_X3DAudio_x64.cab",
                "Mar2008_X3DAudio_x86.cab",
                "Mar2008_XACT_x64.cab",
                "Mar2008_XACT_x86.cab",
                "Mar2008_XAudio_x64.cab",
                "Mar2008_XAudio_x86.cab",
                "Mar2009_d3dx9_41_x64.cab",
                "Mar2009_d3dx9_41_x86.cab",
                "Mar2009_d3dx10_41_x64.cab",
                "Mar2009_d3dx10_41_x86.cab",
                "Mar2009_X3DAudio_x64.cab",
                "Mar2009_X3DAudio_x86.cab",
                "Mar2009_XACT_x64.cab",
                "Mar2009_XACT_x86.cab",
                "Mar2009_XAudio_x64.cab",
                "Mar2009_XAudio_x86.cab",
                "Nov2007_d3dx9_36_x64.cab",
                "Nov2007_d3dx9_36_x86.cab",
                "Nov2007_d3dx10_36_x64.cab",
                "Nov2007_d3dx10_36_x86.cab",
                "NOV2007_X3DAudio_x64.cab",
                "NOV2007_X3DAudio_x86.cab",
                "NOV2007_XACT_x64.cab",
                "NOV2007_XACT_x86.cab",
                "Nov2008_d3dx9_40_x64.cab",
                "Nov2008_d3dx9_40_x86.cab",
                "Nov2008_d3dx10_40_x64.cab",
                "Nov2008_d3dx10_40_x86.cab",
                "Nov2008_X3DAudio_x64.cab",
                "Nov2008_X3DAudio_x86.cab",
                "Nov2008_XACT_x64.cab",
                "Nov2008_XACT_x86.cab",
                "Nov2008_XAudio_x64.cab",
                "Nov2008_XAudio_x86.cab",
                "Oct2005_xinput_x64.cab",
                "Oct2005_xinput_x86.cab",
                "OCT2006_d3dx9_31_x64.cab",
                "OCT2006_d3dx9_31_x86.cab",
                "OCT2006_XACT_x64.cab",
                "OCT2006_XACT_x86.cab"
                 });
            }

            #region Pause Members

            /// <summary>
            /// Forwards to ForcePause without confirmation.
            /// </summary>
            public CommandResult RequestPause()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                return ForcePause();
            }

            /// <summary>
            /// Returns Success, or CommandObsolete for a replaced state; it does not stop the
            /// download thread.
            /// </summary>
            public CommandResult ForcePause()
            {
                if (IsObsolete)
                    return CommandResult.CommandObsolete;

                return CommandResult.Success;
            }

            #endregion
        }
        #endregion
        #endregion
    }
}
