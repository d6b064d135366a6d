/*
 * Gets the install manifest for one game item, either by downloading it or, when the item has no
 * install data, by building a default one locally. BeginDownloadManifest/EndDownloadManifest and
 * DownloadManifest both route through the base operation's Start or StartSynchronous into
 * InternalDownloadManifest. On both branches the manifest's TotalMegabytes is overwritten from the
 * game item's update size before it is returned.
 */
using System;
using System.IO;

using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Downloaders;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// Downloads the install manifest for this game, asynchronously or synchronously.
	/// </summary>
	internal class InstallManifestDownloader : AsyncProgressUpdatingOperation
	{
		/// <summary>
		/// Shared by the asynchronous and synchronous paths; whether its InstallData is null
		/// decides between downloading and building the default manifest.
		/// </summary>
		private GameItem m_gameItem;

		public InstallManifestDownloader( GameItem gameItem )
			: this( gameItem, null )
		{
		}

		public InstallManifestDownloader( GameItem gameItem, OperationStateChain stateChain )
			: base( stateChain )
		{
			m_gameItem = gameItem;
		}

		public InstallManifest EndDownloadManifest( IAsyncResult result )
		{
			return ( InstallManifest )EndAsynchronousCall( result );
		}
		/// <summary>
		/// Relies on CurrentlyExecutingAsyncResult, so it only makes sense after
		/// BeginDownloadManifest has started a call.
		/// </summary>
		public InstallManifest EndDownloadManifest()
		{
			return EndDownloadManifest( CurrentlyExecutingAsyncResult );
		}

		/// <summary>
		/// filename is the local path the manifest is downloaded to and then read back from.
		/// </summary>
		public IAsyncResult BeginDownloadManifest( String filename )
		{
			return Start( new DownloadManifestDelegate( InternalDownloadManifest ),new Object[] { filename } );
		}

		public InstallManifest DownloadManifest( String filename )
		{
			return ( InstallManifest )StartSynchronous( new DownloadManifestDelegate( InternalDownloadManifest ), new Object[] { filename } );
		}

		/// <summary>
		/// Must match InternalDownloadManifest's signature, since the base operation invokes it
		/// with the object array built in the Begin and synchronous methods.
		/// </summary>
		protected delegate InstallManifest DownloadManifestDelegate( String filename );

		protected InstallManifest InternalDownloadManifest( String filename )
		{
			TALNOVIO.Launcher.Data.InstallManifest installManifest;
			if( m_gameItem.InstallData != null )
			{
				FileInfo fileInfo = new FileInfo( filename );
				// The configured URL is resolved per region before it is turned into a Uri.
				String installManifestURL = LauncherConfigurationManager.ResolveRegionBasedValue( m_gameItem.InstallData.InstallManifestURL );
				FileManifest manifest = new FileManifest( new Uri( installManifestURL ), fileInfo, null, -1, null );
				// The download task gets this operation's state chain, so its state is reported
				// through this operation.
				DownloadTask task = new DownloadTask( new FileManifest[] { manifest }, OperationStateChain, DownloadLifetime.Transient, null, false );
				task.Download();

				// Reads the file written by the download above, so the download must finish first.
				installManifest = InstallUtilities.ReadManifestFromFile( filename );
			}
			else
			{
				// With no install data, no network access happens and the manifest is built in
				// memory.
				installManifest = CreateDefaultInstallManifest( m_gameItem );
			}

			// Integer division truncates: 5,767,168 bytes / 1,048,576 gives 5, not 5.5.
			installManifest.TotalMegabytes = ( int )( m_gameItem.GetTotalUpdateSizeInBytes() / ( 1024 * 1024 ) );
			return installManifest;
		}

		public static InstallManifest CreateDefaultInstallManifest( GameItem game )
		{
			InstallManifest result = new InstallManifest();
			String gameIconSpecifier;
			if( game.IconLocation != null )
			{
				gameIconSpecifier = Path.Combine( Constants.LauncherExeDirectory, game.IconLocation );
			}
			else
			{
				// Without an icon file, the icon at index 0 of the launcher executable is used.
				gameIconSpecifier = String.Format( "{0}, 0", Program.FullLauncherFilename );
			}

			result.DisplayName = game.DisplayName;
			// Illegal filename characters become '_', so a display name like "A:B" gives the
			// folder "A_B".
			result.DefaultInstallDirectory = Path.Combine( LauncherConfigurationManager.LauncherSettings.DefaultGameInstallDirectory, StringUtilities.ReplaceIllegalFilenameCharacters( game.DisplayName, '_' ) );

			Shortcut dsh = new Shortcut();
			// Both shortcuts start the launcher with /LaunchGame= and the game ID.
			dsh.Arguments = String.Format( "/LaunchGame={0}", game.ID );
			dsh.Description = game.DisplayName;
			dsh.Icon = gameIconSpecifier;
			dsh.ShortcutFilename = InstallUtilities.GetShortcutFilename( game, InstallUtilities.ShortcutType.Desktop );
			dsh.TargetPath = Program.FullLauncherFilename;
			dsh.WorkingDirectory = Constants.LauncherExeDirectory;

			Shortcut ssh = new Shortcut();
			ssh.Arguments = String.Format( "/LaunchGame={0}", game.ID );
			ssh.Description = game.DisplayName;
			ssh.Icon = gameIconSpecifier;
			ssh.ShortcutFilename = InstallUtilities.GetShortcutFilename( game, InstallUtilities.ShortcutType.StartMenu );
			ssh.TargetPath = Program.FullLauncherFilename;
			ssh.WorkingDirectory = Constants.LauncherExeDirectory;

			result.Shortcuts = new InstallManifestShortcuts();
			result.Shortcuts.Desktop = new Shortcut[] { dsh };
			result.Shortcuts.StartMenu = new Shortcut[] { ssh };

			InstallManifestRegistryEntry hkcuEntry = new InstallManifestRegistryEntry();
			// The current-user entry is marked required and the machine-wide one optional.
			// "%InstallDirectory%" is stored as a placeholder token and is not expanded here.
			hkcuEntry.Key = String.Format( "HKCU\\SOFTWARE\\PriraVio\\{0}", game.ID );
			hkcuEntry.ValueName = "InstallPath";
			hkcuEntry.Value = "%InstallDirectory%";
			hkcuEntry.Required = true;
			hkcuEntry.UninstallKeyAlongWithValue = true;
			InstallManifestRegistryEntry hklmEntry = new InstallManifestRegistryEntry();
			hklmEntry.Key = String.Format( "HKLM\\SOFTWARE\\PriraVio\\{0}", game.ID );
			hklmEntry.ValueName = "InstallPath";
			hklmEntry.Value = "%InstallDirectory%";
			hklmEntry.Required = false;
			hklmEntry.UninstallKeyAlongWithValue = true;

			result.RegistryEntries = new InstallManifestRegistryEntry[] { hkcuEntry, hklmEntry };
			result.UninstallationInfo = new InstallManifestUninstallationInfo();
			result.UninstallationInfo.DisplayIcon = gameIconSpecifier;
			result.UninstallationInfo.HelpLink = "http://support.example/";
			result.UninstallationInfo.Publisher = "PriraVio";
			// The launcher path is quoted so that spaces in it survive in the uninstall command.
			result.UninstallationInfo.UninstallString = String.Format( "\"{0}\" /Uninstall={1}", Program.FullLauncherFilename, game.ID );
			result.UninstallationInfo.URLInfoAbout = "http://info.example/";

			return result;
		}
	}
}
