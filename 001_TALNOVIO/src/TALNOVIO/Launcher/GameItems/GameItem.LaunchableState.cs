using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using System.Security;

using TALNOVIO.Launcher.StateMachine;
using StateMachine = TALNOVIO.Launcher.StateMachine;
using System.Timers;
using System.Security.Principal;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using Microsoft.Win32;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using TALNOVIO.PatcherHelperForms;



using TALNOVIO.Launcher.SmartParts;

using TALNOVIO.Launcher.Forms;

using Timer = System.Timers.Timer;
using TALNOVIO.Downloaders;

using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Services;

using UnRarNet;
using TALNOVIO.Logging;

namespace TALNOVIO.Launcher.GameItems
{
	public partial class GameItem : LauncherItemBase, IPatchable, IStateMachine, INotifyPropertyChanged, IProgressNotifier, ISynchronizeInvoke
	{
		#region Launched Process Notification
		protected void OnProcessStarted(Process process)
		{
			if (m_ProcessStarted != null)
				m_ProcessStarted(this, new GameProcessEventArgs(this, process));
		}

		protected void OnProcessExited(Process process)
		{
			if (m_ProcessExited != null)
				m_ProcessExited(this, new GameProcessEventArgs(this, process));
		}
		#endregion

		protected void HandleGameExit(object sender, EventArgs args)
		{
			Process process = sender as Process;
			if (process != null)
			{
				process.Exited -= HandleGameExit;
				// The handler is removed and the process dropped from the tracked list before
				// listeners are told, so each exit is reported once.
				m_launchedProcesses.Remove(process);
				OnProcessExited(process);
			}
		}

		#region ID Verification

		
		public string GetSupposidRegKey(ref string sValue)
		{
			string key = null;
			
			// Each case may change both the value name returned through sValue and the key path.
			sValue = "InstallPath";
			string regKeyBase = "PriraVio\\";
			
			switch(ID)
			{
				case "DungeonRunnersPTS":
					sValue = "InstallPath (PTS)";
					break;
				case "Lineage1":
					regKeyBase += DisplayName;
					break;
				case "Lineage2":
					regKeyBase += "LineageII";
					break;
				case "Lineage2Test":
					regKeyBase += "LineageIIPTS";
					break;
				case "GuildWars":
					regKeyBase = "ArenaNet\\Guild Wars";
					sValue = "Path";
					break;
				default:
					regKeyBase += ID;
					break;
			}

			// Only a 32-bit process on a 32-bit OS reads the plain SOFTWARE key; every other case
			// uses Wow6432Node.
			if (IntPtr.Size * 8 == 32 && !SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
			{
				key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\" + regKeyBase;
			}
			else
			{
				key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\" + regKeyBase;
			}

			return key;
		}

		/// <summary>
		/// Hitting this method will require admin on Vista.
		/// </summary>
		protected bool DeleteLauncherIDIniFile(string directory)
		{
			string fileName = Path.Combine(directory, "LauncherID.ini");
			bool bFileDeleted;
			// A missing file counts as deleted; any failure while deleting returns false instead
			// of throwing.
			if (File.Exists(fileName))
			{
				try
				{
					FileUtilities.ForceDelete(fileName);
					bFileDeleted = true;
				}
				catch (Exception)
				{
					bFileDeleted = false;
				}
			}
			else
			{				
				return true;
			}

			return bFileDeleted;
		}


		protected bool HasFullAccessToDirectory(string directory)
		{
			UserFileAccessRights rights = new UserFileAccessRights(directory);
			//check to see if the user has rights.
			if (rights.canFullControl())
			{
				//no need to request for rights.
				return true;
			}

			return false;
		}

		protected bool GuaranteeFullAccessToDirectory(string directory)
		{
			// Granting is only tried on Vista or later; on older systems this always returns true.
			if (HasFullAccessToDirectory(directory) == false && SystemUtilities.IsVistaOrBetter())
			{
				return PermissionUtilities.GrantPermissionsToDirectories(new string[] { directory });
			}
			return true;
		}

		public bool HasAccess(string directory)
		{
			int iStart = directory.Length;

			// Trailing path segments are dropped until a folder that exists is found; if a removal
			// leaves the length unchanged, no shorter path is possible and the result is false.
			while (!Directory.Exists(directory))
			{
				int iOrigDirSize = directory.Length;
				// A path with no backslash makes LastIndexOf return -1, and Remove then throws.
				directory = directory.Remove(directory.LastIndexOf('\\'));
				iStart = directory.Length;

				if (iOrigDirSize == iStart)
					return false;
			}


			return (Directory.Exists(directory) && HasFullAccessToDirectory(directory));
		}

		protected void CreateLauncherIDIniFile(string directory)
		{
			string fileName = Path.Combine(directory, "LauncherID.ini");

			//Normally, when a directory doesn't exists we have to grant permission.  To do this
            //we need either a) to be on XP or users who are admin on Vista (and while UAC is off so they dont see a popup for no reason.
            //but if we grant permission at %LOCALAPPDATA%\VirtualStore\[dirname], there are issues with the permission 
            //not transfering exactly.
            //instead we need to check the VirtualStore directory to see it has write privileges.

            //1. find out if we are writing to the virtual store
            //2. if we are then we need to see if the directory exists
            //3. if it exists then we need to remove the child folder '\\[last directory in path]' from the path.  
            //   this will leave us with just the end '\\' so that we redirect the file we are writing
            //   to the virtual store.
            //4. we then do a general access check to see if the user can write to the folder option 2.

            string virtualStorePath = directory.Remove(0, 3);

            //2. we are checking for the virtual store path not the actual path.
            string localAppData = Environment.GetEnvironmentVariable("LocalAppData");
            if (!String.IsNullOrEmpty(localAppData))
			{
                string virtualStoreFilePath = localAppData + "\\VirtualStore\\" + virtualStorePath;
                //if this virtual store path exists the try to remove the last child directory.
                if (PathUtilities.Exists(virtualStoreFilePath))
                {
                    try
                    {
                        //remove the last child piece of the path.
                        virtualStorePath = virtualStorePath.Remove(virtualStorePath.LastIndexOf('\\'));
                        virtualStoreFilePath = localAppData + "\\VirtualStore\\" + virtualStorePath;

                        //try to delete an empty directory, this should be good for most of these cases
                        Directory.Delete(virtualStoreFilePath);
                    }
                    catch
                    {
                        // if the delete fails then the path will get the last folder piece deleted and the 'Directory.Exists'
                        // check below will pass.  this will help us catch another error case where the LauncherID.ini file exists
                        // in virtualstore but the actual directory that we want to write to doesnt exist.  this test will happen
                        // just past this part of the code.

                    }
                }
			}

			//this is so that non admins cannot install on Vista in certain directories.
            //however for admins both elevated and non, this check will pass.
            if (!SingleInstanceLauncherApp.IsAppAdmin() &&
                !String.IsNullOrEmpty(directory) &&
                !Directory.Exists(directory))
            {
                DirectoryInfo dirInfo = Directory.GetParent(directory);
                if (SystemUtilities.IsOSVista() == true &&
                    SingleInstanceLauncherApp.IsUserAdmin() == false &&
                    SystemUtilities.GetElevationType() == SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault &&
                    DirectoryUtilities.HasAccess(dirInfo.FullName) == false)
                {
                    // tell the user to go into control panel
                    LauncherMessageBoxForm messageForm = new LauncherMessageBoxForm(
                        LocalizedStrings.GetString("NCAccess_VistaNoUACDesc"),
                        LocalizedStrings.GetString("NCAccess_VistaNoUACTitle"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    messageForm.TopMost = true;
                    messageForm.ShowDialog();
                    messageForm.Dispose();
                }

                else if (SystemUtilities.IsVistaOrBetter() == false ||
					(
						SingleInstanceLauncherApp.IsUserAdmin() == false ||
						SystemUtilities.GetElevationType() != SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault
					)
					)
                {
                	if (DirectoryUtilities.HasAccess(dirInfo.FullName) == false)
                	{
	                    // tell the user to go into control panel
	                    LauncherMessageBoxForm messageForm = new LauncherMessageBoxForm(
	                        LocalizedStrings.GetString("NCAccessPopup_DirDesc"),
	                        LocalizedStrings.GetString("NCAccessPopup_Title"),
	                        MessageBoxButtons.OK,
	                        MessageBoxIcon.Exclamation);
	                    messageForm.TopMost = true;
	                    messageForm.ShowDialog();
	                    messageForm.Dispose();
                	}
                }
            }

            // The folder must exist before access can be granted on it.
            DirectoryUtilities.GuaranteeDirectoryExists(directory);
			//must happen after the guarantee directory exists.
			//if this fails, there is no point to continuing as the other methods will not actually help at this point
			if (GuaranteeFullAccessToDirectory(directory) == false)
			{
				throw new IOException(SR.ErrorGrantingPermissionsToGameFolders);
			}


			if (this.UseLanguageSelection)
			{
				LauncherLanguage curLang = GlobalizationUtilities.GetLauncherLanguage(LauncherConfigurationManager.CurrentUICulture);
				//Langs that we support, make sure that we create the ini
				string sGameDir = directory;

				
				//copy any other versions of this over to new directory
				string sLocalizationFilepath = sGameDir + "/L10N/components/LocalizationComponents.ini";
				if (!Directory.Exists(sGameDir + "/L10N"))
					Directory.CreateDirectory(sGameDir + "/L10N");
				if (!Directory.Exists(sGameDir + "/L10N/components"))
					Directory.CreateDirectory(sGameDir + "/L10N/components");

				string sLocalizationIni = Application.StartupPath + "/LocalizationComponents.ini";
                // A language ini left next to the launcher is moved into the game folder,
                // replacing any existing one.
                if(File.Exists(sLocalizationIni))
                {
                    File.Copy(sLocalizationIni, sLocalizationFilepath, true);
                    File.Delete(sLocalizationIni);
                }
                if(!File.Exists(sLocalizationFilepath))
                {
                    // An invalid culture defaults to English; German and French are built
                    // directly; any other language asks the user through the language form.
                    if (curLang == LauncherLanguage.en)
                    {
                        LanguageForm.BuildLanguageINIFile(sLocalizationFilepath, "English");
                    }
                    else if(curLang == LauncherLanguage.de)
                    {
                        LanguageForm.BuildLanguageINIFile(sLocalizationFilepath, "German");
                    }
                    else if (curLang == LauncherLanguage.fr)
                    {
                        LanguageForm.BuildLanguageINIFile(sLocalizationFilepath, "French");
                    }
                    else
                    {
                        //Create an english file and ask the user to copy their 'English' folder to their game directory
	                    LanguageForm languageForm = new LanguageForm(sLocalizationFilepath);
						languageForm.ShowDialog();
                    }
                }
			}

			//create LauncherID.ini
			using (StreamWriter writer = File.CreateText(fileName))
			{
				//Write out games ID
				writer.WriteLine("[Settings]");
				writer.WriteLine("LauncherID={0}", ID);
			}
		}

		public string RecallOrSearchForInstallDirectory()
		{
			return SearchForInstallDirectory(LastStartLocation);
		}

		public string RecallOrSearchForInstallDirectory(bool resetState)
		{
			return SearchForInstallDirectory(LastStartLocation, resetState);
		}

		public string SearchForInstallDirectory(string firstDirectoryToTry)
		{
			return SearchForInstallDirectory(firstDirectoryToTry, true);
		}

		public string SearchForInstallDirectory(string firstDirectoryToTry, bool resetState)
		{
			return SearchForInstallDirectory(firstDirectoryToTry, resetState, false);
		}

		public string SearchForInstallDirectory(string firstDirectoryToTry, bool resetState, bool createLauncherIDIniIfNecessary)
		{
			// The reset flag is only overridden for this search and is restored in finally, even
			// if the setter of CurrentInstallDirectory throws.
			bool prevResetState = m_resetStateWhenCurrentInstallDirectoryChanges;
			try
			{
				m_resetStateWhenCurrentInstallDirectoryChanges = resetState;

				// The remembered location wins if it still holds the game; otherwise the
				// configured search paths and the registry are tried.
				if (firstDirectoryToTry != null &&
					IsInstalledInDirectory(firstDirectoryToTry, createLauncherIDIniIfNecessary))
				{
					CurrentInstallDirectory = firstDirectoryToTry;
				}
				else
				{
					string newInstallDirectory = SearchForInstallDirectory();
					CurrentInstallDirectory = newInstallDirectory;
				}
			}
			finally
			{
				m_resetStateWhenCurrentInstallDirectoryChanges = prevResetState;
			}

			return CurrentInstallDirectory;
		}

		protected string SearchForInstallDirectory()
		{
			string baseKey = null;

			string szValue = "";
			string szDirectory = "";
			string tmpLastStartLoc = "";
			string testDirecory = null;
			try
			{
				if (m_gameData != null && InstallData != null)
				{
					baseKey = GetSupposidRegKey(ref szValue);
				}

				// A last location marked ManuallyRemoved is unwrapped so the search below can skip
				// it; if that folder is gone, the remembered location is cleared.
				if (AddendumData.LastStartLocation != null &&
					AddendumData.LastStartLocation.Contains("ManuallyRemoved::("))
				{
					tmpLastStartLoc = AddendumData.LastStartLocation.Replace("ManuallyRemoved::(", "").Trim();
					try
					{
						IntPtr intPtr = IntPtr.Zero;
						// File-system redirection is turned off for a 32-bit process on 64-bit
						// Windows so Directory.Exists sees the real path, then turned back on.
						if (SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
							SingleInstanceLauncherApp.Wow64DisableWow64FsRedirection(ref intPtr);

						if (!Directory.Exists(tmpLastStartLoc))
						{
							LastStartLocation = null;
						}
							

						if (SingleInstanceLauncherApp.Is32BitProcessOn64BitProcessor())
							SingleInstanceLauncherApp.Wow64RevertWow64FsRedirection(intPtr);
					}
					catch
					{

					}
				}
			}
			catch
			{
			}

			// This loop reads m_gameData with no null check, unlike the guarded key lookup above.
			foreach (object system in m_gameData.InstallSearchPaths.Items)
			{
				InstallPathKey regKey = system as InstallPathKey;
				testDirecory = null;
				if (regKey != null)
				{
					Object val = RegistryUtilties.GetSubKeyFieldValue(regKey.Key);
					string valStr = val as string;
					if (valStr != null)
					{
						testDirecory = valStr;

						if (!string.IsNullOrEmpty(regKey.Truncation))
						{
							// The truncation suffix is cut off only when the value ends with it,
							// ignoring case; for example, with a suffix of "\game.exe",
							// "C:\G\game.exe" becomes "C:\G".
							if (valStr.EndsWith(regKey.Truncation, StringComparison.OrdinalIgnoreCase))
							{
								testDirecory = StringUtilities.StripAtAndAfter(valStr, valStr.Length - regKey.Truncation.Length);
							}
						}
					}
				}
				else
				{
					// For a plain path entry szDirectory holds the removed location, so a path
					// equal to it, compared case-insensitively, is skipped; registry entries
					// compare against the empty string.
					testDirecory = (string)system;
					szDirectory = tmpLastStartLoc;
					
				}

				if (testDirecory != null && szDirectory.ToLower() != testDirecory.ToLower() && InstallDirMeetsConditions(testDirecory))
				{
					return testDirecory;
				}
				// Reset so the removed-location comparison applies only to the entry that set it.
				szDirectory = "";
			}

			// The item's own registry key is a last resort, after every configured search path has
			// failed.
			if (baseKey != null)
			{
				testDirecory = null;
				string sValue = (string)Registry.GetValue(baseKey, szValue, null);
				if (string.IsNullOrEmpty(sValue) == false)
				{
					testDirecory = sValue;
					if (testDirecory != null && InstallDirMeetsConditions(testDirecory))
					{
						return testDirecory;
					}
				}
			}


			return null;
		}

		private bool InstallDirMeetsConditions(string testInstallDirectory)
		{
			bool meetsConditions = false;

			try
			{
				meetsConditions = File.Exists(Path.Combine(testInstallDirectory, m_gameData.Exe));
			}
			catch (Exception ex)
			{
				Logger.LogError("InstallDirectory: " + testInstallDirectory);
				Logger.LogError("m_gameData.Exe: " + m_gameData.Exe);
				// Rethrowing with "throw ex" resets the stack trace; the path and exe name are
				// logged first to keep that context.
				throw ex;
			}

			string launcherIDin = GetGameIDFromLauncherIni(testInstallDirectory);

			//if the game exe or the LauncherID.ini are found then continue to InstallCondition checks
			bool returnResult = false;
			// A folder qualifies when it has the game exe or a LauncherID.ini with this item's ID;
			// it must then pass every install condition in order, and the first failure stops the
			// check.
			if (meetsConditions || launcherIDin == ID)
			{
				returnResult = true;
				if (m_gameData.InstallConditions != null)
				{
					// Items and ItemsElementName are parallel arrays, so entry i of each describes
					// the same condition.
					for (int i = 0; i < m_gameData.InstallConditions.Items.Length; i++)
					{
						string path = m_gameData.InstallConditions.Items[i];
						ItemsChoiceType type = m_gameData.InstallConditions.ItemsElementName[i];

						bool exists = File.Exists(Path.Combine(testInstallDirectory, path));

						switch (type)
						{
							case ItemsChoiceType.FileMustExist:
								returnResult = exists;
								break;

							case ItemsChoiceType.FileMustNotExist:
								returnResult = !exists;
								break;
						}

						if (!returnResult)
							break;
					}
				}
			}

			return returnResult;
		}
		#endregion

		
		#region IStateMachine implementation

		
		#region Validation

		
		public void VerifyCurrentInstallDirectory()
		{
			SearchForInstallDirectory(LastStartLocation);
		}

		
		public void Reset()
		{
			try
			{
				RecallOrSearchForInstallDirectory(false);
				RefreshComponentNecessity();
				ResetToAppropriateBaseState();
			}
			catch (Exception ex)
			{
				Logger.LogAndSwallowException("Transitioning into ErrorState", ex);

				if (IsPatchable)
				{
					this.SetCurrentState(this, new ErrorStatePatchable(this, ex, false));
				}
				else
				{
					this.SetCurrentState(this, new ErrorState(this, ex, false));
				}
			}
		}
		
		public bool RunPathValid()
		{
			return RunPathValid(CurrentInstallDirectory);
		}

		public bool RunPathValid(string checkDirectory)
		{
			if (checkDirectory != null)
			{
				string fileName = Path.Combine(checkDirectory, ExecutableFilename);
				if (File.Exists(fileName))
				{
					return true;
				}
			}

			return false;
		}
		public void Update()
		{
			bool cancelSucceeded = true;

			// Each branch asks the current state to move toward downloading or applying updates; a
			// CommandObsolete result means the state was replaced meanwhile, so the loop tries
			// again on the state read afresh at the top of each pass.
			do
			{
				GameItemState state = CurrentGameState;

				if (state is CheckingForUpdatesState)
				{
					//Let this state handle it
					CheckingForUpdatesState checkingForUpdatesState = state as CheckingForUpdatesState;
					checkingForUpdatesState.startDownloadIfAvailable = true;
					// A checking state that is already obsolete sets cancelSucceeded to false, so
					// the loop runs again.
					cancelSucceeded = !checkingForUpdatesState.IsObsolete;
				}
				else if (state is ICanCheckForUpdatesState)
				{
					//Try downloading the updates
					ICanCheckForUpdatesState canCheckForUpdatesState = state as ICanCheckForUpdatesState;
					cancelSucceeded = CommandResult.CommandObsolete !=
						canCheckForUpdatesState.ForceCheckForUpdates(true);
				}
				else if (state is ReadyToDownloadUpdatesState)
				{
					ReadyToDownloadUpdatesState readyToDownloadUpdatesState = state as ReadyToDownloadUpdatesState;
					cancelSucceeded = CommandResult.CommandObsolete !=
						readyToDownloadUpdatesState.ForceDownloadUpdates(true);
				}
				else if (state is ReadyToApplyUpdatesState)
				{
					ReadyToApplyUpdatesState readyToApplyUpdatesState = state as ReadyToApplyUpdatesState;
					cancelSucceeded = CommandResult.CommandObsolete !=
						readyToApplyUpdatesState.RequestApplyUpdates();
				}
				else if (state is DownloadingUpdatesPausedState)
				{
					DownloadingUpdatesPausedState downloadingUpdatesPausedState = state as DownloadingUpdatesPausedState;
					cancelSucceeded = CommandResult.CommandObsolete !=
						downloadingUpdatesPausedState.RequestResume(true);
				}
				else
				{
					cancelSucceeded = true;
				}
			} while (cancelSucceeded == false);
		}
		#endregion
		#endregion

		
		public string GetIDFromLauncherIni()
		{
			return GetGameIDFromLauncherIni(CurrentInstallDirectory);
		}

		public static string GetGameIDFromLauncherIni(string directory)
		{
			string sID = null;

			if (directory != null)
			{
				string fileName = Path.Combine(directory, "LauncherID.ini");
				if (File.Exists(fileName))
				{
					try
					{
						IniHandler.IniHandler p = new IniHandler.IniHandler(fileName);
						sID = p.ReadValue("Settings", "LauncherID");
					}
					catch (Exception ex)
					{
						Logger.LogAndSwallowException("Couldn't read LauncherID from file:" + fileName, ex);
						//file may be corrupted, but we don't care
					}
				}
			}

			return sID;
		}

		#region State accessors
		public GameItemState CurrentGameState
		{
			get
			{
				lock (this)
				{
					return CurrentState as GameItemState;
				}
			}
		}

		public IState CurrentState
		{
			get
			{
				lock (this)
				{
					return m_currentState;
				}
			}
		}
		#endregion
		
		
		#region IStateMachine implementation

		protected bool SetCurrentState(object sender, IState state)
		{
			//only the current state is allowed to change the state of the machine
			//(also we allow this item in order to simply communication,
			// although the derived classes should try to call directly themselves
			//if possible)
			if (sender != this &&
				sender != this.CurrentGameState)
			{
				Logger.LogWarning(string.Format("SetCurrentState of {0} requested from obsolete/invalid object {1}", ToString(), sender.ToString()));
				return false;
			}
			
			try
			{
				IState prevState;
				lock (this)
				{
					if (m_isFiringStateChangedEvent)
					{
						throw new InvalidOperationException("Don't transition states as the immediate result of " +
															"a StateMachineStateChangedEvent.  The new state hasn't " +
															"gotten an enter call yet, so it might not be safe to do this.");
					}

					prevState = m_currentState;

					// The new state is stored before the old one's Exit runs, so Exit sees the new
					// state as current and its own SetCurrentState calls are refused as coming
					// from an obsolete sender.
					m_currentState = state;

					if (prevState != null)
					{
						prevState.Exit();
					}

					// Set while still holding the lock so a transition requested by a handler is
					// caught before the new state has entered.
					m_isFiringStateChangedEvent = true;
				}

				// The state-changed event fires outside the lock and before the new state's Enter
				// call; the flag set just above makes any SetCurrentState from a handler throw
				// instead of re-entering.
				OnStateMachineStateChanged(prevState, m_currentState);

				lock (this)
				{
					m_isFiringStateChangedEvent = false;

					if (m_currentState != null)
					{
						m_currentState.Enter();
					}
				}


				OnPropertyChanged("CurrentState");

				return true;
			}
			catch (Exception ex)
			{
				lock (this)
				{
					m_isFiringStateChangedEvent = false;
				}

				// A failure while entering an error state is rethrown rather than turned into
				// another error state, which would loop; while the shell is closing it is
				// swallowed and false is returned.
				if (state is ErrorState)
				{
					//If we failed entering the error state itself in response to an exception
					//then don't go into another error state; rethrow instead,
					//unless we're closing down.
					if (!LauncherShell.IsClosing)
						throw;
				}
				else if (IsPatchable)
				{
					this.SetCurrentState(this, new ErrorStatePatchable(this, ex, true));
				}
				else
				{
					this.SetCurrentState(this, new ErrorState(this, ex, true));
				}
				return false;
			}
		}

		public event StateMachineStateChangedEventHandler StateMachineStateChanged
		{
			add
			{
				lock (this)
				{
					m_StateChanged += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_StateChanged -= value;
				}
			}
		}

		protected void OnStateMachineStateChanged(IState oldState, IState newState)
		{
			if (m_StateChanged != null)
				m_StateChanged(this, new StateMachineStateChangedEventArgs(oldState, newState));
		}
		#endregion
		
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				lock (this)
				{
					m_ProperyChanged += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_ProperyChanged -= value;
				}
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			OnPropertyChanged(new CustomPropertyChangedEventArgs(propertyName, oldValue, newValue));
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (m_ProperyChanged != null)
				m_ProperyChanged(this, args);
		}
		#endregion

		protected void OnAddendumDataChanged()
		{
			System.EventHandler eh = m_AddendumDataChanged;
			if (eh != null)
				eh(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			if (PatchData != null)
				return String.Format("{0} - {1} - {2}/{3}", DisplayName, ID, PatchData.ProductName, PatchData.SubProductName);
			else
				return String.Format("{0} - {1}", DisplayName, ID);
		}

		public long GetTotalUpdateSizeInBytes()
		{
			GuaranteeAppropriatePatcherExists();
			return m_patcher.GetTotalUpdateSizeInBytes(true);
		}

		protected bool GuaranteeAppropriatePatcherExists()
		{
			IPatcher prevPatcher = m_patcher;
			if (IsPatchable || IsInstallable)
			{
				// A patcher bound to a different install directory is discarded, so a fresh one is
				// fetched for the current folder.
				if (m_patcher != null &&
					!PathUtilities.PathsAreEquivalent(m_patcher.ProductInstallDirectory,
						CurrentInstallDirectory))
				{
					//The extant patcher doesn't match the current install directory, so get rid of it
					DestroyPatcher();
					m_patcher = null;
				}

				RefreshComponentNecessity();

				IPatcherManager patcherManager = WorkItem.Services.Get<IPatcherManager>();
				m_patcher = patcherManager.GetPatcher(this);
				m_patcher.UpdateDownloadPriority = UpdateDownloadPriority;
			}

			// True when the patcher reference changed, including when it was newly created or
			// dropped.
			return prevPatcher != m_patcher;
		}

		private void DestroyPatcher()
		{
			if (m_patcher != null)
			{
				// Cancelled and cleared before the manager is told to destroy it, so this item
				// holds no reference to a patcher that is being torn down.
				m_patcher.Cancel();
				m_patcher = null;
				IPatcherManager patcherManager = WorkItem.Services.Get<IPatcherManager>();
				patcherManager.DestroyPatcher(this);
			}
		}

		public void PatchingComplete(IAsyncResult state)
		{
			m_bPatching = false;
		}

		#region System requirements validation
		public bool SystemMeetsDirectXRequirements(string applicationInstallDirectory)
		{
			//this is here to verify finding some specific d3d9.dll files for this game
			if (m_gameData.SystemRequirements != null)
			{
				if (m_gameData.SystemRequirements.DirectX != null)
				{
					GameEntryTypeSystemRequirementsDirectXBaseVersion directXBaseVersion =
						m_gameData.SystemRequirements.DirectX.BaseVersion;
					// Only the 9.0c base version is handled; any other declared version throws
					// InvalidDataException.
					if (directXBaseVersion == GameEntryTypeSystemRequirementsDirectXBaseVersion.Item90c)
					{
						if (SystemRequirementsUtilities.GetDirectXVersion() >=
							BaseDirectXVersion.V90cOrHigher)
						{
							bool b = true;
							// Every listed D3D file must be found; the first one missing fails the
							// check.
							if (m_gameData.SystemRequirements.DirectX.D3D != null)
							{
								foreach (string d3dfile in m_gameData.SystemRequirements.DirectX.D3D)
								{
									if (!SystemRequirementsUtilities.DoesD3DFileExist(d3dfile, applicationInstallDirectory))
									{
										b = false;
										break;
									}
								}
							}
							if (!b)
							{
								Logger.LogWarning("System doesn't meet DirectX reqs.");
							}
							else
							{
								Logger.LogInformation("System meets DirectX reqs.");	
							}
							return b;
						}

						Logger.LogWarning("System doesn't meet DirectX reqs.");
						return false;
					}
					//other directx versions support...
					else
					{
						throw new System.IO.InvalidDataException();
					}
				}
				//no requirements...
				return true;
			}
			//no requirements..
			return true;
		}
		#endregion

		#region Forwarding progress notifications

		protected IProgressNotifier MirroredProgressNotifier
		{
			get
			{
				return m_mirroredProgressNotifier;
			}

			set
			{
				// Handlers move from the old source to the new one so events are forwarded from
				// exactly one notifier; setting the same value does nothing.
				if (m_mirroredProgressNotifier != value)
				{
					if (m_mirroredProgressNotifier != null)
					{
						m_mirroredProgressNotifier.OperationBegin -= m_mirroredProgressNotifier_OperationBegin;
						m_mirroredProgressNotifier.OperationEnd -= m_mirroredProgressNotifier_OperationEnd;
						m_mirroredProgressNotifier.OperationProgressChanged -= m_mirroredProgressNotifier_OperationProgressChanged;
					}

					m_mirroredProgressNotifier = value;

					if (m_mirroredProgressNotifier != null)
					{
						m_mirroredProgressNotifier.OperationBegin += m_mirroredProgressNotifier_OperationBegin;
						m_mirroredProgressNotifier.OperationEnd += m_mirroredProgressNotifier_OperationEnd;
						m_mirroredProgressNotifier.OperationProgressChanged += m_mirroredProgressNotifier_OperationProgressChanged;
					}
				}
			}
		}

		private void m_mirroredProgressNotifier_OperationProgressChanged(object sender, ProgressEventArgs args)
		{
			if (m_progressValue != null)
				m_progressValue(this, args);
		}

		private void m_mirroredProgressNotifier_OperationEnd(object sender, ProgressEventArgs args)
		{
			if (m_progressMaximum != null)
				m_progressMaximum(this, args);
		}

		private void m_mirroredProgressNotifier_OperationBegin(object sender, ProgressEventArgs args)
		{
			if (m_statusText != null)
				m_statusText(this, args);
		}

		public event ProgressEventHandler OperationBegin
		{
			add
			{
				lock (this)
				{
					m_statusText += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_statusText -= value;
				}
			}
		}

		public event ProgressEventHandler OperationEnd
		{
			add
			{
				lock (this)
				{
					m_progressMaximum += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_progressMaximum -= value;
				}
			}
		}

		public event ProgressEventHandler OperationProgressChanged
		{
			add
			{
				lock (this)
				{
					m_progressValue += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_progressValue -= value;
				}
			}
		}

		public OperationState HeadOperationProgress
		{
			get
			{
				if (m_mirroredProgressNotifier != null)
				{
					return m_mirroredProgressNotifier.HeadOperationProgress;
				}

				return null;
			}
		}

		public OperationState TailOperationProgress
		{
			get
			{
				if (m_mirroredProgressNotifier != null)
				{
					return m_mirroredProgressNotifier.TailOperationProgress;
				}

				return null;
			}
		}
		#endregion

		#region Wrapping ISynchronizeInvoke so that the calling control doesn't have to worry about invalid states on invocation
		public IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			// If invoking fails, for example because the target form is closed, BeginInvoke and
			// Invoke return null instead of throwing; EndInvoke does not catch.
			try
			{
				return m_invokeContext.BeginInvoke(method, args);
			}
			catch
			{
				//The form we're trying to invoke on might be closed
				//If so, we don't want a blowup, we just want a failure result to get passed back
				return null;
			}
		}

		public object EndInvoke(IAsyncResult result)
		{
			return m_invokeContext.EndInvoke(result);
		}

		public object Invoke(Delegate method, params object[] args)
		{
			try
			{
				return m_invokeContext.Invoke(method, args);
			}
			catch
			{
				//The form we're trying to invoke on might be closed
				//If so, we don't want a blowup, we just want a failure result to get passed back
				return null;
			}
		}

		public bool InvokeRequired
		{
			get
			{
				return m_invokeContext.InvokeRequired;
			}
		}
		#endregion

#pragma warning disable 414
		private static string m_EditRegBootStack = "";
#pragma warning restore 414

		#region IGameStateMachine members
		public abstract class LaunchableState : GameItemState, ICanLaunchState, ICanUninstallState
		{
			public new GameItem ParentStateMachine
			{
				get { return base.ParentStateMachine; }
			}

			protected LaunchableState(GameItem parent)
				: base(parent)
			{

			}

			/// <summary>
			/// The view will use this to determine which commands are valid in this state.
			/// For this state, return the launch command.
			/// </summary>
			public override Command[] GetValidCommands()
			{
				List<Command> commands = new List<Command>();
				commands.Add(new RequestLaunchCommand(this));

				return commands.ToArray();
			}

			protected Command GetLaunchCommand(string overrideDisplayName)
			{
				return new RequestLaunchCommand(this, overrideDisplayName);
			}

			public virtual CommandResult RequestLaunch()
			{
				if (IsObsolete)
					return CommandResult.CommandObsolete;

			    try
			    {
			        // The launcher tries to update itself before launching; if an update is needed
			        // or the main games version differs from the one read at startup, the user is
			        // offered a restart.
			        PatcherHelperForms.Task task = PatcherHelperForms.Task.JustDownloadOrCheckInterrupted;

			        TALNOVIO.Patcher.Patcher patcher = TALNOVIO.Patcher.Patcher.CreateFromProductID(Program.LauncherProductID);
			        TALNOVIO.PatcherHelperForms.SelfUpdater selfUpdater = new PatcherHelperForms.SelfUpdater();
			        UpdateSelfResult result = selfUpdater.UpdateSelf(task, patcher, null);

			        //check if there is a different version of the main games applications, if so go ahead and do it.
			        if (result == UpdateSelfResult.NoUpdateNeeded)
			        {
			            XmlDocument varDoc = new XmlDocument();
			            varDoc.XmlResolver = null;
			            varDoc.Load("http://launcher.example/LauncherMetadata.xml");
			            XmlNode node = varDoc.GetElementsByTagName("MainGamesVersion")[0];
			            // An empty startup version skips the comparison, so only the self-update
			            // result decides.
			            if (!String.IsNullOrEmpty(ItemList.MainGamesStartupVersion))
			            {
			                if (ItemList.MainGamesStartupVersion!=node.InnerText)
			                {
			                    result = UpdateSelfResult.Error;
			                }
			            }
			        }

			        if (result != UpdateSelfResult.NoUpdateNeeded)
			        {
			            SettingsRestartPrompt restartPrompt = new SettingsRestartPrompt();
			            restartPrompt.StartPosition = FormStartPosition.CenterParent;
			            restartPrompt.ChangeLabel(SR.RestartReasonNeedsToUpdate);
			            System.Windows.Forms.DialogResult diaResult = restartPrompt.ShowDialog();
			            if (diaResult == DialogResult.OK)
			            {
			                Restart();
			                return CommandResult.Success;
			            }
			        }
			    }
			    catch
			    {
			    }

			    ParentGame.WorkItem.RequestToLaunch(ParentGame, true, false);

				return CommandResult.Success;
			}

            //restart the launcher.
            private bool Restart()
            {
                string path = Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetEntryAssembly().CodeBase).LocalPath);
                string launcherExecutableFileName = Path.Combine(path, "NCLauncher.exe");
                // The new launcher is queued to start after this one shuts down, and the flag
                // tells it to wait until this process has exited.
                Program.RunProgramOnShutdown(launcherExecutableFileName, "/WaitForPreviousShutdown+");
                Application.Exit();
                return true;
            }

			public virtual CommandResult RequestUninstall()
			{
				if (IsObsolete)
					return CommandResult.CommandObsolete;

				if (ParentGame.WorkItem.RequestToUninstall(ParentGame, true))
				{
					return CommandResult.Success;
				}
				else
				{
					return CommandResult.Failure;
				}
			}

			public virtual CommandResult ForceUninstall()
			{
				if (IsObsolete)
					return CommandResult.CommandObsolete;

				ParentGame.UninstallOnDemand(true);
				return CommandResult.Success;
			}
		}
		public partial class DownloadingIncrementalUpdateState : LaunchableState, ICanRunState, ICanRepairState, ICanCheckForUpdatesState
		{
			private TALNOVIO.Patcher.DownloadablePatchApplicationInfo[] m_patchesToDownload;
			private bool m_applyPatchesAfterDownload;
			private IPatcher m_patcher;
			private string m_lastPatchDownloaded = null;
			#region Download timer variables
			private Timer m_Timer = null;
			int iPatchCompleteInstances = 0;
			private bool m_bPaused = false;
			#endregion
		}
		#endregion
	}
}
