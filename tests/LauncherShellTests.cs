using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Tests.Patching;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// Properties, settings, self-update, notifications, metrics and fetchers, help menu and /Url:
	/// the stub starts the launcher from a prepared folder (HOME and Mono's
	/// registry in it) against the WebHost stand-in, whose request log is kept; keys and clicks go in
	/// through xdotool, at the places the dialogs' layouts give.
	/// </summary>
	public class LauncherShellTests : IDisposable
	{
		readonly string m_dir = LauncherTests.PrepareFolder();
		readonly List<string> m_requests = new List<string>();
		Process m_host, m_launcher;

		string In(params string[] parts) { return Path.Combine(m_dir, Path.Combine(parts)); }

		static string Text(string name, string table = "Resources.SR")
		{
			return new ResourceManager("TALNOVIO.Launcher." + table, typeof(DataByIpFetcher).Assembly).GetString(name);
		}

		void Serve(string path, string content)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(In("www", path)));
			File.WriteAllText(In("www", path), content);
		}

		int StartHost()
		{
			Directory.CreateDirectory(In("www"));
			int port;
			m_host = WebHostFixture.StartWebHost(In("www"), out port, m_requests);
			return port;
		}

		/// <summary>The stub with arguments; waits for the launcher's main window.</summary>
		void Start(string arguments, string path = null)
		{
			int port = StartHost();
			var info = new ProcessStartInfo("mono", "NCLauncher.exe " + arguments) { UseShellExecute = false, WorkingDirectory = m_dir };
			info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port + "/";
			info.EnvironmentVariables["HOME"] = In("home");
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = In("home", "machine-registry");
			if (path != null)
				info.EnvironmentVariables["PATH"] = path + ":" + Environment.GetEnvironmentVariable("PATH");
			m_launcher = Process.Start(info);
			Window("^Launcher$");
			// Shown, the window is made again (its taskbar button turned on) under another id.
			Thread.Sleep(3000);
		}

		/// <summary>Start, with Sample Game's patch server at the game's version; then Sample Game selected in the list (its panel shows).</summary>
		void StartWithSampleGameSelected(string arguments)
		{
			Serve("patch.example/SampleGame/Manifests/CurrentVersion.xml", "<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.0\"/></NCPatchServerResponse>");
			Start(arguments);
			Xdo("windowfocus " + Main());
			Xdo("mousemove --window " + Main() + " 60 114 click 1");
			Window("^Sample Game$");
		}

		static string Main()
		{
			return Window("^Launcher$");
		}

		/// <summary>Stops what is left: the web host, the launcher and a launcher it restarted (its command line names this folder).</summary>
		public void Dispose()
		{
			foreach (string proc in Directory.GetDirectories("/proc")) {
				int pid;
				try {
					if (int.TryParse(Path.GetFileName(proc), out pid) && File.ReadAllText(proc + "/cmdline").Contains(m_dir + "/NCLauncher.exe"))
						Process.GetProcessById(pid).Kill();
				} catch (Exception) {
				}
			}
			if (m_launcher != null && !m_launcher.HasExited) {
				m_launcher.Kill();
				m_launcher.WaitForExit();
			}
			if (m_host != null)
				WebHostFixture.Stop(m_host);
		}

		static bool WaitFor(Func<bool> condition, int timeoutMs = 60000)
		{
			return Programs.WaitFor(condition, timeoutMs);
		}

		static string Xdo(string arguments)
		{
			var info = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (var p = Process.Start(info)) {
				string output = p.StandardOutput.ReadToEnd().Trim();
				p.WaitForExit();
				Thread.Sleep(700);
				return output;
			}
		}

		/// <summary>The id of a shown window (a control is a window of its own, named by its text).</summary>
		static string Window(string titlePattern)
		{
			string id = Programs.VisibleWindow(titlePattern, 120000);
			Assert.True(id != null, "no window " + titlePattern);
			Thread.Sleep(700);
			return id;
		}

		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
		[DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
		[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

		/// <summary>What a window manager sends when the window's close button is clicked: WM_DELETE_WINDOW.</summary>
		static void ClickCloseButton(string window)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			// An XClientMessageEvent, 64-bit: type, serial, send_event, display, window, message_type, format, data.
			long[] message = new long[24];
			message[0] = 33;
			message[4] = long.Parse(window);
			message[5] = XInternAtom(display, "WM_PROTOCOLS", false).ToInt64();
			message[6] = 32;
			message[7] = XInternAtom(display, "WM_DELETE_WINDOW", false).ToInt64();
			XSendEvent(display, new IntPtr(message[4]), false, IntPtr.Zero, message);
			XCloseDisplay(display);
		}

		string Log()
		{
			return Programs.ReadShared(In("NCLauncher.log"));
		}

		bool Requested(string fragment)
		{
			lock (m_requests)
				return m_requests.Exists(r => r.Contains(fragment));
		}

		[Fact]
		public void PropertiesFromTheGamesMenuSaveItsArgumentsAndLanguageWhichTheLaunchedGameGetsAndCancelDropsAPick()
		{
			string games = In("Config", "Default", "Games.xml");
			File.WriteAllText(games, File.ReadAllText(games).Replace("<Exe>SampleGame.exe</Exe>", "<Exe>SampleGame.exe</Exe><LanguageSelection>true</LanguageSelection>"));
			LauncherLaunchTests.CompileRecorder(In("Games", "SampleGame", "SampleGame.exe"));
			StartWithSampleGameSelected("");
			string title = "^" + string.Format(Text("PropertiesWindowTitle"), "Sample Game") + "$", temp = In("Games", "SampleGame", "L10N", "components", "TEMPLocalizationComponents.ini");
			// Its menu's last item, Properties.
			Xdo("mousemove --window " + Main() + " 60 114 click 3");
			Xdo("key Up Return");
			Window(title);
			string ini = In("Games", "SampleGame", "L10N", "components", "LocalizationComponents.ini");
			string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
			// French picked, then Cancel: the window closes with no error and the pick is dropped.
			Xdo("mousemove --window " + Window("^Language Options$") + " 8 8 click 1");
			Xdo("mousemove --window " + Window("^French$") + " 5 8 click 1");
			Assert.True(File.Exists(temp));
			Xdo("mousemove --window " + Window("^Cancel$") + " 5 5 click 1");
			Assert.True(WaitFor(() => Programs.VisibleWindow(title, 0) == null));
			Assert.Null(Programs.VisibleWindow("^" + Text("GenericErrorWindowHeadline") + "$", 3000));
			Assert.False(File.Exists(temp));
			Assert.Equal(saved, File.Exists(ini) ? File.ReadAllText(ini) : null);
			Xdo("mousemove --window " + Main() + " 60 114 click 3");
			Xdo("key Up Return");
			string properties = Window(title);
			Window("^Games/SampleGame$");
			// The language button and German in the language form (English texts of LocalizedStrings).
			Xdo("mousemove --window " + Window("^Language Options$") + " 8 8 click 1");
			Xdo("mousemove --window " + Window("^German$") + " 5 8 click 1");
			Xdo("mousemove --window " + properties + " 100 96 click 1");
			Xdo("type -- -windowed");
			Xdo("key Return");
			Assert.True(WaitFor(() => File.ReadAllText(In("Config", "Default", "GamesAddendum.xml")).Contains("<UserGameArguments>-windowed</UserGameArguments>")));
			Assert.Equal("[de_language]", File.ReadAllText(ini).Trim());
			// PLAY, as a second start hands it over: the game starts at once, in the language picked.
			LauncherTests.HandOver(m_dir, "/LaunchGame=SampleGame");
			Assert.True(WaitFor(() => File.Exists(In("Games", "SampleGame", "args.txt"))));
			Assert.Contains("-lang:deu", File.ReadAllLines(In("Games", "SampleGame", "args.txt")));
		}

		[Fact]
		public void SettingsAreSavedAndMetricsStartWhenAllowedAndALanguageChangeAsksForARestart()
		{
			Start("");
			Assert.False(Requested("/Metrics/"));
			Xdo("key --window " + Main() + " ctrl+s");
			string settings = Window("^" + Text("LauncherSettingsViewTitle") + "$");
			// The Advanced tab; its "Send anonymous usage information" box; French in the language list.
			Xdo("mousemove --window " + settings + " 330 12 click 1");
			Xdo("mousemove --window " + settings + " 60 253 click 1");
			Xdo("mousemove --window " + settings + " 74 184 click 1");
			Xdo("mousemove --window " + settings + " 43 218 click 1");
			Xdo("key --window " + settings + " Return");
			// Later, in the restart prompt.
			Xdo("key --window " + Window("^" + Text("RestartDialogDefaultReason") + "$") + " Escape");
			Assert.True(WaitFor(() => Requested("/SettingsRestartPrompt/RestartLater")));
			Assert.True(Requested("/Metrics/Launcher/MetricsStartedSettingsChanged/"));
			Assert.Contains("AllowMetrics=\"True\"", File.ReadAllText(In("Config", "Default", "NCLauncher.config")));
			Assert.Contains("<Language UICulture=\"fr\" />", File.ReadAllText(In("Launcher.config")));
		}

		[Fact]
		public void SettingsOpenAndSaveWithAStoredRegionThatTheRegionListLacks()
		{
			string config = In("Config", "Default", "NCLauncher.config");
			File.WriteAllText(config, File.ReadAllText(config).Replace("<LauncherSettings />", "<LauncherSettings Region=\"JA\" AppEverStarted=\"True\" />"));
			Start("");
			Xdo("key --window " + Main() + " ctrl+s");
			Xdo("key --window " + Window("^" + Text("LauncherSettingsViewTitle") + "$") + " Return");
			Assert.True(WaitFor(() => Programs.VisibleWindow("^" + Text("LauncherSettingsViewTitle") + "$", 0) == null));
			Assert.Null(Programs.VisibleWindow("^" + Text("GenericErrorWindowHeadline") + "$", 3000));
			Assert.Contains("Region=\"JA\"", File.ReadAllText(config));
		}

		/// <summary>The launcher's patch 1.0.0.0 -> 1.0.0.1 on its patch server: a new file beside it, and its product file at the new LocalVersion.</summary>
		void PublishLauncherUpdate()
		{
			byte[] file = Encoding.ASCII.GetBytes("launcher 1.0.0.1"), config = Encoding.UTF8.GetBytes(
				File.ReadAllText(In("NCPatcherConfig", "NCLauncher.xml")).Replace("<LocalVersion>1.0.0.0<", "<LocalVersion>1.0.0.1<"));
			string manifest = "<Patch PatchName=\"L1\" ProductName=\"NCLauncher\" SubProductName=\"Main\" TargetVersion=\"1.0.0.1\" IsRollback=\"false\" IsRepair=\"false\">"
				+ "<PatchApplication Atomic=\"true\" GenerateRollbackPatch=\"false\"><ApplicationRequirements/><Steps>"
				+ "<ApplyFileGroup GroupName=\"files\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/></Steps></PatchApplication><PatchFileGroup Name=\"files\">"
				+ "<FileAdd " + PatchServer.FileAttributes("new.txt", file) + "/><FileAdd " + PatchServer.FileAttributes("NCPatcherConfig/NCLauncher.xml", config) + "/></PatchFileGroup></Patch>";
			byte[] patch = RarWriter.Write(new Dictionary<string, byte[]> { { "L1\\PatchManifest.xml", Encoding.UTF8.GetBytes(manifest) },
				{ "L1\\files\\new.txt", file }, { "L1\\files\\NCPatcherConfig\\NCLauncher.xml", config } });
			Serve("launcher.example/NCLauncher/Manifests/CurrentVersion.xml", "<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.1\"/></NCPatchServerResponse>");
			Serve("launcher.example/NCLauncher/Manifests/PatchListManifest.xml", "<NCPatchServerResponse><PatchListManifest><Patches ProductName=\"NCLauncher\" SubProductName=\"Main\">"
				+ "<Patch PatchName=\"L1\" FromVersion=\"1.0.0.0\" TargetVersion=\"1.0.0.1\" RelativePath=\"L1.ncpatch\" FileHash=\"" + PatchServer.Md5(patch) + "\" FileLength=\"" + patch.Length
				+ "\" Type=\"VersionTargeted\"/></Patches></PatchListManifest></NCPatchServerResponse>");
			Directory.CreateDirectory(In("www", "launcher.example", "NCLauncher", "Patches"));
			File.WriteAllBytes(In("www", "launcher.example", "NCLauncher", "Patches", "L1.ncpatch"), patch);
			File.WriteAllBytes(In("L1.ncpatch"), patch);
		}

		/// <summary>Waits for the launcher that the first run queued to apply the update on its start and end (1: restarting due
		/// to update), and for the third to run at the new version and find nothing more to apply.</summary>
		void AssertTheNextRunsApplyTheLauncherUpdate()
		{
			Assert.True(m_launcher.WaitForExit(60000));
			Assert.True(WaitFor(() => Log().Contains("Previous Shutdown Occured") && Log().Contains("Exiting with code: 1")
				&& Regex.Matches(Log(), "Handle First Instance").Count == 3, 120000));
			Assert.Equal("launcher 1.0.0.1", File.ReadAllText(In("new.txt")));
			Assert.Contains("<LocalVersion>1.0.0.1</LocalVersion>", File.ReadAllText(In("NCPatcherConfig", "NCLauncher.xml")));
			Window("^Launcher$");
			Thread.Sleep(5000);
			Assert.Equal(3, Regex.Matches(Log(), "Handle First Instance").Count);
		}

		[Fact]
		public void ALauncherUpdateOnThePatchServerRestartsTheLauncherWhichAppliesItOnItsStartAndRunsAtTheNewVersion()
		{
			PublishLauncherUpdate();
			// With /UpdateSelf- the start leaves the update alone; the patch of the launcher's own product given to
			// /ApplyPatch makes it check its patch server, which asks for a restart.
			Start("/UpdateSelf- /ApplyPatch=" + In("L1.ncpatch"));
			string restart = Window("^" + Text("buttonRestart.Text", "SmartParts.RestartPrompt") + "$");
			Assert.False(File.Exists(In("new.txt")));
			Xdo("key --window " + restart + " Return");
			AssertTheNextRunsApplyTheLauncherUpdate();
		}

		[Fact]
		public void PlayAsksToRestartForALauncherUpdateAndOkEndsTheLauncherWhoseSuccessorAppliesIt()
		{
			PublishLauncherUpdate();
			// Started before the update was published (its start left it alone): PLAY on Sample Game downloads it and asks to restart.
			StartWithSampleGameSelected("/UpdateSelf-");
			Xdo("mousemove --window " + Window("^" + Regex.Escape(Text("CommandLaunch").ToUpper()) + "$") + " 5 5 click 1");
			Xdo("key --window " + Window("^" + Regex.Escape(Text("RestartReasonNeedsToUpdate")) + "$") + " Return");
			AssertTheNextRunsApplyTheLauncherUpdate();
			Assert.Contains("Exiting with code: 0", Log());
			lock (m_requests)
				Assert.Single(m_requests.FindAll(r => r.Contains("/L1.ncpatch")));
		}

		[Fact]
		public void ADownloadedGameUpdateIsNotified()
		{
			LauncherUpdateTests.PublishSampleGame(In("www"));
			Start("");
			// Downloaded by itself (auto download), not yet applied (the user is not idle).
			Window("^" + Regex.Escape(string.Format(Text("Notification_PatchApplyRequired_Text"), "Sample Game", "2.0.0.0")) + "$");
		}

		[Fact]
		public void TheFetchersParseWhatTheHostServes()
		{
			Serve("launcher.example/launcher_lang.php", "<DataByIp/>");
			Serve("launcher.example/us/help/license_info.xml", "<LicenseInfos/>");
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", StartHost());
			// The fetchers leave their responses open: more than the default two connections.
			ServicePointManager.DefaultConnectionLimit = 10;
			try {
				Assert.NotNull(DataByIpFetcher.FetchData());
				Assert.NotNull(LicenseInfoFetcher.FetchData());
				Serve("launcher.example/launcher_lang.php", "<html>not the data</html>");
				File.Delete(In("www", "launcher.example/us/help/license_info.xml"));
				Assert.Null(DataByIpFetcher.FetchData());
				Assert.Null(LicenseInfoFetcher.FetchData());
			} finally {
				WebRequest.DefaultWebProxy = proxy;
			}
		}

		[Fact]
		public void TheHelpMenuOpensItsPagesAndTheAboutBox()
		{
			// The desktop's opener records what it is asked to open.
			Directory.CreateDirectory(In("bin"));
			File.WriteAllText(In("bin", "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + In("opened.txt") + "'\n");
			Process.Start("chmod", "+x " + In("bin", "xdg-open")).WaitForExit();
			Start("", In("bin"));
			Xdo("key --window " + Main() + " ctrl+r");
			Assert.True(WaitFor(() => File.Exists(In("opened.txt")) && File.ReadAllText(In("opened.txt")) == "http://us.gameportal.example/en/support/\n"));
			Xdo("key --window " + Main() + " ctrl+b");
			Window("^" + Text("$this.Text", "SmartParts.LauncherAboutForm") + "$");
		}

		[Fact]
		public void ClosingAsksToRunInTheBackgroundAndKeepsTheLauncherInTheTray()
		{
			Start("");
			string main = Main();
			ClickCloseButton(main);
			Xdo("mousemove --window " + Window("^" + Text("m_runInBackgroundButton.Text", "RunInBackgroundPrompt") + "$") + " 8 8 click 1");
			// Hidden, with the tray icon's balloon; asked once; started with the user's session from now on.
			// (The prompt is titled Launcher too.)
			Window("^" + Text("NotifyIcon_Bubble_Text") + "$");
			Assert.DoesNotContain(main, Xdo("search --onlyvisible --name \"^Launcher$\"").Split('\n'));
			string settings = File.ReadAllText(In("Config", "Default", "NCLauncher.config"));
			Assert.Contains("QuestionAskedMinimizeOnClose=\"True\"", settings);
			Assert.Contains("MinimizeOnClose=\"True\"", settings);
			string run = In("home", ".mono", "registry", "CurrentUser", "software", "microsoft", "windows", "currentversion", "run", "values.xml");
			Assert.True(WaitFor(() => File.ReadAllText(run).Contains(In("NCLauncher.exe") + " /Minimized")));
		}

		[Fact]
		public void AProtocolLinkIsReadAsACommandLine()
		{
			Start("\"/Url=NCLauncher:/LaunchGame=NoSuchGame\"");
			Assert.True(WaitFor(() => Log().Contains("GameID does not exist: NoSuchGame")));
		}
	}
}
