/*
 * Fills the install-options panel from the game's ready-to-install state and checks the user's
 * choices. When the view is ready it puts in the default directory and ticks desktop shortcuts, or
 * logs an error and closes if the game is not ready. ValidateUserOptions returns null when the
 * choices are acceptable, an error message when they are not, and a '?'-prefixed message for a
 * question the user may accept.
 */
using System;
using System.IO;
using Microsoft.Practices.CompositeUI;
using TALNOVIO.CABUtilities;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.GameItems;


namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
	public class GetUserOptionsPanelPresenter : Presenter<GetUserOptionsPanel, InstallingGameWorkItem>
	{
		private GameItem m_gameItem;
		public GetUserOptionsPanelPresenter( GetUserOptionsPanel parentView, InstallingGameWorkItem workItem, GameItem gameItem )
		:
			base( parentView, workItem )
		{
			m_gameItem = gameItem;
		}


		public void Close()
		{
			WorkItem.Terminate();
		}


		public override void OnViewReady ()
		{
			base.OnViewReady ();


			// Only ReadyToInstallState carries a default install directory, so any other state
			// ends the flow.
			GameItem.ReadyToInstallState readyState = m_gameItem.CurrentGameState as GameItem.ReadyToInstallState;
			if( readyState != null )
			{
				View.InstallDirectory = readyState.DefaultInstallDirectory;
				View.ShouldCreateDesktopShortcuts = true;
			}
			else
			{
				Logger.LogError( "Trying to show the GetUserOptions panel when not in the ReadyToInstallState. Closing..." );
				Close();
			}
		}

		/// <summary>
		/// The out values are set before any check so the caller always gets them. An existing
		/// directory is checked in order: reserved folder, drive root, another game's folder, then
		/// non-empty.
		/// </summary>
		public string ValidateUserOptions(out bool shouldInstallDesktopShortcuts, out bool shouldInstallStartMenuShortcuts, out string installDirectory )
		{
			shouldInstallDesktopShortcuts = View.ShouldCreateDesktopShortcuts;
			shouldInstallStartMenuShortcuts = true;
			installDirectory = View.InstallDirectory;
			if( Directory.Exists( View.InstallDirectory ) )
			{
				if( TALNOVIO.Utilities.DirectoryUtilities.IsSpecialDirectory(View.InstallDirectory) )
				{
					string msg =  Launcher.Resources.SR.InstallCantInstallToSpecialFolder( View.InstallDirectory );
					Launcher.Settings.LauncherLanguage oLanguage = Launcher.Settings.GlobalizationUtilities.GetLauncherLanguage( Launcher.Settings.LauncherConfigurationManager.CurrentUICulture );
					switch(oLanguage)
					{
						case Launcher.Settings.LauncherLanguage.en:
							msg = "The chosen folder is reserved by Windows. " + View.InstallDirectory.ToString();
							break;
						default:
							break;
					}
					return msg;
				}
				else if( TALNOVIO.Utilities.PathUtilities.PathsAreEquivalent( Path.GetPathRoot( View.InstallDirectory ), View.InstallDirectory ) )
				{
					return Launcher.Resources.SR.InstallCantInstallToRootFolder( View.InstallDirectory );
				}
				else
				{
					LauncherWorkItem launcherWorkItem = WorkItem.RootWorkItem as LauncherWorkItem;
					GameItem gameAtInstallLocation = launcherWorkItem.FindGameInstalledAtDirectory( View.InstallDirectory );
					if( gameAtInstallLocation != null )
					{
						return Launcher.Resources.SR.InstallCantInstallOverOtherGameText( m_gameItem.DisplayName, View.InstallDirectory, gameAtInstallLocation.DisplayName );
					}
					else if(!TALNOVIO.Utilities.DirectoryUtilities.IsEmpty(View.InstallDirectory, false))
					{
						// The leading '?' marks a warning the caller can put to the user instead
						// of a hard error.
						return "?" + Launcher.Resources.SR.InstallWarnAboutNonEmptyFolder( View.InstallDirectory );
					}
				}
			}
			else
			{
				// A missing directory is not refused. It is expanded to a full path and written
				// back to both the view and the out value, and only a path that cannot be parsed
				// returns an error.
				try
				{
					View.InstallDirectory = Path.GetFullPath( View.InstallDirectory );
					installDirectory = View.InstallDirectory;
				}
				catch( Exception )
				{
					return Launcher.Resources.SR.InstallDirectoryIsInvalid( View.InstallDirectory );
				}	
			}
			return null;
		}
	}
}
