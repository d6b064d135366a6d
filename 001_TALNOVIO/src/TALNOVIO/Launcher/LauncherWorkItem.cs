/*
 * Runs the launcher's main window and each game's update, install, launch and uninstall flow
 * inside a Composite UI Application Block work item. Initialize builds the workspaces, services,
 * notification manager and views in a fixed order, and StartGameStateMachines is called separately
 * afterwards. Each idle-timer tick and each game state change can lead to ThunkGameItemStates.
 * That sweep picks at most one desired transition per game, sorts them by priority and tries each
 * one against CPU and bandwidth limits. The public Request* methods open per-game child work items
 * and often run the sweep again, and UI work is moved onto the main form's thread with Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Win32;
using TALNOVIO.Downloaders;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Forms;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.LauncherItems;
using TALNOVIO.Launcher.Notification;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.WorkItems.ErrorInfo;
using TALNOVIO.Launcher.WorkItems.InstallingGame;
using TALNOVIO.Launcher.WorkItems.LaunchingGame;
using TALNOVIO.Launcher.WorkItems.Properties;
using TALNOVIO.Logging;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using Win32 = TALNOVIO.Utilities.Win32;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Summary description for LauncherWorkItem.
	/// </summary>
	[MethodReflectionStrategy(new string[] { "InitializeWorkItem" })]
	[PropertyReflectionStrategy(new string[] { "Parent", "TraceSource" })]
	public class LauncherWorkItem : WorkItem
	{
		// Keys under which the current item, the item list and the current URI are published in
		// the work item's State. The StateChanged subscriptions further down listen on the first
		// two keys.
		public static class StateConstants
		{
			public const string CurrentLauncherItem = "CurrentLauncherItem";
			public const string LauncherItems = "LauncherItems";
			public const string CurrentUri = "CurrentUri";
		}

		// CompareTo compares these enum values directly, so MustPerform (0) sorts before
		// IfResourcesFree (1). A MustPerform request also skips the CPU and bandwidth checks in
		// TransitionIfAble.
		public enum StateTransitionPriority
		{
			MustPerform,
			IfResourcesFree,
		}

		// The member order matters because CompareTo breaks priority ties with it: Run (0) is
		// tried before ApplyUpdates (3), and CheckForUpdates (6) comes later. ReadyToPlay has no
		// case in TransitionIfAble, so attempting it reaches the default branch and throws
		// ArgumentException.
		private enum WorkItemDrivenTransition
		{
			Run,
			ResumeDownloadingUpdates,
			ResumeDownloadingUpdatesAndApply,
			ApplyUpdates,
			DownloadUpdates,
			DownloadUpdatesAndApply,
			CheckForUpdates,
			CheckForUpdatesAndDownload,
			ReadyToPlay,
		}

		// One game's requested action together with its priority. ThunkGameItemStates builds a
		// fresh set of these on every sweep, sorts them, and tries each one once through
		// TransitionIfAble against the work item's current games.
		private class DesiredStateTransition : IComparable<DesiredStateTransition>
		{
			private GameItem m_game;
			private WorkItemDrivenTransition m_transition;
			private StateTransitionPriority m_priority;

			public DesiredStateTransition(GameItem game, WorkItemDrivenTransition transition, StateTransitionPriority priority)
			{
				m_game = game;
				m_transition = transition;
				m_priority = priority;
			}

			public GameItem Game
			{
				get { return m_game; }
			}

			public WorkItemDrivenTransition Transition
			{
				get { return m_transition; }
			}

			public StateTransitionPriority Priority
			{
				get { return m_priority; }
			}

			/// <summary>
			/// Checks that the game's current state offers the operation, and for a request that is
			/// not MustPerform also checks shared resources. Only then does it call the state's
			/// Force* method, and it returns true only when that call returns
			/// CommandResult.Success. A state that no longer matches returns false without changing
			/// anything, so a request built from an earlier snapshot is simply passed over.
			/// </summary>
			public bool TransitionIfAble(LauncherWorkItem workItem)
			{
				Logger.LogInformation(string.Format("Checking to see if the game ({0}) can apply transition {1}.", m_game.ID, m_transition.ToString()));

				switch (m_transition)
				{
					case WorkItemDrivenTransition.ApplyUpdates:
					{
						// ApplyUpdates is accepted only from ReadyToApplyUpdatesState; the cast
						// yields null for every other state.
						GameItem.ReadyToApplyUpdatesState applyState =
							m_game.CurrentState as GameItem.ReadyToApplyUpdatesState;
						if (applyState == null)
						{
							return false;
						}

						// A background apply gives way to any other game already at High CPU load,
						// while a MustPerform apply proceeds regardless. For example, game B
						// applying at High CPU blocks an idle auto-apply of game A, but does not
						// block an apply of A that the user is watching.
						if (Priority != StateTransitionPriority.MustPerform)
						{
							foreach (GameItem otherGame in workItem.LauncherItems.AllGames)
							{
								if (otherGame != m_game && otherGame.CurrentGameState.CPULoad == ResourceLoad.High)
								{
									Logger.LogInformation(string.Format("Could not transition - another operation is already taking up high CPU load: {0}", otherGame.ID));
									return false;
								}
							}
						}

						Logger.LogInformation("Attempting transition...");
						return applyState.ForceApplyUpdates() == CommandResult.Success;
					}

					case WorkItemDrivenTransition.CheckForUpdates:
					case WorkItemDrivenTransition.CheckForUpdatesAndDownload:
					{
						GameItem.ICanCheckForUpdatesState checkState =
							m_game.CurrentState as GameItem.ICanCheckForUpdatesState;
						if (checkState == null)
						{
							Logger.LogInformation(string.Format("Expected the current state to be {0}, but was {1}",
								typeof(GameItem.ReadyToCheckForUpdatesState).ToString(), m_game.CurrentState.ToString()));
							return false;
						}

						// This counts other games at Low bandwidth load. The count only appears in
						// the log message, and the check is attempted whatever its value.
						int lowBandwidthOperations = 0;
						foreach (GameItem otherGame in workItem.LauncherItems.AllGames)
						{
							if (otherGame != m_game && otherGame.CurrentGameState.BandwidthLoad == ResourceLoad.Low)
							{
								lowBandwidthOperations++;
							}
						}

						Logger.LogInformation(string.Format("Attempting transition - {0} other operations are currently taking up low bandwidth.", lowBandwidthOperations));
						// The AndDownload variant passes true, so the state goes on to download an
						// update if it finds one.
						return checkState.ForceCheckForUpdates(m_transition == WorkItemDrivenTransition.CheckForUpdatesAndDownload) == CommandResult.Success;
					}

					case WorkItemDrivenTransition.DownloadUpdates:
					case WorkItemDrivenTransition.DownloadUpdatesAndApply:
					{
						bool applyAfterDownload = (m_transition == WorkItemDrivenTransition.DownloadUpdatesAndApply);

						// Two states accept a download: ReadyToDownloadUpdates and
						// ReadyToPlayUpdate. Both go through the same bandwidth check and pass the
						// same apply-after-download flag, and any other state returns false.
						GameItem.ReadyToDownloadUpdatesState downloadState =
							m_game.CurrentState as GameItem.ReadyToDownloadUpdatesState;
						if (downloadState != null)
						{
							if (!IsBandwidthAvailable(workItem))
							{
								return false;
							}
							Logger.LogInformation("Attempting transition...");
							return downloadState.ForceDownloadUpdates(applyAfterDownload) == CommandResult.Success;
						}

						GameItem.ReadyToPlayUpdateState playUpdateState =
							m_game.CurrentState as GameItem.ReadyToPlayUpdateState;
						if (playUpdateState != null)
						{
							if (!IsBandwidthAvailable(workItem))
							{
								return false;
							}
							Logger.LogInformation("Attempting transition...");
							return playUpdateState.ForceDownloadUpdates(applyAfterDownload) == CommandResult.Success;
						}

						return false;
					}

					case WorkItemDrivenTransition.Run:
					{
						// Any state that implements ICanRunState can take the Run request; a
						// MustPerform Run is what the sweep builds for a visible game waiting to
						// launch after an update.
						GameItem.ICanRunState runState = m_game.CurrentState as GameItem.ICanRunState;
						if (runState == null)
						{
							return false;
						}
						Logger.LogInformation("Attempting transition...");
						return runState.ForceRun() == CommandResult.Success;
					}

					case WorkItemDrivenTransition.ResumeDownloadingUpdates:
					case WorkItemDrivenTransition.ResumeDownloadingUpdatesAndApply:
					{
						// Resuming works only from the paused download state. The AndApply variant
						// passes true so applying follows once the download finishes.
						GameItem.DownloadingUpdatesPausedState pausedState =
							m_game.CurrentState as GameItem.DownloadingUpdatesPausedState;
						if (pausedState == null)
						{
							return false;
						}
						Logger.LogInformation("Attempting transition...");
						return pausedState.ForceResume(m_transition == WorkItemDrivenTransition.ResumeDownloadingUpdatesAndApply) == CommandResult.Success;
					}

					default:
						throw new ArgumentException("Unknown transition type");
				}
			}

			/// <summary>
			/// A MustPerform request always passes. Otherwise the method counts other games at High
			/// bandwidth load and refuses once the count exceeds
			/// MaxOtherDownloadsDuringAutoDownload from the AutoUpdate settings section. For
			/// example, with a limit of 1 one other downloading game is tolerated, but a second
			/// makes the count 2 &gt; 1 and the download is refused.
			/// </summary>
			private bool IsBandwidthAvailable(LauncherWorkItem workItem)
			{
				if (Priority == StateTransitionPriority.MustPerform)
				{
					return true;
				}

				AutoUpdateSection autoUpdateSettings =
					(AutoUpdateSection)TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/AutoUpdate");
				int maxOtherDownloads = autoUpdateSettings.MaxOtherDownloadsDuringAutoDownload;

				int highBandwidthOperations = 0;
				foreach (GameItem otherGame in workItem.LauncherItems.AllGames)
				{
					if (otherGame != m_game && otherGame.CurrentGameState.BandwidthLoad == ResourceLoad.High)
					{
						Logger.LogInformation(string.Format("Another operation found to be taking up high bandwidth: {0}", otherGame.ID));
						highBandwidthOperations++;
						if (highBandwidthOperations > maxOtherDownloads)
						{
							Logger.LogInformation(string.Format("Could not transition - {0} operations were found taking up high bandwidth.", highBandwidthOperations));
							return false;
						}
					}
				}
				return true;
			}

			/// <summary>
			/// Orders first by priority and then by transition enum value. A MustPerform
			/// CheckForUpdates (0, 6) therefore sorts before an IfResourcesFree Run (1, 0), and of
			/// two MustPerform requests Run (0) sorts before ApplyUpdates (3).
			/// </summary>
			public int CompareTo(DesiredStateTransition other)
			{
				int result = m_priority.CompareTo(other.m_priority);
				if (result != 0)
				{
					return result;
				}
				return m_transition.CompareTo(other.m_transition);
			}
		}

		// ApplyPatch uses this delegate to call itself again on the main form's thread.
		protected delegate void ApplyPatchDelegate(string filename);
		private LauncherShell   m_mainForm;
		private LauncherItemView  m_mainList;
		private WebDetailView     m_webExpanded;
		// RefreshCurrentItem updates the web detail view only while this flag is true.
		private bool            m_expandedModeEnabled = true;
		private LauncherSettingsView m_settingsView;
		// After Initialize this refers to the same workspace object as m_nonModalWorkspace, looked
		// up by its registered name.
		private IWorkspace      m_settingsWorkspace;
		private LauncherItemBase    m_currentLauncherItem;
		private ItemList        m_launcherItems;
		private Uri             m_currentUri;

		private IdleTimer				m_idleTimer;
		private CpuUsageTracker			m_cpuUsageTracker;
		private NotificationManager		m_notificationManager;

		protected WindowWorkspaceExSkin m_modalWorkspace;
		protected WindowWorkspaceExSkin m_nonModalWorkspace;
		private bool                  m_workItemTerminating = false;
		private WebMetricsLogger		m_metricsLogger;
        
		// MaxValue means no sweep has run yet, and IdleTimer_Tick treats that as due at once.
		private DateTime              m_timeLastThunked = DateTime.MaxValue;
		// Stays true only while the sweep started from IdleTimer_UserIdleChanged runs. During that
		// sweep every game that can check for updates does so regardless of its poll interval,
		// unless some game is running.
		private bool					m_userIdleForceCheckForUpdates = false;
		// Set by game state changes and by a new item list. The next idle tick sweeps when it is
		// set, and the sweep clears it at its start.
		private bool					m_needToThunkGameItemStates;

		// Holds the time of the last unsaved addendum change, or null when nothing is pending.
		// Reads and writes go through m_addedumDataChangedLock, so a change flagged while a save
		// is being taken stays pending for the next tick.
		private DateTime?				m_lastTimeAddendumDataChanged = null;
		private object					m_addedumDataChangedLock = new object();

		// Number of idle-timer ticks counted before the single working-set trim in IdleTimer_Tick.
		private const int				secondsBeforeReduceWorkingSet = 5;
		private int						workingSetTrimCounter = 0;
		private bool					doneWorkingSetTrim = false;

		public LauncherWorkItem()
		{
		}

		// The order matters. LauncherItems is set first so its State publication hooks every
		// game's events through CurrentItemListChanged. The metrics logger exists before anything
		// can call DisplayError. InitServices creates the IdleTimer that InitNotificationManager
		// reads from Services and InitializeExpandedViews hands to the web view. The list view
		// chooses a current item before LoadAppropriateSkin picks the skin from it. Game state
		// machines are not started here.
		public void Initialize(LauncherShell shell, CommandLine commandLine)
		{           
			//Perform task initialization
			MainForm = shell;
			// MainForm_Shown allows the web detail view to navigate only after the shell has been
			// shown.
			MainForm.Shown += MainForm_Shown;
           
			// The modal workspace receives the shell as its owner window; the non-modal one is
			// created without it.
			m_modalWorkspace = new WindowWorkspaceExSkin(this, shell);
			this.Workspaces.Add(m_modalWorkspace, "ModalWindowsWorkspace");
			m_nonModalWorkspace = new WindowWorkspaceExSkin(this);            
			this.Workspaces.Add(m_nonModalWorkspace, "NonModalWindowsWorkspace");

			m_settingsWorkspace = this.Workspaces["NonModalWindowsWorkspace"];

			// Assigning through the property publishes the list into State. That runs
			// CurrentItemListChanged, which subscribes to every game's state, process and property
			// events.
			this.LauncherItems = new ItemList(this);
			this.LauncherItems.AddendumDataChanged += LauncherItems_AddendumDataChanged;

			// The logger first records the command line that started the launcher.
			m_metricsLogger = new WebMetricsLogger(commandLine.LogMetrics);
			m_metricsLogger.ReportCommandLine(commandLine);

			InitServices();
			InitNotificationManager();

			InitializeExpandedViews();
			InitializeListView();

			LoadAppropriateSkin();

			// An invalid patch-server argument is shown as an error dialog instead of stopping
			// initialization.
			try
			{
				ProcessGamePatchServerCommandLine(commandLine);
			}
			catch(Exception ex)
			{
				DisplayError(LauncherErrorUtilities.GetExceptionString(ex, false));
			}
            
			// This runs last so every installed game's folder can be checked with the item list
			// loaded.
			GuaranteeFullAccessToGameDirectories();
		}

		/// <summary>
		/// This method really needs to only be called once, after the Launcher configuration has been loaded.
		/// Note that this method is NOT called as part of Initialize()
		/// </summary>
		public void StartGameStateMachines()
		{
			// Each game is expected to still be in PreInitializedState here; Start moves its state
			// machine on. The Start call uses the cast result directly, with no null check.
			foreach(GameItem gameItem in LauncherItems.AllGames)
			{
				GameItem.PreInitializedState preInitializedState =
					gameItem.CurrentGameState as GameItem.PreInitializedState;
				preInitializedState.Start();
			}

			//if there are some reg edits that need to be done but needed UAC
			if(GameItems.GameItem.EditRegBootStack != "")
			{
				if(!SingleInstanceLauncherApp.IsAppAdmin())
				{
					//there are reg changes to make and the user can elevate to make the changes.
					if((SystemUtilities.IsOSVista())			//It is vista AND
						&& (!SingleInstanceLauncherApp.IsUserAdmin())		//you aren't an admin AND
						&& (SystemUtilities.GetElevationType() == SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault))
						//and in admin approval mode
					{
						LauncherMessageBoxForm messageBox =
							new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccess_VistaNoUACDesc")
							, LocalizedStrings.GetString("NCAccess_VistaNoUACTitle")
							, MessageBoxButtons.OK
							, MessageBoxIcon.Warning);
						messageBox.TopMost = true;
						messageBox.ShowDialog();
						messageBox.Dispose();
					}
					else if( !SystemUtilities.IsVistaOrBetter() //If it is an OS other than vista
						|| //or you are not an admin
						!SingleInstanceLauncherApp.IsUserAdmin()
						||
						(SystemUtilities.GetElevationType() != SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault ))
					{
						LauncherMessageBoxForm messageBox =
							new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccessPopup_RegDesc")
							, LocalizedStrings.GetString("NCAccessPopup_Title")
							, MessageBoxButtons.OK
							, MessageBoxIcon.Warning);
						messageBox.TopMost = true;
						messageBox.ShowDialog();
						messageBox.Dispose();
					}
				}
				RegistryUtilties.NCAccessEditReg(TALNOVIO.Launcher.GameItems.GameItem.EditRegBootStack);
				GameItems.GameItem.EditRegBootStack = "";
			}
		}

		// An addendum change only records a timestamp here. IdleTimer_Tick writes the file later,
		// so a burst of changes costs a single save.
		void LauncherItems_AddendumDataChanged(object sender, AddendumDataChangedEventArgs e)
		{
			FlagAddendumDataForSaving();
		}

		private void FlagAddendumDataForSaving()
		{
			lock(m_addedumDataChangedLock)
			{
				m_lastTimeAddendumDataChanged = DateTime.Now;
			}
		}

		// Takes the pending timestamp and clears it in one locked step, then saves outside the
		// lock so the file write does not hold other callers back.
		void SaveAddendumFileIfChanged()
		{
			DateTime? lastTimeAddendumDataChanged;
			lock(m_addedumDataChangedLock)
			{
				lastTimeAddendumDataChanged = m_lastTimeAddendumDataChanged;
				m_lastTimeAddendumDataChanged = null;
			}
			if(lastTimeAddendumDataChanged != null)
			{
				SaveAddendumFile();
			}
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			m_webExpanded.CanNavigate = true;
		}

		#region Guarantee access

		// Collects the install folders of installed games where UserFileAccessRights reports no
		// full control. On systems that pass IsVistaOrBetter the dialog loops: OK tries to grant
		// permissions, shows a second error if that fails, and ends. Cancel shows a confirmation
		// whose OK ends the loop and whose Cancel returns to the first dialog. On other systems a
		// single warning is shown and its result is not used.
		private void GuaranteeFullAccessToGameDirectories()
		{
			List<string> problemDirectories = new List<string>();

			foreach(GameItem gameItem in LauncherItems.AllGames)
			{
				if(gameItem.IsInstalled)
				{
					UserFileAccessRights filePermissions =
						new UserFileAccessRights(gameItem.CurrentInstallDirectory);

					if(!filePermissions.canFullControl())
					{
						problemDirectories.Add(gameItem.CurrentInstallDirectory);
					}
				}
			}

			if(problemDirectories.Count > 0)
			{
				string joinedProblemDirectories = "";
				foreach(string problemDirectory in problemDirectories)
				{
					// Each folder goes on its own indented line of the message text.
					joinedProblemDirectories += ("    " + problemDirectory + "\n");
				}

				/*
				 * Windows Vista specific kludge
				 */
				if(SystemUtilities.IsVistaOrBetter())
				{
					bool continueDeclining = false;
					while(!continueDeclining)
					{
						DialogResult decision =
							LauncherMessageBox.Show(
							MainForm,
							SR.ErrorLauncherDoesntHaveGameFolderPermissionsInVista(joinedProblemDirectories),
							SR.PlainErrorCaption,
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Exclamation);
						switch(decision)
						{
							case DialogResult.OK:
								continueDeclining = true;
								if(!PermissionUtilities.GrantPermissionsToDirectories(problemDirectories.ToArray()))
								{
									LauncherMessageBox.Show(
										MainForm,
										SR.ErrorGrantingPermissionsToGameFolders,
										SR.PlainErrorCaption,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);
								}
								break;
							case DialogResult.Cancel:
								DialogResult doubleCheckResult =
									LauncherMessageBox.Show(
									MainForm,
									SR.ErrorUserDeclinedGameFolderPermissionChange,
									SR.PlainErrorCaption,
									MessageBoxButtons.OKCancel,
									MessageBoxIcon.Exclamation);
								switch(doubleCheckResult)
								{
									case DialogResult.OK:
										continueDeclining = true;
										break;
									case DialogResult.Cancel:
										continueDeclining = false;
										break;
								}
								break;
						}
					}
				}
                else
                {
					LauncherMessageBox.Show(
						MainForm,
						SR.ErrorLauncherDoesntHaveGameFolderPermissionsInXP(joinedProblemDirectories),
						SR.PlainErrorCaption,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Exclamation);
				}
			}
		}

		#endregion

		#region Services
		// The CPU tracker starts first and is switched on. The idle timer's tick and idle-change
		// events drive the sweep, and LauncherUpdatesChecker is registered so
		// CheckForLauncherUpdates can fetch it from Services later.
		private void InitServices()
		{
			InitCpuUsageTracker();

			m_idleTimer = Services.AddNew<IdleTimer>();
			m_idleTimer.IdleTimerTick += IdleTimer_Tick;
			m_idleTimer.UserIdleChanged += IdleTimer_UserIdleChanged;
			this.Services.AddNew<LauncherUpdatesChecker>();
		}

		private void InitCpuUsageTracker()
		{
			m_cpuUsageTracker = this.Services.AddNew<CpuUsageTracker>();
			m_cpuUsageTracker.Enabled = true;
		}

		private void InitNotificationManager()
		{

			// The IdleTimer registered by InitServices is required here, so InitServices must have
			// run first.
			IdleTimer idleTimer = this.Services.Get<IdleTimer>();

			m_notificationManager =
				new NotificationManager(idleTimer.IsUserIdle);

			AutoUpdateSection autoUpdateSettings =
				(AutoUpdateSection)TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/AutoUpdate");

			// In the NeverShow startup state every notification kind is switched off and the
			// setting-change events are not subscribed. In every other state the three flags copy
			// the AutoUpdate settings and then follow their change events.
			if (MainForm.StartupState != ShellStartupState.NeverShow)
			{
				m_notificationManager.AutoApplyUpdatesActive = autoUpdateSettings.AutoApplyUpdates;
				m_notificationManager.AutoDownloadUpdatesActive = autoUpdateSettings.AutoDownloadUpdates;
				m_notificationManager.GameUpdateNotificationsActive = autoUpdateSettings.ShowUpdateNotifications;

				autoUpdateSettings.AutoApplyUpdatesChanged +=autoUpdateSettings_AutoApplyUpdatesChanged;
				autoUpdateSettings.AutoDownloadUpdatesChanged += autoUpdateSettings_AutoDownloadUpdatesChanged;
				autoUpdateSettings.ShowUpdateNotificationsChanged += autoUpdateSettings_ShowUpdateNotificationsChanged;
			}
			else
			{
				// If the launcher is run in this state (almost certainly in test mode), we're
				// likely going to play around with settings and restart quickly.  This introduces
				// extra lag which is undesirable, because we don't need notifications in this state.
				m_notificationManager.AutoApplyUpdatesActive = false;
				m_notificationManager.AutoDownloadUpdatesActive = false;
				m_notificationManager.GameUpdateNotificationsActive = false;
			}

			// Registers one notification Game per game item under the item's ID.
			// InformNotificationManagerOfStateChange later looks games up by that same ID.
			foreach(GameItem gameItem in LauncherItems.AllGames)
			{
				TALNOVIO.Launcher.Notification.Game notificationGame = new TALNOVIO.Launcher.Notification.Game(gameItem.ID, gameItem.DisplayName);
				m_notificationManager.Games.Add(notificationGame);
			}

			m_notificationManager.GamePatchStateNotificationClicked += m_notificationManager_GamePatchStateNotificationClicked;
		}

		// Finds the game whose ID equals the clicked notification's UniqueId. It opens that game's
		// update window as user-initiated, logs the click with the patch state, and stops at the
		// first match.
		void m_notificationManager_GamePatchStateNotificationClicked(NotificationManager.GamePatchStateNotificationClickedEventArgs e)
		{
			ICollection<GameItem> games = LauncherItems.AllGames;
			foreach (GameItem gameItem in games)
			{
				if (gameItem.ID == e.Game.UniqueId)
				{
					RequestToUpdate(gameItem, true);
					MetricsLogger.NotificationClicked(gameItem.ID, e.PatchState.ToString());
					break;
				}
			}
		}

		// The sender is the AutoUpdateSection whose setting changed; its current value is copied
		// into the notification manager.
		private void autoUpdateSettings_ShowUpdateNotificationsChanged(object sender, EventArgs e)
		{
			m_notificationManager.GameUpdateNotificationsActive = ((AutoUpdateSection)sender).ShowUpdateNotifications;
		}

		private void autoUpdateSettings_AutoDownloadUpdatesChanged(object sender, EventArgs e)
		{
			m_notificationManager.AutoDownloadUpdatesActive = ((AutoUpdateSection)sender).AutoDownloadUpdates;
		}

		private void autoUpdateSettings_AutoApplyUpdatesChanged(object sender, EventArgs e)
		{
			m_notificationManager.AutoApplyUpdatesActive = ((AutoUpdateSection)sender).AutoApplyUpdates;
		}

		// When the user becomes idle the method runs a sweep right away with the forced update
		// check switched on. The flag is cleared as soon as the synchronous sweep returns, so only
		// that sweep sees it.
		private void IdleTimer_UserIdleChanged(object sender, IdleTimeArgs args)
		{
			m_notificationManager.Idle = args.IsUserIdle;
			if (m_idleTimer.IsUserIdle)
			{
				m_userIdleForceCheckForUpdates = true;
				ThunkGameItemStates();
				m_userIdleForceCheckForUpdates = false;
			}
		}

		// Sweeps when no sweep has run yet, when more than five minutes have passed since the last
		// one, when a sweep was flagged, or on every tick while the user is idle. For example, an
		// active user with nothing flagged gets no sweep four minutes after the last one but gets
		// one six minutes after. Exceptions are logged and swallowed so they do not propagate out
		// of the timer event.
		private void IdleTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				if (m_timeLastThunked == DateTime.MaxValue
					|| DateTime.Now - m_timeLastThunked > TimeSpan.FromMinutes(5.0))
				{
					m_needToThunkGameItemStates = true;
				}

				if (m_idleTimer.IsUserIdle
					|| m_needToThunkGameItemStates)
				{
					ThunkGameItemStates();
				}

				// The counter grows by one per tick until it reaches secondsBeforeReduceWorkingSet
				// (5). The working set is then trimmed once, and doneWorkingSetTrim stops further
				// counting.
				if (!doneWorkingSetTrim)
				{
					if ((++workingSetTrimCounter) >= secondsBeforeReduceWorkingSet)
					{
						SystemUtilities.MinimizeProcessWorkingSetSize();
						doneWorkingSetTrim = true;
					}
				}

				// Saves the addendum file if any change was flagged since the last tick.
				SaveAddendumFileIfChanged();
			}
			catch (Exception ex)
			{
				Logger.LogAndSwallowException("There was an error while Thunking the GameItemStates", ex);
			}
		}
		#endregion

		#region Public methods
		// Uses a case-insensitive ID match and the first match wins. An unknown ID leaves the
		// selection unchanged, and a match goes through the CurrentLauncherItem setter, which
		// publishes it and refreshes the views.
		public void SelectItem(string itemID)
		{		
			foreach (LauncherItemBase item in LauncherItems.AllItems)
			{
				if (item.ID.Equals(itemID, StringComparison.OrdinalIgnoreCase))
				{                    
					CurrentLauncherItem = item;
					break;
				}
			}
		}        

		// After reskinning, the list's selection is set again from the current item when both the
		// list and the item exist.
		public void ReskinLauncher()
		{
			LoadAppropriateSkin();

			if (m_mainList != null && CurrentLauncherItem != null)
			{
				m_mainList.SelectItem(CurrentLauncherItem.ID);
			}
		}

		// Calls from other threads are forwarded to the main form's thread. A missing file shows
		// an error. The product ID read from the patch decides the path: the launcher's own ID
		// only starts a launcher update check. Any other ID goes through FindGameToPatch, and the
		// match is selected and patched if its state allows it.
		public void ApplyPatch(string patchFilename)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new ApplyPatchDelegate(ApplyPatch), new object[] { patchFilename });
			}
			else
			{
				if (!File.Exists(patchFilename))
				{
					DisplayError(SR.ExceptionFileNotFound(patchFilename));
					return;
				}

				PatcherProductID patchProductId = Patcher.PatchUtilities.PatchHelper.ExtractProductNameFromPatch(patchFilename);

				if (patchProductId.Equals(Program.LauncherProductID))
				{
					// This is kind of a weird case, because while someone has a patch loaded, it
					// wouldn't be legal for the launcher to be patching itself anyway.  Let's just go
					// find updates.
					CheckForLauncherUpdates();
				}
				else
				{
					GameItem item = FindGameToPatch(patchProductId, patchFilename);
					if (item != null)
					{
						string patchDir = Path.GetDirectoryName(patchFilename);

						// Only states that implement ICanApplyPatchState accept a patch file; any
						// other state shows an error naming the game and leaves it untouched.
						if (item.CurrentState is GameItem.ICanApplyPatchState)
						{
							CurrentLauncherItem = item;

							GameItem.ICanApplyPatchState currentState = (GameItem.ICanApplyPatchState)item.CurrentState;
							currentState.ForceApplyPatch(patchFilename);
						}
						else
						{
							DisplayError(SR.ErrorGameBeingPatchedInInvalidState(item.DisplayName));
						}
					}
				}
			}
		}

		/// <summary>
		/// An error dialog will be popped up/logged if no game or more than one matching games is found.
		/// </summary>
		protected GameItem FindGameToPatch(PatcherProductID productID, string patchOrManifestFilename)
		{
			// Considers only the installed games that carry the product ID. With exactly one, that
			// game is used. With several, the game whose current install folder equals the patch
			// file's folder is used. For example, with installs at C:\A and C:\B and a patch at
			// C:\B\x.patch, the install at B is chosen. Every other case returns null after an
			// error.
			GameItem item = null;
			IList<GameItem> games = LauncherItems.FindGamesByProductID(productID);
			if (games.Count == 0)
			{
				DisplayError(SR.ErrorNoProductsFoundToPatch(productID.ToString()));
			}
			else
			{
				List<GameItem> installedGames = new List<GameItem>();
				foreach (GameItem game in games)
				{
					if (game.IsInstalled)
					{
						installedGames.Add(game);
					}
				}

				if (installedGames.Count == 0)
				{
					DisplayError(SR.ErrorGameBeingPatchedIsntInstalled(productID.ToString()));
				}
				else if (installedGames.Count == 1)
				{
					item = installedGames[0];
				}
				else
				{
					string patchDir =
						Path.GetDirectoryName(patchOrManifestFilename);
					foreach (GameItem installedGame in installedGames)
					{
						if (PathUtilities.PathsAreEquivalent(patchDir, installedGame.CurrentInstallDirectory))
						{
							item = installedGame;
							break;
						}
					}
					if (item == null)
					{
						string installLocationsString = "";
						foreach (GameItem game in installedGames)
						{
							installLocationsString += string.Format(
								"{0} - ({1}){2}", game.DisplayName, game.CurrentInstallDirectory, Environment.NewLine);
						}
						DisplayError(SR.ErrorGameBeingPatchedMultipleInstalls(installLocationsString));
					}
				}
			}
			return item;
		}
        

		// Called on the UI thread whenever the CurrentLauncherItem state key changes, which
		// happens each time the CurrentLauncherItem setter assigns a different item.
		[StateChanged(LauncherWorkItem.StateConstants.CurrentLauncherItem, ThreadOption.UserInterface)]
		public void CurrentItemChanged(object sender, StateChangedEventArgs args)
		{
			RefreshCurrentItem();
		}

		// Forwards itself to the UI thread when needed. A null item clears the list panel's game.
		// In expanded mode a plain LauncherItem shows its InstalledUrl and no game in the list
		// panel. A GameItem is selected in the list and shows InstalledUrl when it is installed or
		// installing, otherwise NotInstalledUrl. The detail view is then shown in the
		// "expandedWorkspace" workspace.
		public void RefreshCurrentItem()
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new MethodInvoker(RefreshCurrentItem));
			}
			else
			{
				if (CurrentLauncherItem == null)
				{
					m_mainList.GameItem = null;
				}
				else
				{
					if (m_expandedModeEnabled)
					{
						IWorkspace workspace = Workspaces["expandedWorkspace"];
                        

						if (CurrentLauncherItem is LauncherItem)
						{
							LauncherItem currentItem = (LauncherItem)CurrentLauncherItem;
							m_webExpanded.Url = new Uri(currentItem.InstalledUrl);
							m_mainList.GameItem = null;
						}
						else if (CurrentLauncherItem is GameItem)
						{
							GameItem currentItem = CurrentLauncherItem as GameItem;
							m_mainList.GameItem = currentItem;
							m_mainList.SelectItem(currentItem.ID);
							if (currentItem != null)
							{
								if (currentItem.IsInstalled || currentItem.IsInstalling)
								{
									m_webExpanded.Url = new Uri(currentItem.InstalledUrl);
								}
								else
								{
									m_webExpanded.Url = new Uri(currentItem.NotInstalledUrl);
								}
							}
						}

						workspace.Show(m_webExpanded);
					}

					// Intentionally don't handle the standard non-expanded mode.
				}
			}
		}

		#endregion
                
		#region Events

		public event GameProcessEventHandler GameProcessStarted;
        // Raises the event with this work item as sender; the null check covers the case of no
        // subscribers.
        private void OnGameProcessStarted(GameProcessEventArgs args)
        {
            if (GameProcessStarted != null)
                GameProcessStarted(this, args);
        }

		public event GameProcessEventHandler GameProcessExited;
        private void OnGameProcessExited(GameProcessEventArgs args)
        {
            if (GameProcessExited != null)
                GameProcessExited(this, args);
        }

		// Moves the game event subscriptions from the old list to the new one. Removing with new
		// delegate instances works because delegates compare equal when their target and method
		// match. A new list also flags a sweep so its games are evaluated on the next tick.
		[StateChanged(StateConstants.LauncherItems, ThreadOption.UserInterface)]
		public void CurrentItemListChanged(object sender, StateChangedEventArgs args)
		{
			//Remove any old event handlers
			if (args.OldValue != null)
			{
				ItemList oldList = (ItemList)args.OldValue;
				foreach (GameItem gameItem in oldList.AllGames)
				{
					gameItem.StateMachineStateChanged -= new StateMachineStateChangedEventHandler(game_StateMachineStateChanged);
					gameItem.ProcessStarted -= new GameProcessEventHandler(game_ProcessStarted);
					gameItem.ProcessExited -= new GameProcessEventHandler(game_ProcessExited);
					gameItem.PropertyChanged -= new PropertyChangedEventHandler(game_PropertyChanged);
				}
			}

			if (args.NewValue != null)
			{
				ItemList newList = (ItemList)args.NewValue;
				foreach(GameItem gameItem in newList.AllGames)
				{
					gameItem.StateMachineStateChanged += new StateMachineStateChangedEventHandler(game_StateMachineStateChanged);
					gameItem.ProcessStarted += new GameProcessEventHandler(game_ProcessStarted);
					gameItem.ProcessExited += new GameProcessEventHandler(game_ProcessExited);
					gameItem.PropertyChanged += new PropertyChangedEventHandler(game_PropertyChanged);
				}

				m_needToThunkGameItemStates = true;
			}
		}

		// Reacts only to CurrentInstallDirectory changes on installed games. When the old folder
		// is known and the game is not installed there, a message reports the change from old to
		// new. The folder permissions are then checked again for all installed games.
		private void game_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentInstallDirectory")
			{
				GameItem gameItem = sender as GameItem;
				GameItem.CustomPropertyChangedEventArgs args = e as GameItem.CustomPropertyChangedEventArgs;

				if(gameItem != null && args != null && gameItem.IsInstalled)
				{
					if(args.OldValue != null && (!gameItem.IsInstalledInDirectory(args.OldValue.ToString())))
					{
						LauncherMessageBox.Show(
							SR.ErrorRevertInstallDirectory(
							gameItem.DisplayName, args.NewValue.ToString(), args.OldValue.ToString()),
							SR.ErrorGameNotInstalledTitle(gameItem.DisplayName),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}

					GuaranteeFullAccessToGameDirectories();
				}
			}
		}

        // Re-raises the start event, then closes the game's launching window on the UI thread if
        // its details were showing. It exits the launcher when AfterLaunchBehavior is
        // ExitLauncher.
        private void game_ProcessStarted(object game, GameProcessEventArgs e)
        {
            OnGameProcessStarted(e);

			GameItem gi = (GameItem)game;

			if (gi.IsShowingDetails)
			{
				LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(gi.ID);
				if (item != null)
				{
					MainForm.Invoke(new MethodInvoker(item.Terminate));
				}
			}

			LauncherSettings settings = TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings;
			if (settings.AfterLaunchBehavior == AfterLaunchBehavior.ExitLauncher)
			{
				Application.Exit();
			}
        }

        private void game_ProcessExited(object sender, GameProcessEventArgs args)
        {
            OnGameProcessExited(args);
        }

		// The notification manager is updated first, then one branch runs for the new state. Every
		// change, whatever its kind, flags a sweep for the next tick.
		private void game_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
		{
			GameItem game = (GameItem)sender;

			InformNotificationManagerOfStateChange(game, args.OldState, args.NewState);

			// On entering the launch delay the shell may hide to the tray, depending on
			// AfterLaunchBehavior, and the working set is always trimmed.
			if (args.NewState is GameItem.LaunchDelayState)
			{
				LauncherSettings settings = TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings;
				if (settings.AfterLaunchBehavior == AfterLaunchBehavior.MinimizeLauncherToTray)
				{
					MainForm.HideAndMinimize();
				}
				SystemUtilities.MinimizeProcessWorkingSetSize();
			}
			else if (args.NewState is GameItem.ErrorState)
			{
				GameItem.ErrorState objState = (GameItem.ErrorState)args.NewState;
				UserFriendlyException objException = objState.TriggeringException as UserFriendlyException;

				if (objException != null)
				{
					// An UnsupportedPatchVersion error triggers a launcher update check instead of
					// other handling.
					if (objException.ErrorId == ErrorTypeId.UnsupportedPatchVersion)
					{
						// Sometimes we'll get these after making the game 'ready to patch.'  This is
						// because we know that the launcher and launcher patcher might get
						// patched while it's still executing, so we let the patcherpatcher upgrade
						// itself if needed.  This improves automated patching in rare cases.
						CheckForLauncherUpdates();
					}
				}
			}
			else if( args.NewState is GameItem.ApplyingUpdatesState )
			{
				// Entering ApplyingUpdatesState opens or re-shows the game's window as not
				// user-initiated, so a newly created window opens minimized. It also sweeps again.
				RequestToUpdate(game, false);
			}
			else if (args.NewState is GameItem.CancellingApplyingUpdatesState)
			{
				CloseWorkingGameWindow(game);
			}
			else if (args.NewState is GameItem.DownloadingUpdatesPausedState)
			{
				CloseWorkingGameWindow(game);
			}
			else if ((args.NewState is GameItem.ReadyToPlayState) || (args.NewState is GameItem.ReadyToPlayPatchableState))
			{
				// Reaching a ready-to-play state after a launch closes the working window.
				// Reaching it any other way closes the window only if the launching work item was
				// never activated.
				if ((args.OldState is GameItem.LaunchDelayState)
					|| (args.OldState is GameItem.LaunchingState))
				{
					CloseWorkingGameWindow(game);
				}
				else
				{
					LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(game.ID);
					if ((item != null) && (!item.WasEverActivated))
					{
						//somehow when they updated from game item in non show detail mode
						//and do not need to re-launch the game
						CloseWorkingGameWindow(game);
					}
				}
			}
			m_needToThunkGameItemStates = true;
		}

		// Maps game states onto notification PatchState values and always copies ServerVersion
		// into NextVersion. The indexer relies on the per-ID registration done in
		// InitNotificationManager. CancellingApplyingUpdates suspends notifications until the next
		// ReadyToApplyUpdates turns them back on, and any state not listed leaves PatchState as it
		// was.
		private void InformNotificationManagerOfStateChange(GameItem gameItem, IState oldState, IState newState)
		{
			if (m_notificationManager != null)
			{
				TALNOVIO.Launcher.Notification.Game game = m_notificationManager.Games[gameItem.ID];
				game.NextVersion = gameItem.ServerVersion;
				if (newState is GameItem.ReadyToDownloadUpdatesState)
				{
					game.PatchState = PatchState.PatchDownloadRequired;
				}
				else if (newState is GameItem.DownloadingUpdatesState)
				{
					game.PatchState = PatchState.PatchDownloadStarted;
				}
				else if (newState is GameItem.ReadyToApplyUpdatesState)
				{
					game.PatchState = PatchState.PatchApplyRequired;
					game.SuspendPatchStateNotifications = false;
				}
				else if (newState is GameItem.ApplyingUpdatesState)
				{
					game.PatchState = PatchState.PatchApplyStarted;
				}
				else if ((newState is GameItem.ReadyToPlayState) || (newState is GameItem.ReadyToPlayPatchableState))
				{
					game.PatchState = PatchState.ReadyToPlay;
				}
				else if ((newState is GameItem.InstallingState) || (newState is GameItem.PreparingToInstallState))
				{
					game.PatchState = PatchState.InstallStarted;
				}
				else if (newState is GameItem.CancellingApplyingUpdatesState)
				{
					game.SuspendPatchStateNotifications = true;
				}
			}
		}

		// Fetches the LauncherUpdatesChecker registered in InitServices and asks it to check.
		private void CheckForLauncherUpdates()
		{
			LauncherUpdatesChecker updatesChecker = this.Services.Get<LauncherUpdatesChecker>();
			updatesChecker.CheckForUpdates();
		}

		// Event broker subscription, delivered on the UI thread, that offers the user a restart
		// when launcher updates arrive.
		[EventSubscription("LauncherUpdatesAvailable", ThreadOption.UserInterface)]
		public void HandleLauncherUpdatesAvailable(object sender, EventArgs args)
		{
			PromptForUpdateRestart();
		}

		private delegate bool PromptForUpdateRestartDelegate();
		// Forwards itself to the UI thread and returns the bool result through Invoke. The prompt
		// is registered in SmartParts while it is shown, then disposed and removed in the finally
		// block. Cancel returns false without restarting, and any other result leads to Restart.
		private bool PromptForUpdateRestart()
		{
			if (MainForm.InvokeRequired)
			{
				return (bool)MainForm.Invoke(new PromptForUpdateRestartDelegate(PromptForUpdateRestart));
			}
			else
			{
				RestartPrompt restartPrompt =
					new RestartPrompt(SR.RestartReasonNeedsToUpdate, 15);
				restartPrompt.StartPosition = FormStartPosition.CenterParent;
				SmartParts.Add(restartPrompt);
				try
				{
					DialogResult result = restartPrompt.ShowDialog(MainForm);
					if(result == DialogResult.Cancel)
					{
						return false;
					}
				}
				finally
				{
					restartPrompt.Dispose();
					SmartParts.Remove(restartPrompt);
				}
				return Restart();
			}
		}


		[EventSubscription("LauncherSettingsChanged", ThreadOption.UserInterface)]
		public void HandleLauncherSettingsChanged(object sender, LauncherSettingsChangedEventArgs args)
		{
			// Only a settings change that reports RestartRequired leads to the restart prompt.
			if (args.RestartRequired)
			{
				PromptForSettingsRestart();
			}
		}

		private delegate bool PromptForSettingsRestartDelegate();
		// Has the same shape as PromptForUpdateRestart. The OK and Cancel results are recorded as
		// button metrics, Cancel returns false, and any other dialog result also falls through to
		// Restart.
		private bool PromptForSettingsRestart()
		{
			if (MainForm.InvokeRequired)
			{
				return (bool)MainForm.Invoke(new PromptForSettingsRestartDelegate(PromptForSettingsRestart));
			}
			else
			{
				SettingsRestartPrompt restartPrompt =
					new SettingsRestartPrompt();
				restartPrompt.StartPosition = FormStartPosition.CenterParent;
				SmartParts.Add(restartPrompt);
				try
				{
					switch (restartPrompt.ShowDialog(MainForm))
					{
						case DialogResult.Cancel:
							MetricsLogger.ButtonClicked("Launcher", "SettingsRestartPrompt", "RestartLater");
							return false;
						case DialogResult.OK:
							MetricsLogger.ButtonClicked("Launcher", "SettingsRestartPrompt", "RestartNow");
							break;
					}
				}
				finally
				{
					restartPrompt.Dispose();
					SmartParts.Remove(restartPrompt);
				}
				return Restart();
			}
		}

		private delegate bool RestartDelegate();
		// Schedules the launcher executable in the entry assembly's folder to run at shutdown with
		// the switch shown, then asks the application to exit. It returns true once the exit has
		// been requested.
		private bool Restart()
		{
			if (MainForm.InvokeRequired)
			{
				return (bool)MainForm.Invoke(new RestartDelegate(Restart));
			}
			else
			{
				string appDir = Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath);
				string launcherPath = Path.Combine(appDir, "NCLauncher.exe");
				Program.RunProgramOnShutdown(launcherPath, "/WaitForPreviousShutdown+");
				Application.Exit();
				return true;
			}
		}
		#endregion
                    
		#region Item management 

		public void ThunkGameItemStates()
		{
			ThunkGameItemStates(null, null);
		}

		//Note that this method MUST be thread safe.  It gets called on both the
		//main thread as well as the periodic sweep thread.
		private void ThunkGameItemStates(GameItem initatingGame, StateMachineStateChangedEventArgs args)
		{
			// The whole sweep runs under lock(this) so callers on the timer and UI paths do not
			// interleave. Monitor locks are reentrant, so a call chain that reaches this method
			// again on the same thread does not block.
			lock (this)
			{
				try
				{
					// Cleared and stamped at the start so any change flagged while the sweep runs
					// still requests another sweep.
					m_needToThunkGameItemStates = false;
					m_timeLastThunked = DateTime.Now;

					//Generate a list of desired actions
					List<DesiredStateTransition> transitions =
						new List<DesiredStateTransition>();

					AutoUpdateSection autoUpdateSettings =
						(AutoUpdateSection)TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/AutoUpdate");

					// When any game is running, the idle-forced update check is suppressed for
					// every game.
					bool anyGameRunning = false;
					foreach (GameItem gameItem in LauncherItems.AllGames)
					{
						if (gameItem.IsRunning)
						{
							anyGameRunning = true;
							break;
						}
					}

					foreach (GameItem gameItem in LauncherItems.AllGames)
					{
						DesiredStateTransition transition = null;

						// Games default to background priority, and a game whose details window is
						// open becomes MustPerform.
						StateTransitionPriority priority = StateTransitionPriority.IfResourcesFree;

						//If this is the game being shown
						if (gameItem.IsShowingDetails)
						{
							//then it is a 'must perform' it, because user can see it
							priority = StateTransitionPriority.MustPerform;

							//If the game is in an Error state, then close its deskbar
							if (gameItem.CurrentState is GameItem.ErrorState)
							{
								// A visible game in an error state has its working window closed
								// and gets no transition at all.
								CloseWorkingGameWindow(gameItem);
								continue;
							}
							//If the game is ready to run and should be launched after the update is complete
							//(i.e. the user initiated the run sequence from the main list with updates available)
							else if (gameItem.CurrentGameState is GameItem.ICanRunState)
							{
								// A visible runnable game gets Run only when its launching work
								// item asked to launch once the update completes.
								LaunchingGameWorkItem launchGameItem =
									WorkItems.Get<LaunchingGameWorkItem>(gameItem.ID);

								if (launchGameItem != null && launchGameItem.ShouldLaunchWhenUpdateComplete)
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.Run, priority);
								}
							}
							else if (gameItem.CurrentGameState is GameItem.DownloadingUpdatesPausedState)
							{
								// A visible paused download resumes and then applies.
								transition = new DesiredStateTransition(
									gameItem, WorkItemDrivenTransition.ResumeDownloadingUpdatesAndApply, priority);
							}
						}

						//If the game is in an Error state, then don't make any automatic actions on it,
						//but if it's in a resumable state, then we'll start over.
						if (gameItem.CurrentState is GameItem.ErrorState)
						{
							GameItem.ErrorState errorState =
								(GameItem.ErrorState)gameItem.CurrentState;

							// Errors that cannot be resumed skip the game; resumable ones fall
							// through to the normal checks below.
							if (!errorState.IsResumable)
							{
								continue;
							}
						}

						if (transition == null)
						{
							if (gameItem.CurrentState is GameItem.ICanCheckForUpdatesState)
							{
								// A check is queued when the game has never checked (MaxValue),
								// when it is already in ReadyToCheckForUpdatesState, or when an
								// idle sweep forces it with no game running. Otherwise it waits
								// for the poll interval: with MinutesBetweenGameUpdatePolls at 60,
								// a check made 61 minutes ago is due and one made 59 minutes ago
								// is not.
								if (gameItem.TimeLastCheckedForUpdates == DateTime.MaxValue
									|| (gameItem.CurrentState is GameItem.ReadyToCheckForUpdatesState)
									|| (m_userIdleForceCheckForUpdates && !anyGameRunning))
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.CheckForUpdates, priority);
								}
								else if (DateTime.Now - gameItem.TimeLastCheckedForUpdates
									>
									TimeSpan.FromMinutes(autoUpdateSettings.MinutesBetweenGameUpdatePolls))
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.CheckForUpdates, priority);
								}
							}
							else if (gameItem.CurrentState is GameItem.ReadyToDownloadUpdatesState)
							{
								// Downloads are queued for visible games, or for background games
								// when AutoDownloadUpdates is on.
								if ((priority == StateTransitionPriority.MustPerform)
									|| autoUpdateSettings.AutoDownloadUpdates)
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.DownloadUpdates, priority);
								}
							}
							else if (gameItem.CurrentState is GameItem.ReadyToPlayUpdateState)
							{
								// ReadyToPlayUpdate always asks for a download; its priority still
								// decides whether the bandwidth limit applies.
								transition = new DesiredStateTransition(
									gameItem, WorkItemDrivenTransition.DownloadUpdates, priority);
							}
							else if (gameItem.CurrentState is GameItem.DownloadingIncrementalUpdateState)
							{
								// ForceLaunch is set by RequestToLaunch. It is consumed here: the
								// Run request is queued and ForceLaunch and DeletePatches are
								// reset so it fires once.
								if (gameItem.ForceLaunch)
								{
									transition = new DesiredStateTransition(gameItem, WorkItemDrivenTransition.Run, priority);
									gameItem.ForceLaunch = false;
									gameItem.DeletePatches = false;
								}
							}
							else if (gameItem.CurrentState is GameItem.ReadyToApplyUpdatesState)
							{
								// A visible game applies at once. A background game applies only
								// when auto-apply is on, the user is idle and every processor is
								// under the CPU threshold.
								if (priority == StateTransitionPriority.MustPerform)
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.ApplyUpdates, priority);
								}
								else if (autoUpdateSettings.AutoApplyUpdates
									&& m_idleTimer.IsUserIdle
									&& IsCpuUsageBelowThreshold)
								{
									transition = new DesiredStateTransition(
										gameItem, WorkItemDrivenTransition.ApplyUpdates, priority);
								}
							}
						}

						if (transition != null)
						{
							transitions.Add(transition);
						}
					}

					//Since we want the higher priority items processed first (and we want to avoid devoting
					//too many resources to any one task) we sort the transition list and add transitions
					//in the sorted order until we are no longer allowed to add them.
					transitions.Sort();

					// Each request is tried once in sorted order and its result is not used. A
					// refused request is rebuilt and retried only on a later sweep.
					foreach (DesiredStateTransition transition in transitions)
					{
						transition.TransitionIfAble(this);
					}
				}
				catch (Exception ex)
				{
					// Errors are passed to Logger.LogAndThrowException.
					Logger.LogAndThrowException("There was an error while thunking the item states. This is probably fatal.", ex);
				}
			}
		}

		public void DisableOtherGamesLaunching(GameItem excludedGame)
		{
			// Clears ShouldLaunchWhenUpdateComplete on every other game's launching work item, so
			// a later sweep queues Run for no game except the excluded one.
			foreach (GameItem gameItem in LauncherItems.AllGames)
			{
				if (gameItem != excludedGame)
				{
					LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(gameItem.ID);
					if (item != null)
					{
						item.ShouldLaunchWhenUpdateComplete = false;
					}
				}
			}
		}

		public bool IsCpuUsageBelowThreshold
		{
			get
			{
				// Reports true when no tracker exists or it is disabled. Otherwise it asks whether
				// all processors are under AutoApplyProcessorUsageThreshold from the AutoUpdate
				// settings.
				bool isBelowThreshold = true;
				if (m_cpuUsageTracker != null && m_cpuUsageTracker.Enabled)
				{
					AutoUpdateSection autoUpdateSettings =
						(AutoUpdateSection)TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/AutoUpdate");

					isBelowThreshold = m_cpuUsageTracker.AllProcessorsUnderThreshold(autoUpdateSettings.AutoApplyProcessorUsageThreshold);
				}
				return isBelowThreshold;
			}
		}

		/// <summary>
		/// We need a delegate in order to perform window actions.
		/// </summary>
        private delegate void CloseWorkingGameWindowDelegate(GameItem game);
		private void CloseWorkingGameWindow(GameItem game)
		{
			// Forwards itself to the UI thread. It terminates the game's launching work item
			// unless that item is missing or already terminated.
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(
					new CloseWorkingGameWindowDelegate(CloseWorkingGameWindow), new object[] { game });
			}
			else
			{
				LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(game.ID);
				if (item != null && item.Status != WorkItemStatus.Terminated)
				{
					item.Terminate();
				}
			}
		}

		#endregion

		#region Skinning

		private void LoadAppropriateSkin()
		{
			// Uses the current item's skin when an item is selected, otherwise the skin named in
			// the settings/skin section.
			LauncherItemBase item = CurrentLauncherItem;
			if (item != null)
			{
				m_mainForm.LoadSkin(item.Skin);
			}
			else
			{
				LoadDefaultSkin();
			}
		}
		#endregion

		#region UI management

		private void InitializeExpandedViews()
		{                       
			// Relies on m_idleTimer having been created by InitServices.
			m_webExpanded = new WebDetailView(this, false, m_idleTimer);
		}

		private void InitializeListView()
		{            
			//Add the list of games
			m_mainList = new LauncherItemView(this);

			// The items are loaded, and loaded again whenever the region setting changes.
			m_mainList.LoadItems();

			LauncherSettings settings = TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings;
			settings.RegionChanged += launcherSettings_RegionChanged;

			// Re-selects the current item if one exists; otherwise the "DefaultItem" entry
			// returned by the list becomes the current item.
			if (CurrentLauncherItem != null)
			{
				m_mainList.SelectItem(CurrentLauncherItem.ID);
			}
			else
			{
				CurrentLauncherItem = m_mainList.SelectItem("DefaultItem");
			}
            
			IWorkspace workspace = Workspaces["listWorkspace"];
			workspace.Show(m_mainList);
		}

		private void launcherSettings_RegionChanged(object sender, EventArgs e)
		{
			if (m_mainList != null)
			{
				m_mainList.LoadItems();
			}
		}

		private void LoadDefaultSkin()
		{
			SkinSection skin =
				(SkinSection)TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/skin");
			m_mainForm.LoadSkin(skin.Name);
		}

		protected override void OnRunStarted()
		{
			base.OnRunStarted();
		}

		#endregion
        
		#region Webpage Commands
		/// <summary>
		/// This method is meant to be called from a webpage command.  (i.e. normal
		/// conditions will be met if it is called from any state other than Ready to Play.)
		/// </summary>
		public bool RequestToCheckForUpdates(GameItem game)
		{

			// Returns true only when some time has passed since the last check and an
			// IPatcherManager service is registered; it does not start a check itself. A game that
			// has never checked holds MaxValue, so Now minus it is negative and the result is
			// false.
			if (DateTime.Now - game.TimeLastCheckedForUpdates
				> TimeSpan.FromMinutes(0))
			{
				IPatcherManager patcherManager =
					Services.Get<IPatcherManager>();
				if (patcherManager != null)
				{
					return true;
				}
			}
			return false;
		}

		public bool RequestRepair(GameItem game)
		{
			// Opens the game's working window as user-initiated, without launch, when an
			// IPatcherManager service is registered.
			IPatcherManager patcherManager =
				Services.Get<IPatcherManager>();
			if (patcherManager != null)
			{
				PopUpWorkingGameWindow(game, true, false, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool RequestToDownloadUpdates(GameItem game)
		{
			return true;
		}

		public bool RequestToApplyUpdates(GameItem game)
		{
			// Same as the two-argument overload without running the game afterwards.
			return RequestToApplyUpdates(game, false);
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool RequestToApplyUpdates(GameItem game, bool forceRunAfterUpdating)
		{
			// A warning is shown when another game has a running process, and Cancel there returns
			// false. Otherwise the game's window opens as user-initiated and a sweep follows.
			// Because the window marks the game as showing details, the sweep builds a MustPerform
			// ApplyUpdates when the game is ready to apply.
			bool shouldUpdate = true;

			bool anotherGameIsRunning = false;
			foreach (GameItem gameItem in LauncherItems.AllGames)
			{
				// A started game goes back to its ready state and is known by its running process
				// (IsRunning); RunningState is never entered.
				if (gameItem != game && gameItem.IsRunning)
				{
					anotherGameIsRunning = true;
				}
			}

			if (anotherGameIsRunning)
			{
				DialogResult result = LauncherMessageBox.Show(
					SR.ApplyWhileOtherGameRunningText,
					SR.ApplyWhileOtherGameRunningCaption,
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning);

				if (result == DialogResult.OK)
				{
					shouldUpdate = true;
				}
				else
				{
					shouldUpdate = false;
				}
			}

			if (shouldUpdate)
			{
				PopUpWorkingGameWindow(game, true, false, forceRunAfterUpdating);
				ThunkGameItemStates();
			}			
                        
			return shouldUpdate;
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool SelectGame(CommandLine aCommandLine)
		{
			// Resolves the game, sets its arguments and optional start location, and makes it
			// current. Thin-patcher mode then launches with forced launch-when-ready, and
			// StartUpdating requests an apply. The result is false only when no game was resolved,
			// including when the start location was rejected.
			GameItem theGame = GetGameAndSetArgs(aCommandLine.LaunchGame, aCommandLine.GameArguments, aCommandLine.StartLocation, aCommandLine.MoreGameArgs);

			if (theGame != null)
			{
				CurrentLauncherItem = theGame;

				if (aCommandLine.ThinPatcherMode)
				{
					RequestToLaunch(theGame, true, true);
				}
				else if (aCommandLine.StartUpdating)
				{
					RequestToApplyUpdates(theGame);
				}
				return true;
			}
			return false;
		}

		public void SpawnInternalInstaller()
		{
			// Shows an informational message only; nothing is installed.
			LauncherMessageBox.Show(MainForm,
				"This method of installing games is obsolete.\n" +
				"It is recommended that you run the Launcher in TestMode and use the 'Install' button instead.\n" +
				"Please see this URL for more information: http://docs.example/ow.asp?QALauncherConfiguration",
				"",
				MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
		}

		public GameItem GetGameByID(string gameId)
		{
			// Figure out what GameItem this is.
			foreach (GameItem gameItem in LauncherItems.AllGames)
			{
				if (gameItem.ID.Equals(gameId, StringComparison.OrdinalIgnoreCase))
				{
					return gameItem;
				}
			}

			return null;
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool ChangeGameInstallDirectory(GameItem gameItem, string installDirectory, bool skipPromptsIfPossible)
		{
			// Returns true at once when the folder is already the current one. Otherwise the game
			// must be found installed at the target first. A non-installable game only searches
			// the new folder. An installable one may prompt before calling
			// SearchForInstallDirectory. Success is judged afterwards by whether the game's
			// current folder now equals the requested one.
			if (string.IsNullOrEmpty(installDirectory))
			{
				return false;
			}

			if (PathUtilities.PathsAreEquivalent(gameItem.CurrentInstallDirectory, installDirectory))
			{
				//No action is required
				return true;
			}

			// IsInstalledInDirectory is called with both extra flags false; the game must pass it
			// before any change is made.
			if (!gameItem.IsInstalledInDirectory(installDirectory, false, false))
			{
				LauncherMessageBox.Show(MainForm,
					SR.ErrorGameNotProperlyInstalledInSelectedFolder(gameItem.DisplayName, installDirectory),
					SR.GenericWindowCaption,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return false;
			}

			if (!gameItem.IsInstallable)
			{
				//We can just switch to the new directory, because there are no
				//issues with repair, manifests, etc. ...
				gameItem.SearchForInstallDirectory(installDirectory);
			}
			else
			{
				// cancellingOperation stays true only when no other game claims the target folder,
				// and only then is the plain confirmation prompt shown, unless prompts are
				// skipped. When another game is found, OK marks it removed manually and makes it
				// forget its folder, and Cancel returns false.
				bool cancellingOperation = true;

				//find if any other games is installed in the destination directory
				GameItem thePreviousGame = null;
				thePreviousGame = FindGameInstalledAtDirectory(installDirectory);

				if (thePreviousGame != null)
				{
					cancellingOperation = false;

					DialogResult result = LauncherMessageBox.Show(
						SR.ShouldInstallOverOtherGameText(gameItem.DisplayName, installDirectory, thePreviousGame.DisplayName),
						SR.ShouldInstallOverOtherGameTitle(gameItem.DisplayName, installDirectory, thePreviousGame.DisplayName),
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning);

					if (result == DialogResult.OK)
					{
						thePreviousGame.RemovedManually = true;
						thePreviousGame.ForgetInstallDirectoryWithoutRescanning(false);
					}
					else
					{
						return false;
					}

				}


				if (cancellingOperation && !skipPromptsIfPossible)
				{
					DialogResult result = LauncherMessageBox.Show(
						SR.ShouldInstallToDirectoryText(gameItem.DisplayName, installDirectory),
						SR.ShouldInstallToDirectoryTitle(gameItem.DisplayName, installDirectory),
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Question);
					if (result == DialogResult.OK)
					{
					}
					else
					{
						//The user has indicated that no action is to be taken --
						//which will leave the game thinking it's not installed
						//anywhere.
						return false;
					}
				}

				//The game is installable, so to change to the new directory
				//we have to tell the item we've been installed there --
				//this will terminate any verification process that is going on,
				//and will perform a new verification (our new 'manifest') that
				//will locate the new install directory.

				//If the game is not truly installed there, then the
				//launcher should remain 'not installed.'

				//If the game object already knows about our typed-in install directory,
				//we mark that we are verifying the install directory.  This allows the
				//game item to flag the directory as removed manually.
				gameItem.SearchForInstallDirectory(installDirectory, true, true);
			}

			// On success a repairable game gets a repair recommendation unless prompts are
			// skipped.
			if (PathUtilities.PathsAreEquivalent(gameItem.CurrentInstallDirectory, installDirectory))
			{
				if (gameItem.IsRepairable && !skipPromptsIfPossible)
				{
					LauncherMessageBox.Show(MainForm,
						SR.RecommendRepairAfterDirectoryChange(gameItem.DisplayName),
						SR.GenericWindowCaption,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}

				return true;
			}
			else
			{
				// On failure the message depends on whether the game still counts as installed
				// somewhere else.
				if (gameItem.IsInstalled)
				{
					//Must not have removed the manually removed flag
					LauncherMessageBox.Show(
						SR.ErrorRevertInstallDirectory(gameItem.DisplayName, gameItem.CurrentInstallDirectory, installDirectory),
						SR.ErrorGameNotInstalledTitle(gameItem.DisplayName),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				else
				{
					LauncherMessageBox.Show(MainForm,
						SR.ErrorGameNotProperlyInstalledInSelectedFolder(gameItem.DisplayName, installDirectory),
						SR.GenericWindowCaption,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
			}
			return false;
		}


		public GameItem GetGameAndSetArgs(string gameId, string gameArgs, string desiredStartLocation, string moreGameArgs)
		{
			// Returns null for an unknown ID, and also when a requested start location cannot be
			// applied.
			GameItem gameItem = GetGameByID(gameId);
			if (gameItem != null)
			{
				if (!String.IsNullOrEmpty(desiredStartLocation))
				{
					if (!ChangeGameInstallDirectory(gameItem, desiredStartLocation, true))
					{
						return null;
					}
				}

				// moreGameArgs takes precedence and gameArgs is appended after a space when it is
				// not empty. For example, "-x" with "-y" gives "-x -y", and gameArgs alone
				// replaces the arguments.
				if (moreGameArgs != null)
				{
					gameItem.StubGameArguments = moreGameArgs;

					if (gameArgs != null && gameArgs != "")
					{
						gameItem.StubGameArguments = (gameItem.StubGameArguments + ' ' + gameArgs);
					}
				}
				else if (gameArgs != null)
				{
					gameItem.StubGameArguments = gameArgs;
				}
			}
			return gameItem;
		}

		/*
		 * Find a game that is installed in a directory
		 */
		public GameItem FindGameInstalledAtDirectory(string directory)
		{
			// Returns the first game whose current install folder is equivalent to the given one,
			// or null.
			foreach (GameItem gameItem in LauncherItems.AllGames)
			{
				if (PathUtilities.PathsAreEquivalent(gameItem.CurrentInstallDirectory, directory))
				{
					return gameItem;
				}
			}
			return null;
		}

		protected bool IsMainFormMinimizedOrHidden
		{
			get
			{
				// A missing main form counts as hidden, so callers get true instead of an
				// exception.
				return (MainForm == null)
					|| (MainForm.WindowState == FormWindowState.Minimized
					|| !MainForm.Visible);
			}
		}

		// Marks the game as showing details first, which raises its download priority to
		// Foreground. Each game has at most one LaunchingGameWorkItem, keyed by its ID: an
		// existing one is shown again, and a new one is initialized, hooked for termination and
		// run in the non-modal workspace.
		public void PopUpWorkingGameWindow(GameItem gameItem, bool userInitiated, bool allowLaunchIfReady, bool forceLaunchWhenReady)
		{			
			//Update UI
			SetGameAsShowingDetails(gameItem, true);

			//Make sure that the LaunchingGameWorkItem conditions are set properly.
			//if it's doing a patch and the user wants to play, it means the user wants to cancel and play
			//for other reasons, we are gonna complete the action, if the user wants to abort the action, we are not run

			LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(gameItem.ID);
			if (item == null)
			{
				item = WorkItems.AddNew<LaunchingGameWorkItem>(gameItem.ID);
				item.Initialize(gameItem);

				item.Terminating += LaunchingGameWorkItem_Terminating;

				// New windows open minimized unless the user initiated the request. The flag is
				// set on the shared workspace just before Run and keeps its value until the next
				// assignment.
				m_nonModalWorkspace.ForceNewWindowsToBeMinimized = !userInitiated;
				item.Run(m_nonModalWorkspace, allowLaunchIfReady, forceLaunchWhenReady);
			}
			else
			{
				item.Show(allowLaunchIfReady);
			}
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool RequestToLaunch(GameItem gameItem, bool userInitiated, bool forceLaunchWhenReady)
		{
			// Only installed games launch. For a running game the method decides between switching
			// to its window and starting another instance. A game in
			// DownloadingIncrementalUpdateState gets ForceLaunch so the sweep queues Run.
			// Otherwise the game becomes current, its window opens allowing launch, and a sweep
			// follows.
			if (gameItem.IsInstalled)
			{
				//Check to see if the game is already running
				if (gameItem.IsRunning)
				{
					bool shouldSwitchTo = true;
					LauncherSettings launcherSettings = TALNOVIO.Launcher.Settings.LauncherConfigurationManager.LauncherSettings;
					DialogResult result = DialogResult.Cancel;
					// Asks only when settings request a prompt and the game can be both switched
					// to and run again. Yes switches, No starts another instance, and any other
					// answer returns true doing nothing.
					if (launcherSettings.PromptForMultipleInstances && gameItem.CanBeSwitchedTo && gameItem.CanRunMultipleInstances)
					{
						LaunchAnotherInstancePrompt prompt =
							new LaunchAnotherInstancePrompt(gameItem.DisplayName);

						result = prompt.ShowDialog();
						if (result == DialogResult.Yes)
						{
							//set the flag here, so we don't need to launch the game again when we finish switching
							shouldSwitchTo = true;
						}
						else if (result == DialogResult.No)
						{
							shouldSwitchTo = false;
						}
						else
						{
							return true;
						}
					}
					else if(gameItem.CanBeSwitchedTo)
					{
						shouldSwitchTo = true;
					}
					else if(!gameItem.CanRunMultipleInstances)
					{
						LauncherMessageBox.Show(
							SR.GameAlreadyRunningCantSwitchOrRunAgain(gameItem.DisplayName),
							SR.AnotherInstanceAlreadyRunningCaption(gameItem.DisplayName), 
							MessageBoxButtons.OK
							);
						return true;
					}
                    
					if (shouldSwitchTo)
					{
						/*
						 * Switching to existing application window if any
						 */
						string executableFilename =						
							PathUtilities.GetLastPartOfPath(gameItem.ExecutableFilename);
						// The ".exe" suffix is dropped because Process.GetProcessesByName expects
						// a name without extension; for example "game.exe" becomes "game", and
						// other names pass through unchanged.
						string executableFilenameWith_exe =
							executableFilename.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
								? executableFilename.Substring(0, executableFilename.Length - ".exe".Length)
								: executableFilename;

						Process[] processes = Process.GetProcessesByName(executableFilenameWith_exe);
						// Only the first matching process is used. When bringing it to the
						// foreground does not return 1, the method falls through to the normal
						// launch path below.
						if (processes.Length > 0)
						{
							IntPtr mainWindowHandle = processes[0].MainWindowHandle;
							if (Win32.SetForegroundWindow(mainWindowHandle) == 1)
							{
								Win32.ShowWindow(mainWindowHandle, 9);
								return true;
							}
						}
					}
				}
				if (gameItem.CurrentState is GameItem.DownloadingIncrementalUpdateState)
				{
					//This only happens in one case
					//State 1 : Player patch got up to date (downloaded is patched), but AddOns is not patch up to date (downloaded, and still downloading)
					//After we got the update cancellation notification, before we update any state, user clicked on the button and triggered RequesttoRun
					gameItem.ForceLaunch = true;
					forceLaunchWhenReady = true;
				}
				CurrentLauncherItem = gameItem;
				PopUpWorkingGameWindow(gameItem, userInitiated, true, forceLaunchWhenReady);
				ThunkGameItemStates();
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool RequestToUpdate(GameItem gameItem, bool userInitiated)
		{
			// An installed game gets its working window, without launch, and a sweep. A game that
			// is not installed gets an error dialog and false.
			if (gameItem.IsInstalled)
			{
				PopUpWorkingGameWindow(gameItem, userInitiated, false, false);
				ThunkGameItemStates();
				return true;
			}
			else
			{
				LauncherMessageBox.Show(
					SR.ErrorGameNotInstalled(gameItem.DisplayName),
					SR.ErrorGameNotInstalledTitle(gameItem.DisplayName),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			return false;
		}

		public bool RequestToInstall(CommandLine commandLine, bool userInitiated)
		{
			string metricsString;
			// The metrics origin is "FromInstaller" when an installer version was given on the
			// command line, and "FromCommandLine" otherwise.
			if (commandLine.InstallerVersion != null)
			{
				m_metricsLogger.LauncherRanFromInstaller(commandLine.Install);
				metricsString = "FromInstaller";
			}
			else
			{
				m_metricsLogger.LauncherRanInstallFromCommandLine(commandLine.Install);
				metricsString = "FromCommandLine";
			}

			GameItem gameItem = GetGameAndSetArgs(commandLine.Install, commandLine.GameArguments, commandLine.StartLocation, commandLine.MoreGameArgs);
			if (gameItem == null)
			{
				return false;
			}
			return RequestToInstall(gameItem, userInitiated, commandLine.ShowInstallProgress, metricsString);
		}

		public bool RequestToInstall(GameItem gameItem, bool userInitiated, bool showProgress, string initiatedFromMetricsString)
		{
			// The origin is recorded and the game becomes current even when nothing is installed.
			// Only one install can run at a time, because the child work item uses a fixed ID; a
			// second request returns false while one exists.
			m_metricsLogger.RememberInstallationOrigin(gameItem.ID, initiatedFromMetricsString);
			CurrentLauncherItem = gameItem;
			if (!gameItem.IsInstalled)
			{
				InstallingGameWorkItem item = WorkItems.Get<InstallingGameWorkItem>("InstallingGameWorkItem");
				if (item != null)
				{
					return false;
				}
				item = WorkItems.AddNew<InstallingGameWorkItem>("InstallingGameWorkItem");
				item.Initialize(gameItem);
				item.Run(m_modalWorkspace, showProgress);
				return true;
			}
			return false;
		}

		public bool RequestToCancelInstallation(GameItem gameItem)
		{
			// Have to use the CancellableInstallStates, because a direct call to
			// UninstallingGameWorkItem would go path through the Parent
			// deletion as well, which causes issues.
			if (gameItem.CurrentGameState is GameItem.ICanCancelInstallState)
			{
				TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem item = WorkItems.Get<TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem>("UninstallingGameWorkItem");
				if (item != null)
				{
					return false;
				}
				item = WorkItems.AddNew<TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem>("UninstallingGameWorkItem");
				item.Initialize(gameItem);
				item.Run(m_modalWorkspace);
				return true;
			}
			return false;
		}

		public bool RequestToUninstall(CommandLine commandLine, bool userInitiated)
		{
			// Unknown IDs return false before any work item is created.
			GameItem gameItem = GetGameByID(commandLine.Uninstall);
			if (gameItem == null)
			{
				return false;
			}
			return RequestToUninstall(gameItem, userInitiated);
		}

		public bool RequestToUninstall(GameItem gameItem, bool userInitiated)
		{
			// Only installed games can be uninstalled, one at a time under the fixed work item ID.
			if (gameItem.IsInstalled)
			{
				TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem item = WorkItems.Get<TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem>("UninstallingGameWorkItem");
				if (item != null)
				{
					return false;
				}
				item = WorkItems.AddNew<TALNOVIO.Launcher.WorkItems.UninstallingGame.UninstallingGameWorkItem>("UninstallingGameWorkItem");
				item.Initialize(gameItem);
				item.Run(m_modalWorkspace);
				return true;
			}
			return false;
		}

		public bool RequestToUninstallAll()
		{
			// One uninstall-all at a time. The launcher exits when it terminates, through
			// uninstallAllWorkItem_Terminated.
			TALNOVIO.Launcher.WorkItems.UninstallAllWorkItem item =
				WorkItems.Get<TALNOVIO.Launcher.WorkItems.UninstallAllWorkItem>("UninstallAllWorkItem");
			if (item != null)
			{
				return false;
			}
			item = WorkItems.AddNew<TALNOVIO.Launcher.WorkItems.UninstallAllWorkItem>("UninstallAllWorkItem");
			item.Initialize(LauncherItems.AllGames);
			item.Terminated += new EventHandler(uninstallAllWorkItem_Terminated);
			item.Run();
			return true;
		}

		/// <summary>
		/// Process the Game Patch Server Arg
		/// </summary>
		/// <param name="commandLine"></param>
		/// <returns>
		/// True for successful processing 
		/// False for no GamePatchServer Arg
		/// Exception with a descriptive message if there is something wrong with the GamePatchServer Arg.
		/// </returns>
		private bool ProcessGamePatchServerCommandLine(CommandLine commandLine)
		{
			// Expects comma-separated gameID,serverURL pairs. For example "a,u1,b,u2" splits into
			// four parts and is checked as two pairs, while "a,u1,b" has three parts and throws.
			// Each trimmed ID and URL must be non-empty and the ID must match a game. Returns
			// false when the argument is absent.
			if(commandLine.GamePatchServer != null)
			{
				string gamePatchServer = commandLine.GamePatchServer;

				//split up based on ','
				string[] arrayGamePatchServer = gamePatchServer.Split(',');

				//check to make sure there is at least one game/server pair, and that there aren't too many arguments.
				if(arrayGamePatchServer.Length >= 2 && arrayGamePatchServer.Length % 2 == 0)
				{
					// The index steps by two, so i is always an ID and i+1 its URL; the
					// even-length check guarantees i+1 is in range.
					for(int i=0; i < arrayGamePatchServer.Length; i = i + 2)
					{
						string gameID = arrayGamePatchServer[i];
						string gamePatchServerURL = arrayGamePatchServer[i+1];

						gameID = gameID.Trim();
						gamePatchServerURL = gamePatchServerURL.Trim();

						//make sure it is not null or empty.
						if(gameID != string.Empty && gamePatchServerURL != string.Empty)
						{
							// Figure out what GameItem this is.
							GameItem theGameItem = GetGameByID(gameID);

							//make sure we found it
							if(theGameItem == null)
							{
								throw new Exception("GamePatchServer Arg: Could not find gameItem for gameId " + gameID);
							}
						}
						else
						{
							throw new Exception("GamePatchServer Arg: gameId or GamePatchServer have not been specified correctly");
						}
					}
					return true;
				}
				else
				{
					throw new Exception("GamePatchServer Arg: Incorrect number of parameters");
				}
			}
			else
			{
				return false;
			}
		}

		private void uninstallAllWorkItem_Terminated(object sender, EventArgs e)
		{
			Application.Exit();
		}

		public void SaveAddendumFile()
		{
			// Serializes every game's AddendumData into a .tmp file next to the target, then
			// copies it over the real file and deletes the temporary one. A failure while
			// serializing leaves the previous addendum file in place. Any exception is logged and
			// swallowed.
			try
			{
				FilesSection filesSettings =
					(FilesSection)
					TALNOVIO.Launcher.Settings.LauncherConfigurationManager.GetSection("settings/Files");

				string addendumFilename = filesSettings.GetRootedAddendumFile();
				string addendumFilenameTemp = addendumFilename + ".tmp";

				Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract contract = new Microsoft.Xml.Serialization.GeneratedAssembly.XmlSerializerContract();
				// Gets the serializer for LauncherGameAddendums from the generated
				// XmlSerializerContract.
				XmlSerializer serializer = contract.GetSerializer(typeof(LauncherGameAddendums));

				using (TextWriter writer = new StreamWriter(addendumFilenameTemp))
				{
					LauncherGameAddendums addendums = new LauncherGameAddendums();
					List<GameAddendumEntry> entries = new List<GameAddendumEntry>();
					foreach (GameItem gameItem in LauncherItems.AllGames)
					{
						entries.Add(gameItem.AddendumData);
					}
					addendums.Items = entries.ToArray();

					serializer.Serialize(writer, addendums);
					writer.Close();
				}

				FileUtilities.ForceCopy(addendumFilenameTemp, addendumFilename);
				System.IO.File.Delete(addendumFilenameTemp);
			}
			catch (Exception ex)
			{
				Logger.LogAndSwallowException("An error occurred while saving the addendum file.", ex);
			}
		}

		private void LaunchingGameWorkItem_Terminating(object sender, EventArgs e)
		{
			// The closed window's game stops showing details, which can cancel an apply or repair
			// in progress. In the NeverShow startup state the launcher exits as soon as any other
			// game still showing details is not in an error state.
			LaunchingGameWorkItem item = (LaunchingGameWorkItem)sender;

			SetGameAsShowingDetails(item.LaunchingGame, false);

			if (MainForm.StartupState == ShellStartupState.NeverShow)
			{
				foreach (GameItem gameItem in LauncherItems.AllGames)
				{
					if (gameItem.IsShowingDetails && !(gameItem.CurrentGameState is GameItem.ErrorState))
					{
						Environment.ExitCode = 0; // Cease operations silently.
						Application.Exit();
					}
				}
			}
		}

        private delegate void ShowSettingsDelegate();
		// Forwards itself to the UI thread. It builds a new settings view only when none is live,
		// shows it in the settings workspace, and in the finally block removes, disposes and nulls
		// it whether Show succeeds or throws.
		public void ShowSettings()
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new ShowSettingsDelegate(ShowSettings));
			}
			else
			{
				if (m_settingsView == null || m_settingsView.IsDisposed)
				{
					MetricsLogger.LauncherSettingsShown();
					m_settingsView =
						Items.AddNew<LauncherSettingsView>();

					try
					{
						m_settingsView.LoadItems();
						m_settingsWorkspace.Show(m_settingsView);
					}
					finally
					{
						Items.Remove(m_settingsView);
						m_settingsView.Dispose();
						m_settingsView = null;
					}
				}
			}
		}

        private delegate void ShowPropertiesDelegate(GameItem gameItem);
		// One properties window per game, keyed by "PropertiesWorkItem" plus the game ID. An
		// existing one is shown again instead of being duplicated.
		private void ShowProperties(GameItem gameItem)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new ShowPropertiesDelegate(ShowProperties), new object[] { gameItem });
			}
			else
			{
				MetricsLogger.GamePropertiesShown(gameItem.ID);
				string workItemId = "PropertiesWorkItem" + gameItem.ID;
				PropertiesWorkItem subItem =
					WorkItems.Get<PropertiesWorkItem>(workItemId);
				if (subItem == null)
				{
					subItem = WorkItems.AddNew<PropertiesWorkItem>(workItemId);
					subItem.Run(Workspaces["ModalWindowsWorkspace"], gameItem);
				}
				else
				{
					subItem.Show();
				}
			}
		}

        private delegate void ShowGameErrorDelegate(GameItem gameItem);
		// Records a metric first. The error ID is the UserFriendlyException's ErrorId, otherwise
		// the exception message, or null when the game is not in an error state. One error window
		// per game is keyed by ID, and a new one opens minimized when the main form is minimized
		// or hidden.
		private void ShowGameError(GameItem gameItem)
		{
			if (MainForm.InvokeRequired)
			{
				MainForm.Invoke(new ShowGameErrorDelegate(ShowGameError), new object[] { gameItem });
			}
			else
			{
				// Produce metrics while we can still determine what error we hit.
				// Decided on errorId instead of trying to log full message in metrics because
				// that was being messy.
				GameItem.ErrorState errorState = gameItem.CurrentGameState as GameItem.ErrorState;
				string errorId = null;
				if (errorState != null)
				{
					UserFriendlyException ufe = errorState.TriggeringException as UserFriendlyException;
					if (ufe != null)
					{
						errorId = ufe.ErrorId.ToString();
					}
					else
					{
						errorId = errorState.TriggeringException.Message;
					}
				}
				MetricsLogger.GameErrorShown(gameItem.ID, errorId);

				string workItemId = "GameErrorWorkItem" + gameItem.ID;
				GameErrorWorkItem subItem =
					WorkItems.Get<GameErrorWorkItem>(workItemId);
				if (subItem == null)
				{
					subItem = WorkItems.AddNew<GameErrorWorkItem>(workItemId);
					m_nonModalWorkspace.ForceNewWindowsToBeMinimized = IsMainFormMinimizedOrHidden;
					subItem.Run(m_nonModalWorkspace, gameItem);
					subItem.Terminated += new EventHandler(GameErrorWorkItem_Terminated);
				}
				else
				{
					subItem.Show();
				}
			}
		}

		private void GameErrorWorkItem_Terminated(object sender, EventArgs e)
		{
			// In the NeverShow startup state, closing an error window for a game without a
			// launching work item exits the application with the exit code set here.
			if (MainForm.StartupState == ShellStartupState.NeverShow)
			{
				GameErrorWorkItem subItem = (GameErrorWorkItem)sender;
				LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(subItem.Game.ID);
				// If we can't find a launching item, that means we've been in a quiet mode sort
				// of thing and we just had an error.  Exit the application (while retaining our error code).
				if (item == null)
				{
					Environment.ExitCode = 4;
					Application.Exit();
				}
			}
		}

		[CommandHandler(LauncherShellCommandNames.Support)]
		public void ViewLogCommandHandler(object sender, EventArgs args)
		{
			// First tries the program registered under the App Paths key, opening the log file
			// with its path in quotes. If that yields nothing or throws, the log file is opened
			// through the shell's "open" verb, and a failure there is shown to the user.
			bool launched = false;
			try
			{
				RegistryKey notepadKey = RegistryUtilties.OpenSubKey(@"HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\WORDPAD.EXE");
				if (notepadKey != null)
				{
					string wordpadPath = (notepadKey.GetValue("") as string);
					if (wordpadPath != null)
					{
						Process.Start(wordpadPath, string.Format("\"{0}\"", Logger.DefaultFilename));
						launched = true;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogAndSwallowException(ex);
			}

			if (!launched)
			{
				// Default to notepad --
				try
				{
					ProcessStartInfo info =
						new ProcessStartInfo(Logger.DefaultFilename);
					info.UseShellExecute = true;
					info.Verb = "open";
					Process.Start(info);
				}
				catch (Exception ex)
				{
					LauncherMessageBox.Show(ex.Message, SR.GenericErrorWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		public bool RequestErrorInformation(GameItem gameItem)
		{
			// Always goes through Invoke; ShowGameError then skips its own forwarding because it
			// already runs on the UI thread.
			MainForm.Invoke(new ShowGameErrorDelegate(ShowGameError), new object[] { gameItem });
			return true;
		}

		public bool RequestProperties(GameItem gameItem)
		{
			// Always goes through Invoke, like RequestErrorInformation.
			MainForm.Invoke(new ShowPropertiesDelegate(ShowProperties), new object[] { gameItem });
			return true;
		}

        private delegate bool CreateDesktopShortcutDelegate(GameItem gameItem);
		public bool CreateDesktopShortcut(GameItem gameItem)
		{
			// Forwards itself to the UI thread and returns the bool through Invoke. A game that is
			// not installed returns false. An unhandled result value throws inside the try, and
			// that exception is caught below, logged and turned into false.
			if (MainForm.InvokeRequired)
			{
				return (bool)MainForm.Invoke(
					new CreateDesktopShortcutDelegate(CreateDesktopShortcut), 
					new object[] { gameItem });
			}
			else
			{
				if (gameItem.IsInstalled == false)
				{
					return false;
				}
				try
				{
					InstallUtilities.ShortcutCreationResult result =
						InstallUtilities.CreateShortcut(gameItem, InstallUtilities.ShortcutType.Desktop);

					switch (result)
					{
						case InstallUtilities.ShortcutCreationResult.Success:
							return true;
						case InstallUtilities.ShortcutCreationResult.ShortcutAlreadyExists:
							LauncherMessageBox.Show(MainForm,
								SR.ErrorCantCreateShortcutAlreadyExists,
								SR.GenericErrorWindowTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							return false;
						case InstallUtilities.ShortcutCreationResult.UnknownError:
							LauncherMessageBox.Show(MainForm,
								SR.ErrorCantCreateShortcutUnknown,
								SR.GenericErrorWindowTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							return false;
						default:
							throw new Exception("Unhandled return state");
					}
				}
				catch (Exception ex)
				{
					Logger.LogAndSwallowException("Unexpected exception while creating shortcut", ex);
					return false;
				}
			}
		}

		private void DisplayError(string errorMessage)
		{
			// The error is sent to metrics only once the logger exists, then always displayed.
			if (m_metricsLogger != null)
			{
				m_metricsLogger.LauncherError(errorMessage);
			}
			LauncherErrorUtilities.DisplayError(errorMessage);
		}

		/// <summary>
		/// This method is meant to be called from a webpage command.  It returns
		/// true if the command can be executed in the current state of the Launcher,
		/// and false if the command cannot be executed.
		/// </summary>
		public bool RequestToRun(GameItem game)
		{
			//See if we're allowed to issue the run command
			bool okayToRun = true;

			// okayToRun turns false if any game is in RunningState. If no game is running but one
			// is applying updates, Cancel on the patching prompt also turns it false. Whenever it
			// is false, the second prompt follows and its OK turns it back on. When running is
			// allowed, a visible launching window for the game is terminated first.
			bool cbGamePatching = false;
			foreach (GameItem gameItem in LauncherItems.AllGames)
			{
				if (gameItem.CurrentState is GameItem.RunningState)
				{
					okayToRun = false;
				}
				if (gameItem.CurrentState is GameItem.ApplyingUpdatesState)
				{
					cbGamePatching = true;
				}
			}

			if (okayToRun)
			{
				if (cbGamePatching)
				{
					if (LauncherMessageBox.Show(SR.RunWhilePatchingText, SR.RunWhilePatchingCaption
						, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
					{
						okayToRun = false;
					}
				}
			}
			if (!okayToRun)
			{
				if (LauncherMessageBox.Show(SR.RunWhileOtherGameRunningText, SR.RunWhileOtherGameRunningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
				{
					okayToRun = true;
				}
			}

			if (okayToRun)
			{
				if (game.IsShowingDetails)
				{
					LaunchingGameWorkItem item = WorkItems.Get<LaunchingGameWorkItem>(game.ID);
					if (item != null)
					{
						item.Terminate();
					}
				}
			}

			return okayToRun;
		}

		public void ExpandGameList()
		{
			// Does nothing until the list view exists.
			if (m_mainList != null)
			{
				m_mainList.ExpandGameList();
			}
		}
		#endregion

		#region Class and Process Events

		protected override void OnTerminating()
		{
			// Stops the metrics thread and marks the work item as terminating. Download tasks are
			// cancelled on a foreground thread while this thread keeps pumping messages with
			// DoEvents, so calls that need the UI thread can still complete. Base termination runs
			// only after that thread finishes.
			MetricsLogger.StopThread();
			WorkItemTerminating = true;
			Thread cancelAndWaitForDownloadTasksThread = new Thread(CancelAllDownloadTasks);
			cancelAndWaitForDownloadTasksThread.IsBackground = false;
			cancelAndWaitForDownloadTasksThread.Start();
			while (cancelAndWaitForDownloadTasksThread.IsAlive)
			{
				Application.DoEvents();
			}
			base.OnTerminating();
		}

		protected void CancelAllDownloadTasks()
		{
			// Gives the download tasks up to five seconds to cancel.
			IDownloadManagerManager downloadManagerManager =
				DownloadManagerManager.Instance;
			downloadManagerManager.CancelAllTasks(TimeSpan.FromSeconds(5));
		}

		#endregion

		public void SetGameAsShowingDetails(GameItem game, bool showingDetails)
		{
			// Showing details gives the game Foreground download priority. Hiding them drops it to
			// BackgroundHigh and cancels an apply or a repair that is in progress.
			game.IsShowingDetails = showingDetails;
			if (showingDetails == false)
			{
				game.UpdateDownloadPriority = DownloadPriority.BackgroundHigh;
				GameItem.ApplyingUpdatesState applyingUpdatesState =
					game.CurrentGameState as GameItem.ApplyingUpdatesState;
				if (applyingUpdatesState != null)
				{
					applyingUpdatesState.ForceCancel();
				}
				else
				{
					GameItem.RepairingState repairingState =
						game.CurrentGameState as GameItem.RepairingState;
					if (repairingState != null)
					{
						repairingState.ForceCancel();
					}
				}
			}
			else
			{
				game.UpdateDownloadPriority = DownloadPriority.Foreground;
			}
		}

		public bool AreAnyPatchesInProgress()
		{
			// True while any game is applying updates or still cancelling an apply.
			foreach (GameItem gameItem in m_launcherItems.AllGames)
			{
				if (gameItem.CurrentGameState is GameItem.ApplyingUpdatesState
							|| gameItem.CurrentGameState is GameItem.CancellingApplyingUpdatesState)
				{
					return true;
				}
			}
			return false;
		}

		#region Properties

		public LauncherShell MainForm
		{
			get { return m_mainForm; }
			private set { m_mainForm = value; }
		}

		public LauncherItemView MainList
		{
			get { return m_mainList; }
			set { m_mainList = value; }
		}

		public WebDetailView WebExpanded
		{
			get { return m_webExpanded; }
			set { m_webExpanded = value; }
		}

		// Assigning a different item stamps a GameItem's LastSelectedDate and publishes the item
		// to State, which triggers CurrentItemChanged; assigning the same item does nothing. A
		// failure while publishing is logged and swallowed, so the field keeps the new value
		// regardless.
		public LauncherItemBase CurrentLauncherItem
		{
			get
			{
				return m_currentLauncherItem;
			}

			set
			{
				if (m_currentLauncherItem != value)
				{
					m_currentLauncherItem = value;
					if (m_currentLauncherItem is GameItem)
					{
						GameItem gameItem = (m_currentLauncherItem as GameItem);
						gameItem.LastSelectedDate = DateTime.Now;
					}
					try
					{
						State[StateConstants.CurrentLauncherItem] = m_currentLauncherItem;
					}
					catch (Exception ex)
					{
						// Sometimes, you just can't win
						Logger.LogAndSwallowException(ex);
					}
				}
			}
		}

		public ItemList LauncherItems
		{
			get { return m_launcherItems; }
			// A new list replaces the old one, removing the old one from Items if it is held
			// there, and is published to State. That triggers CurrentItemListChanged to move the
			// game event subscriptions.
			set
			{
				if (m_launcherItems != value)
				{
					if (m_launcherItems != null
						&& Items.ContainsObject(m_launcherItems))
					{
						Items.Remove(m_launcherItems);
					}
					m_launcherItems = value;
					State[StateConstants.LauncherItems] = m_launcherItems;
				}
			}
		}

		public Uri CurrentUri
		{
			get { return m_currentUri; }
			// Every assignment is published to State, even when the value has not changed.
			set
			{
				m_currentUri = value;
				State[StateConstants.CurrentUri] = m_currentUri;
			}
		}

		public bool WorkItemTerminating
		{
			get { return m_workItemTerminating; }
			set { m_workItemTerminating = value; }
		}

		public WebMetricsLogger MetricsLogger
		{
			get { return m_metricsLogger; }
		}

		#endregion

	}
}
