using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.PatcherHelperForms;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// The launcher run as a single instance application. The first start loads the configuration,
	/// shows the splash screen and runs the launcher; every later start hands its command line to
	/// the running launcher and brings its window back.
	/// </summary>
	internal class SingleInstanceLauncherApp : SingleInstanceApplication
	{
		private static LauncherApplication s_launcherApplication;

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr oldValue);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool Wow64RevertWow64FsRedirection(IntPtr oldValue);

		/// <summary>
		/// Writes the first line of this run into the log: the program, its version and the
		/// arguments it was started with.
		/// </summary>
		public static void LogStart(string[] args)
		{
			Logger.LogInformation(string.Format("===== {0} {1} started: {2}", Program.OriginalActualExeFilename,
				typeof(SingleInstanceLauncherApp).Assembly.GetName().Version, StringUtilities.Combine(args)));
		}

		/// <summary>
		/// True when this process runs with administrator rights (elevated on Vista and later).
		/// </summary>
		public static bool IsAppAdmin()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// True when the user is an administrator, even if this process runs without elevation
		/// (the limited half of a split token).
		/// </summary>
		public static bool IsUserAdmin()
		{
			return IsAppAdmin() || SystemUtilities.GetElevationType() == SystemUtilities.TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited;
		}

		/// <summary>
		/// True for a 32-bit process on a 64-bit Windows (WOW64), where file system redirection
		/// applies.
		/// </summary>
		public static bool Is32BitProcessOn64BitProcessor()
		{
			return !Environment.Is64BitProcess && Environment.Is64BitOperatingSystem;
		}

		/// <summary>
		/// The UI language (command line, else Launcher.config) and the configuration group
		/// (likewise) are settled before anything reads the settings; the splash screen then runs
		/// on its own thread until the launcher's shell is about to be shown. Unless UpdateSelf is
		/// off, the launcher's own updates are applied first; one applied ends this run, and the
		/// launcher starts again once it has gone.
		/// </summary>
		protected override void HandleFirstInstance(CommandLine commandLine)
		{
			string language = commandLine.Language;
			LanguageSection languageSection = LauncherConfigurationManager.MainConfigurationFile.GetSection("settings/Language") as LanguageSection;
			if (string.IsNullOrEmpty(language) && languageSection != null)
			{
				language = languageSection.UICultureOverride;
			}
			if (!string.IsNullOrEmpty(language))
			{
				Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(language);
			}

			string configurationGroup = commandLine.ConfigurationGroup;
			ConfigSettings configSettings = LauncherConfigurationManager.MainConfigurationFile.GetSection("settings/ConfigSettings") as ConfigSettings;
			if (string.IsNullOrEmpty(configurationGroup) && configSettings != null)
			{
				configurationGroup = configSettings.ConfigurationGroup;
			}
			LauncherConfigurationManager.Initialize(configurationGroup);
			// From the first start on, the saved settings win over the installer's choices.
			LauncherConfigurationManager.LauncherSettings.AppEverStarted = true;
			LauncherConfigurationManager.Configuration.Save();

			SplashForm splash = new SplashForm();
			Thread splashThread = new Thread(RunSplash);
			splashThread.SetApartmentState(ApartmentState.STA);
			splashThread.IsBackground = true;
			splashThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			splashThread.Start(splash);
			splash.EnqueueStatusText(SR.SplashScreenStarting, 10);
			try
			{
				if (!commandLine.UpdateSelf)
				{
					splash.EnqueueStatusText(SR.SplashScreenSkippingUpdateCheck, 20);
				}
				else
				{
					splash.EnqueueStatusText(SR.SplashScreenCheckingForUpdates, 20);
					UpdateSelfResult result = UpdateSelfResult.Error;
					try
					{
						result = new SelfUpdater().UpdateSelf(PatcherHelperForms.Task.DownloadAndApplyUpdates,
							Patcher.Patcher.CreateFromProductID(Program.LauncherProductID), splash);
					}
					catch (Exception e)
					{
						Logger.LogAndSwallowException("The launcher's update check failed.", e);
					}
					if (result == UpdateSelfResult.PatchAppliedRestartRequired)
					{
						splash.AllowToCloseAndWait(SR.SplashScreenRestarting, 100, 1000);
						Program.RunProgramOnShutdown(Program.FullLauncherFilename, "/WaitForPreviousShutdown+");
						Environment.ExitCode = (int)Program.ExitCode.RestartingDueToUpdate;
						return;
					}
				}
				s_launcherApplication = new LauncherApplication(commandLine, splash);
				splash.EnqueueStatusText(SR.SplashScreenInitializing, 50);
				s_launcherApplication.Run();
			}
			finally
			{
				// The launcher closes the splash as its shell comes up; this covers a start
				// that failed before that.
				splash.AllowToClose();
			}
		}

		private static void RunSplash(object splash)
		{
			SynchronizationContext.SetSynchronizationContext(new SplashSynchronizationContext((Form)splash));
			Application.Run((Form)splash);
		}

		/// <summary>
		/// Posts to the splash form's own thread, as the context Application.Run sets up on .NET does.
		/// Mono leaves the thread's default context, so the splash's worker would report its progress,
		/// and close the form, from pool threads.
		/// </summary>
		private sealed class SplashSynchronizationContext : SynchronizationContext
		{
			private readonly Form m_splash;

			public SplashSynchronizationContext(Form splash)
			{
				m_splash = splash;
			}

			public override void Post(SendOrPostCallback callback, object state)
			{
				m_splash.BeginInvoke(callback, state);
			}
		}

		/// <summary>
		/// Runs in the first instance, on the remoting thread, for each later start.
		/// </summary>
		protected override void HandleNextInstance(CommandLine commandLine)
		{
			LauncherShell shell = LauncherShell.MainShell;
			if (s_launcherApplication == null || shell == null || !shell.IsHandleCreated)
			{
				throw new InvalidOperationException(SR.ErrorLauncherCantBeRunAgainWhileStartingUp);
			}
			shell.RestoreFromAnyThread();
			shell.Invoke(new MethodInvoker(delegate { s_launcherApplication.ProcessParameters(commandLine); }));
		}
	}
}
