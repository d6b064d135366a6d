using System;
using System.IO;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TALNOVIO.CABUtilities;
using TALNOVIO.Utilities;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
	public class InstallingGamePresenter : Presenter<InstallingGameView, InstallingGameWorkItem>
	{
		#region Enums

		private enum InstallState
		{
			Starting,
			DownloadingManifest,
			GettingConfirmationToStart,
			GettingUserOptions,
			Installing,
		}

		#endregion

		#region Private Fields

		protected GameItem m_installingGame = null;
		InstallState m_currentState = InstallState.Starting;

		#endregion

		#region Properties

		protected GameItem InstallingGame
		{
			get { return m_installingGame; }
		}

		#endregion

		#region Dll imports for free space
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
			   out ulong lpFreeBytesAvailable,
			   out ulong lpTotalNumberOfBytes,
			   out ulong lpTotalNumberOfFreeBytes); 
		#endregion

		#region Constructor

		public InstallingGamePresenter( InstallingGameView parentView, InstallingGameWorkItem workItem, GameItem gameItem )
		:
			base( parentView, workItem )
		{
			parentView.Disposed += new EventHandler( View_Disposed );
			parentView.buttonCustomize.Click += new EventHandler( buttonCustomize_Click );
			parentView.buttonNext.Click += new EventHandler( buttonNext_Click );
			parentView.buttonCancel.Click += new EventHandler( buttonCancel_Click );

			m_installingGame = gameItem;
			InstallingGame.StateMachineStateChanged += new StateMachineStateChangedEventHandler( InstallingGame_StateMachineStateChanged );
		}

		#endregion

		/// <summary>
		/// Events raised after the view is disposed are ignored so nothing touches a closed form.
		/// </summary>
		private void InstallingGame_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
		{
			if( !View.IsDisposed )
			{
				GameItem.PreparingToInstallState preparingState = args.NewState as GameItem.PreparingToInstallState;
				if( preparingState != null )
				{
					// When the game's install manifest has finished downloading, the game will go into a PreparingToInstallState.
					// If there was an error with that, the State will fire an event that needs to be handled
					preparingState.ErrorPreparingToInstall += new AsyncOperationCompletedEventHandler( preparingToInstall_ErrorPreparingToInstall );
				}
				else if( args.NewState is GameItem.ReadyToInstallState )
				{
					// When the game is in a ReadyToInstallState, it means the manifest has finished downloading and it is time to start asking questions.
					ShowConfirmView();
				}
			}
		}

		private void preparingToInstall_ErrorPreparingToInstall(object sender, AsyncOperationCompletedEventArgs args)
		{
			if( !View.IsDisposed )
			{
				if( args.Error != null )
				{
					// handle an exception (probably a timeout) and inform the user
					LauncherMessageBox.Show(View, Launcher.Resources.SR.ErrorWhileDownloadingInstallManifest, Launcher.Resources.SR.GenericErrorWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if( args.Cancelled )
				{
					// we probably cancelled this, so just close this window normally
				}
				// Reached on error, cancel and plain completion alike, so this window always
				// closes here.
				Close();
			}
		}

		public override void OnViewReady ()
		{
			base.OnViewReady ();

			// The wizard only starts from the not-installed state; the buttons stay hidden until
			// the manifest arrives and the confirm view is shown.
			GameItem.NotInstalledState state = InstallingGame.CurrentGameState as GameItem.NotInstalledState;
			if( state != null )
			{
				View.buttonCustomize.Visible = false;
				View.buttonCustomize.Enabled = false;
				View.buttonNext.Enabled = false;
				View.buttonNext.Visible = false;
				View.buttonCancel.Enabled = true;

				View.ShowDownloadingInstallManifestProgressView();
				// The state is set before ForcePrepareToInstall so a quick state change finds the
				// presenter already in the downloading state.
				m_currentState = InstallState.DownloadingManifest;
				state.ForcePrepareToInstall();
			}
			else
			{
				Logger.LogError( "Someone tried to show the InstallingGameView when the game wasn't in a state where it could be installed. Closing this view..." );
				Close();
			}
		}


		/// <summary>
		/// Unhooks from the game so a disposed view no longer gets state changes, then terminates
		/// the work item if that has not happened yet.
		/// </summary>
		void View_Disposed(object sender, EventArgs e)
		{
			if( InstallingGame != null )
			{
				InstallingGame.StateMachineStateChanged -= new StateMachineStateChangedEventHandler( InstallingGame_StateMachineStateChanged );
			}

			if( WorkItem.Status != WorkItemStatus.Terminated )
			{
				WorkItem.Terminate();
			}

			// if it looks like we were canceled while in the middle of finishing a state, then let that state know
			// that it's time to stop
			if( !InstallingGame.IsInstalled && !InstallingGame.IsInstalling && InstallingGame.CurrentGameState is GameItem.ReadyToInstallState )
			{
				(InstallingGame.CurrentGameState as GameItem.ReadyToInstallState).ForceCancel();
			}
		}


		public void Close()
		{
			// The status check lets Close run more than once, from buttons and from state events,
			// without terminating twice.
			if( WorkItem.Status != WorkItemStatus.Terminated )
			{
				WorkItem.Terminate();
			}
		}

		#region View Events
		void buttonCancel_Click(object sender, System.EventArgs e)
		{
			switch( m_currentState )
			{
				case InstallState.DownloadingManifest:
					// user clicked cancel while the game downloaded its manifest file:
					GameItem.PreparingToInstallState prepareToInstallState = InstallingGame.CurrentGameState as GameItem.PreparingToInstallState;
					if( prepareToInstallState != null )
					{
						// Tell the game to cancel it's async file download of the Install Manifest file
						// This should fire an event that the game is now in a NotInstalled State
						// this in turn will fire an event that will tell us to close the entire window.
						// See preparingToInstall_ErrorPreparingToInstall for more info.
						prepareToInstallState.ForceCancel();
					}

					// there is an opportunity that the ForceCancel() above will clean things up faster than we do, so we need to 
					// make sure to check for nulls below
					break;
				case InstallState.GettingConfirmationToStart:
				case InstallState.GettingUserOptions:
					// User clicked cancel while in one of the installation question states
					// Most of the inputs for that state are ignored in the StartInstallation call, 
					// so calling StartInstallation will cause the install to be canceled.                  
					GameItem.ReadyToInstallState readyToInstallState = InstallingGame.CurrentGameState as GameItem.ReadyToInstallState;
					if( readyToInstallState != null )
					{
						readyToInstallState.ForceCancel();
						// The localization marker file beside the launcher executable is deleted
						// only when a ready state was cancelled.
						string LocalizationComponentsFilePath = Application.StartupPath + @"\LocalizationComponents.ini";
						if( File.Exists( LocalizationComponentsFilePath ) )
						{
							//Kindly remove the temporary file created to track whether localization components are installed.
							File.Delete( LocalizationComponentsFilePath );
						}
					}

					// there is an opportunity that the line above will clean things up faster than we do, so we need to 
					// make sure to check for nulls below
					// Note that ForceCancel will also end up closing our window automatically
					break;
				case InstallState.Installing:
					Close();
					break;
				default:
					throw new Exception( "Unexpected InstallState" );
			}

			// Every cancel path ends by closing the window here, even when the state change
			// already closed it.
			Close();
		}

		void buttonNext_Click(object sender, System.EventArgs e)
		{
			switch( m_currentState )
			{
				case InstallState.DownloadingManifest:
					// the next button should have been invisible during this state
					throw new InvalidOperationException( "Unexpected Next click..." );
				case InstallState.GettingUserOptions:
					// the user was probably in the options view and clicked ok
					ShowConfirmView();
					break;
				case InstallState.GettingConfirmationToStart:
					// Next on the confirm view validates the options, reports metrics, asks about
					// a non-empty folder, checks disk space and then starts the install.
					bool installDesktopShortcuts, installStartMenuShortcuts;
					string installDirectory;


					string error = View.ValidateUserOptions( out installDesktopShortcuts, out installStartMenuShortcuts, out installDirectory );

					// Metrics are reported before the validation result is looked at, so rejected
					// choices are logged too.
					this.InstallingGame.WorkItem.MetricsLogger.ReportGameSetting( this.InstallingGame.ID, "InstallDesktopShortcut", installDesktopShortcuts.ToString() );
					
					bool isDirectoryDefault = true;
					GameItem.ReadyToInstallState oStateTemp = m_installingGame.CurrentGameState as GameItem.ReadyToInstallState;
					if( oStateTemp != null )
					{
						if( PathUtilities.PathsAreEquivalent(installDirectory, oStateTemp.DefaultInstallDirectory) )
						{
							isDirectoryDefault = true;
						}
						else
						{
							isDirectoryDefault = false;
						}

						this.InstallingGame.WorkItem.MetricsLogger.ReportGameSetting( this.InstallingGame.ID, "DefaultInstallDirectory", isDirectoryDefault.ToString() );
					}

					bool okToStart = true;
					
					// we obviously need an installDirectory and options, so let's make sure
					// the options are valid first
					if( error != null )
					{
						// if error starts with '?', then that means we've actually got a yes/no question about 
						// installing to a non-empty folder, but let's just strip out that '?' since everything else
						// here will just show it as is
						if( error.StartsWith( "?" ) )
						{
							// Strips the leading '?' marker before the text is shown.
							error = StringUtilities.StripAtAndBefore( error, 0 );
							DialogResult result = LauncherMessageBox.Show( View, error, Launcher.Resources.SR.GenericErrorWindowTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation );
							// Only Yes continues; No and Cancel both keep the wizard open.
							if( result == DialogResult.Yes )
							{
								okToStart = true;
							}
							else
							{
								// note we don't print an error message since the user must know
								// what's wrong if s/he is being asked that question
								okToStart = false;
							}
						}
						else // otherwise there is a more serious problem with those user options
						{
							okToStart = false;
							LauncherMessageBox.Show( View, error, Launcher.Resources.SR.GenericErrorWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						}
					}

					if( okToStart )
					{
						// The state switches to Installing before the space check, so a later
						// Cancel click only closes the window.
						m_currentState = InstallState.Installing;

						GameItem.ReadyToInstallState readyToInstallState = m_installingGame.CurrentGameState as GameItem.ReadyToInstallState;
						if( readyToInstallState != null )
						{
							// Check the available disk space before continuing on the install page.
							// Unless we have sufficient disk space we don't allow installation to proceed.
							try
							{
								int diskSizeReq = readyToInstallState.DownloadSizeInMegabytes;
								// Keeps everything up to and including the first backslash, e.g.
								// "D:\Games\X" gives "D:\", which is the root passed to the
								// free-space call.
								string path = installDirectory.Remove( installDirectory.IndexOf('\\') + 1 );
								ulong FreeBytesAvailable;
								ulong TotalNumberOfBytes;
								ulong TotalNumberOfFreeBytes;
								GetDiskFreeSpaceEx( path, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);
								// Bytes become whole megabytes, e.g. 5,368,709,120 / 1,048,576 =
								// 5120, compared with the download size in megabytes.
								int freeDiskSpace = (int)(TotalNumberOfFreeBytes/(1024*1024));
								if(freeDiskSpace < diskSizeReq)
								{
									string msg = Launcher.Resources.LocalizedStrings.GetString( "Install_NoDiskSpace" );
									msg = msg.Replace("{0}",this.InstallingGame.DisplayName);
									LauncherMessageBox.Show( msg );
									Close();
									return;
								}
							}
							catch{}

							// A false result means the install did not start, and the window just
							// closes.
							if( readyToInstallState.StartInstallation( false, installDesktopShortcuts, installStartMenuShortcuts, installDirectory ) )
							{
								if( WorkItem.ShowInstallProgress )
								{
									// Close this view:
									Close();

									// User chose to show full progress view, the LauncherWorkItem will now open the Game information view
									// to show the status of the install instead.
									( WorkItem.Parent as LauncherWorkItem ).RequestToLaunch( this.InstallingGame, true, false /* showQuestionToLaunchView */ );
								}
								else
								{
									string finalizeMessage = Launcher.Resources.SR.InstallWillBeFinishedInBackground( InstallingGame.DisplayName );
									bool showAcctManagementLink = false;
									if( InstallingGame.CreateAcctUrl != null )
									{
										// The account text is added only when the game has an
										// account URL, which also shows the link.
										finalizeMessage = finalizeMessage + "\n\n" + Launcher.Resources.SR.InstallAccountManagementText( this.InstallingGame.DisplayName );
										showAcctManagementLink = true;
									}
									else
									{
										showAcctManagementLink = false;
									}
									ShowFinalizeView( finalizeMessage, showAcctManagementLink );
								}
							}
							else
							{
								Close();
							}
						}
						else
						{
							LauncherMessageBox.Show( Launcher.Resources.SR.InstallCantBeInstalledRightNow( InstallingGame.DisplayName ) );
							Close();
						}
					}
					break;
				default:
					return;
			}
		}


		/// <summary>
		/// Customize only works from the confirm view; it hides itself and renames Next to OK so
		/// the options view returns to confirm.
		/// </summary>
		void buttonCustomize_Click(object sender, System.EventArgs e)
		{
			switch( m_currentState )
			{
				case InstallState.GettingConfirmationToStart:
					m_currentState = InstallState.GettingUserOptions;
					View.buttonCustomize.Visible = false;
					View.buttonCustomize.Enabled = false;
					View.buttonNext.Text = Launcher.Resources.SR.LaunchingGameButtonNextOKText;
					this.InstallingGame.WorkItem.MetricsLogger.ButtonClicked( this.InstallingGame.ID, "InstallingGamePresenter", "Customize" );
					View.ShowGetUserOptionsView();
					break;
				default:
					return;
			}
		}

		#endregion

		#region Helpers

		private void ShowConfirmView()
		{
			m_currentState = InstallState.GettingConfirmationToStart;
			View.buttonCustomize.Visible = true;
			View.buttonCustomize.Enabled = true;
			View.buttonNext.Enabled = true;
			View.buttonNext.Visible = true;
			View.buttonCancel.Enabled = true;
			View.buttonNext.Text = Launcher.Resources.SR.LaunchingGameButtonNextInstallText;
			View.ShowConfirmView();
		}


		/// <summary>
		/// In the final view Cancel becomes the Close button and is the only control left.
		/// </summary>
		private void ShowFinalizeView( string finalizeMessage, bool showAcctManagementLink )
		{
			m_currentState = InstallState.Installing;
			View.buttonCustomize.Visible = false;
			View.buttonCustomize.Enabled = false;
			View.buttonNext.Visible = false;
			View.buttonCancel.Enabled = true;
			View.buttonCancel.Text = Launcher.Resources.SR.LaunchingGameButtonClose;

			View.ShowFinalizeView( finalizeMessage, showAcctManagementLink );
		}

		#endregion
	}
}
