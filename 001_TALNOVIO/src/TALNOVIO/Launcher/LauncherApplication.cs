/*
 * Hosts the launcher as a form shell application. The constructor stores the parsed command line
 * and an optional splash screen. After the shell is created, the startup state is chosen from
 * command-line flags and the root work item is initialized. When the shell is first shown, the
 * game state machines start and the command line is dispatched to patch, install, uninstall or
 * launch requests. The splash screen is closed once, at Start or on an unhandled exception, and an
 * unhandled exception is shown to the user before the process exits.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Services;

using TALNOVIO.Logging;
using TALNOVIO.PatcherHelperForms;

using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Child application that contains the launcher
	/// </summary>
	internal class LauncherApplication : FormShellApplication<LauncherWorkItem, LauncherShell>
	{
		// This comes from passed commandline in LauncherEntry
		private CommandLine m_commandLine;
		/// <summary>
		/// Set to null after the first close, so later CloseSplashScreen calls do nothing.
		/// </summary>
		private IProgressReportingForm m_splashScreen;

        

        public LauncherApplication(CommandLine commandLine, IProgressReportingForm splashScreen) 
		{
			m_commandLine = commandLine;
			m_splashScreen = splashScreen;
		}

		protected override void BeforeShellCreated()
		{
			base.BeforeShellCreated();
		}

		public LauncherShell LauncherShell { get { return this.Shell; } }

		protected override void Start()
		{
			CloseSplashScreen();

			base.Start();
		}

        //This function is loaded right after the Shell creation and after the allocation of data.
		protected override void AfterShellCreated()
		{
			base.AfterShellCreated();

			// The state machines and parameter processing wait for Shown, so they run only once
			// the window exists.
			Shell.Shown += new EventHandler(Shell_Shown);

			if (m_commandLine.StartMinimized)
			{
				Shell.StartupState = ShellStartupState.Minimized;
			}
			else if (m_commandLine.ThinPatcherMode)
			{
				Shell.StartupState = ShellStartupState.NeverShow;
			}
			//-removeall -min should uninstall all without showing the launcher
			if( m_commandLine.UninstallAll && m_commandLine.StartMinimized )
			{
				// This check runs after the if/else above, so when UninstallAll and StartMinimized
				// are both set, NeverShow replaces Minimized.
				Shell.StartupState = ShellStartupState.NeverShow;
			}

            // Runs after StartupState is set, and receives the same command line that Shell_Shown
            // later processes.
            RootWorkItem.Initialize(Shell,m_commandLine);            
		}

        private void Shell_Shown(object sender, EventArgs e)
        {
			Shell.BringToFrontForcefully();
			//start the state machines of all the game and launcher items
			//this makes it so games will go onto the network. 
            RootWorkItem.StartGameStateMachines(); 
            // Parameters are processed after the state machines start, so install and launch
            // requests reach items that are already running.
            ProcessParameters(m_commandLine);
        }        

		/// <summary>
		/// nclauncher.exe, steam.exe, site, commandline
		/// </summary>
		/// <param name="commandLine"></param>	
		public void ProcessParameters(CommandLine commandLine)
		{
			// The field is overwritten, so a later call replaces the command line kept from
			// startup.
			m_commandLine = commandLine;

			// Process this before switch as a url-type command line would be 
			// available along with the normal commands		

			if (!string.IsNullOrEmpty(m_commandLine.Url))
			{
				// Make sure it it's our protol type
				if (commandLine.Url.StartsWith("NCLauncher:", System.StringComparison.OrdinalIgnoreCase))
				{
					// The index of the first colon is passed so that the scheme prefix is removed
					// before the rest is parsed as an ordinary command line.
					string cmdLine = TALNOVIO.Utilities.StringUtilities.StripAtAndBefore(commandLine.Url, commandLine.Url.IndexOf(':'));
					m_commandLine = new CommandLine();
					try
					{
						m_commandLine.Parse(cmdLine);
					}
					catch (Exception ex)
					{
						Logger.LogAndSwallowException("Could not parse url parameter: " + commandLine.Url.ToString(), ex);
						// On a parse failure, as with a URL lacking the prefix, nothing further
						// runs, not even the tasks from the original command line.
						return;
					}
				}
				else
				{
					Logger.LogError("Invalid url parameter: " + commandLine.Url);
					return;
				}
			}


			if (m_commandLine != null)
			{
				// Any task other than ApplyPatch and RunNormally passes through the switch with no
				// action.
				switch (m_commandLine.AssignedTask)
				{
					case CommandLine.Task.ApplyPatch:
						{
							try
							{
								RootWorkItem.ApplyPatch(m_commandLine.ApplyPatch);
							}
							catch (Exception e)
							{
								// The error is logged and swallowed, so a failed patch leaves the
								// shown launcher running.
								Logger.LogAndSwallowException("Error applying patch: " + commandLine.ApplyPatch, e);
							}
						}
						break;
					case CommandLine.Task.RunNormally:
							if(m_commandLine.QAInstaller)
							{
								try
								{
									RootWorkItem.SpawnInternalInstaller();
								}
								catch(Exception e)
								{
									Logger.LogAndSwallowException( "Error spawning the internal installer: " + m_commandLine.LaunchGame, e);
								}
							}

							// An explicit AllowMetrics opts in; otherwise the presence of an
							// installer version opts out. In both cases the question is marked as
							// asked and the configuration is saved at once.
							if (m_commandLine.AllowMetrics)
							{
								LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;
								settings.AllowMetrics = true;
								settings.QuestionAskedMetricsAllowed = true;
								LauncherConfigurationManager.Configuration.Save();
							}
							else if (m_commandLine.InstallerVersion != null)
							{
								LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;
								settings.AllowMetrics = false;
								settings.QuestionAskedMetricsAllowed = true;
								LauncherConfigurationManager.Configuration.Save();
							}

							// Don't launch until we've installed if this is the case
							if( m_commandLine.Install != null )
							{		
								// Install takes priority. A launch follows only when
								// RequestToInstall returns false and a game was also named.
								if ( !RootWorkItem.RequestToInstall(m_commandLine, true) && m_commandLine.LaunchGame != null)
								{			
										CommandLineGameLaunch();
								}
							}
							// Check for uninstall only
							else 
							{		
								// Uninstall if specified.
								if (m_commandLine.Uninstall != null)
								{			
									// Uninstall, uninstall-all and launch exclude one another and
									// are checked in that order, only when no install was
									// requested.
									RootWorkItem.RequestToUninstall(m_commandLine, true);
								}
								else 
									if ( m_commandLine.UninstallAll )
									{
										RootWorkItem.RequestToUninstallAll();
									}
									else
									{
										// Launch if specified.
										if (m_commandLine.LaunchGame != null)
										{
											if(!CommandLineGameLaunch())
											{
												// When the launch returns false, the same command
												// line is reused as an install request for that
												// game. Install is reset to null afterwards, so the
												// stored command line does not keep asking to
												// install.
												m_commandLine.Install = m_commandLine.LaunchGame;
												RootWorkItem.RequestToInstall(m_commandLine, true);
												m_commandLine.Install = null;
											}
										}
									}
							}
						break;
				}
			}
		}

		/// <summary>
		/// Returns false only when RequestToLaunch returns false. An unknown game, an ID containing
		/// the excluded text, and any exception all return true, so callers skip the install
		/// fallback.
		/// </summary>
		private bool CommandLineGameLaunch()
		{
            // Resets the directory when the launcher updates itself and relaunches
            // This is due to the shadow copy directory
            if (m_commandLine.RestartedFromVersion == null && System.Environment.CommandLine.Contains("nclauncher.copy.exe\" \"copy\" \"shadowcopy\" "))
            {
                // When the process was started through the shadow-copy relaunch and no restart
                // version is given, the start location is cleared.
                m_commandLine.StartLocation = null;
            }
			
			try
			{
				if( !RootWorkItem.SelectGame( m_commandLine ) )
				{
					Logger.LogAndSwallowException("GameID does not exist: " + m_commandLine.LaunchGame, new Exception("Error launching game!"));
					return true;				
				}

				if(!(RootWorkItem.CurrentLauncherItem.ID.Contains("DungeonRunners")))
				return RootWorkItem.RequestToLaunch(RootWorkItem.CurrentLauncherItem as GameItem, true, true );

				return true;
			}
			catch(Exception e)
			{
				Logger.LogAndSwallowException("Error launching item" + m_commandLine.LaunchGame, e);
				return true;
			}
		}

		protected void CloseSplashScreen()
		{
			// Closes the splash with no text, no progress and zero delay.
			CloseSplashScreen(null, null, 0);
		}

		protected void CloseSplashScreen(string text, int? progress, int delay)
		{
			// Make sure the splash screen, if there is one, doesn't get closed
			// while a window is trying to be const created.  
			if (m_splashScreen != null)
			{
				m_splashScreen.AllowToCloseAndWait(text, progress, delay);
				// Cleared so the splash screen is closed at most once.
				m_splashScreen = null;
			}
		}

		public override void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			CloseSplashScreen();
			
            // ExceptionObject is typed as object and need not be an Exception.
            if (e.ExceptionObject as Exception != null)
			{
                LauncherMessageBox.Show(BuildExceptionString(e.ExceptionObject as Exception));
			}
			else
			{
                LauncherMessageBox.Show("An Exception has occured, unable to get details");
			}

			// The process ends right after the message, with exit code 0.
			Environment.Exit(0);
		}

        private string BuildExceptionString(Exception exception)
        {
            string sendMessageBoxException = string.Empty;
            sendMessageBoxException += exception.Message + Environment.NewLine + exception.StackTrace;
            // Walks the whole chain. For an exception A wrapping B wrapping C, the text is A's
            // message and trace, followed by an "InnerException" block for B and then one for C.
            while(exception.InnerException != null)
            {
                sendMessageBoxException += BuildInnerExceptionString(exception.InnerException);
                exception = exception.InnerException;
            }
            return sendMessageBoxException;
        }

        private string BuildInnerExceptionString(Exception innerException)
        {
            string sendMessageBoxException = string.Empty;
            sendMessageBoxException += Environment.NewLine + " InnerException ";
            sendMessageBoxException += Environment.NewLine + innerException.Message + Environment.NewLine + innerException.StackTrace;
            return sendMessageBoxException;
        }

	}
}
