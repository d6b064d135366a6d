using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using TALNOVIO.Launcher;
using TALNOVIO.Tests.Patching;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// Updates, repair, /ApplyPatch and game-list sync for SampleGame (Games.xml: installed
	/// at 1.0.0.0 under Games/SampleGame, patch server http://patch.example/SampleGame/), the launcher
	/// started by the stub from a fresh folder against the WebHost stand-in.
	/// </summary>
	public class LauncherUpdateTests : IDisposable
	{
		public static readonly byte[] NewFile = Encoding.ASCII.GetBytes("Sample Game 2.0 data"), DataFile = Encoding.ASCII.GetBytes("Sample Game 1.0 data");

		/// <summary>The version-2 patch of product: adds new.txt, writes 2.0.0.0 to version.ini (its RAR bytes).</summary>
		public static byte[] Update2(string product = "SampleGame")
		{
			string manifest = "<Patch PatchName=\"Update2\" ProductName=\"" + product + "\" SubProductName=\"Main\" TargetVersion=\"2.0.0.0\" IsRollback=\"false\" IsRepair=\"false\">"
				+ "<PatchApplication Atomic=\"true\" GenerateRollbackPatch=\"false\"><ApplicationRequirements/><Steps>"
				+ "<ApplyFileGroup GroupName=\"data\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/>"
				+ "<WriteIniValue Filename=\"${_LauncherGameInstallDirectory}/version.ini\" Section=\"Version\" Key=\"Version\" ValueToWrite=\"2.0.0.0\"/>"
				+ "</Steps></PatchApplication><PatchFileGroup Name=\"data\"><FileAdd " + PatchServer.FileAttributes("new.txt", NewFile) + "/></PatchFileGroup></Patch>";
			return RarWriter.Write(new Dictionary<string, byte[]> {
				{ "Update2\\PatchManifest.xml", Encoding.UTF8.GetBytes(manifest) }, { "Update2\\data\\new.txt", NewFile } });
		}

		/// <summary>
		/// Sample data: &lt;www&gt;/patch.example/SampleGame/ at 2.0.0.0 with the version-2 patch
		/// (1.0.0.0 to 2.0.0.0) and a repair patch for 1.0.0.0 whose file group holds data.txt (served
		/// from LiveRepair/data/data.txt, the repair root for versions other than the server's);
		/// &lt;www&gt;/launcher.example/LauncherMetadata.xml names
		/// MainGamesVersion 1, the version of the shipped Games.xml, and the launcher is at its latest version.
		/// </summary>
		public static void PublishSampleGame(string www)
		{
			string root = Path.Combine(www, "patch.example", "SampleGame");
			Directory.CreateDirectory(Path.Combine(root, "Manifests"));
			Directory.CreateDirectory(Path.Combine(root, "Patches"));
			Directory.CreateDirectory(Path.Combine(root, "LiveRepair", "data"));
			string repair = "<Patch PatchName=\"Repair1\" ProductName=\"SampleGame\" SubProductName=\"Main\" TargetVersion=\"1.0.0.0\" IsRollback=\"false\" IsRepair=\"true\">"
				+ "<PatchApplication Atomic=\"true\" GenerateRollbackPatch=\"false\"><ApplicationRequirements/><Steps>"
				+ "<ApplyFileGroup GroupName=\"data\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/></Steps></PatchApplication>"
				+ "<PatchFileGroup Name=\"data\"><FileUnchanged " + PatchServer.FileAttributes("data.txt", DataFile) + "/></PatchFileGroup></Patch>";
			var patches = new Dictionary<string, byte[]> {
				{ "Update2", Update2() },
				{ "Repair1", RarWriter.Write(new Dictionary<string, byte[]> { { "Repair1\\PatchManifest.xml", Encoding.UTF8.GetBytes(repair) } }) } };
			string list = "";
			foreach (var patch in patches) {
				File.WriteAllBytes(Path.Combine(root, "Patches", patch.Key + ".ncpatch"), patch.Value);
				bool isRepair = patch.Key == "Repair1";
				list += string.Format("<Patch PatchName=\"{0}\" FromVersion=\"1.0.0.0\" TargetVersion=\"{1}\" RelativePath=\"{0}.ncpatch\" FileHash=\"{2}\" FileLength=\"{3}\" Type=\"{4}\"/>",
					patch.Key, isRepair ? "1.0.0.0" : "2.0.0.0", PatchServer.Md5(patch.Value), patch.Value.Length, isRepair ? "Repair" : "VersionTargeted");
			}
			File.WriteAllBytes(Path.Combine(root, "LiveRepair", "data", "data.txt"), DataFile);
			File.WriteAllText(Path.Combine(root, "Manifests", "CurrentVersion.xml"),
				"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"2.0.0.0\"/></NCPatchServerResponse>");
			File.WriteAllText(Path.Combine(root, "Manifests", "PatchListManifest.xml"),
				"<NCPatchServerResponse><PatchListManifest><Patches ProductName=\"SampleGame\" SubProductName=\"Main\">" + list + "</Patches></PatchListManifest></NCPatchServerResponse>");
			Directory.CreateDirectory(Path.Combine(www, "launcher.example"));
			File.WriteAllText(Path.Combine(www, "launcher.example", "LauncherMetadata.xml"),
				"<LauncherMetadata><MainGamesVersion>1</MainGamesVersion><Extensions/></LauncherMetadata>");
			// The launcher's own patch server: up to date (its Update command checks it first).
			Directory.CreateDirectory(Path.Combine(www, "launcher.example", "NCLauncher", "Manifests"));
			File.WriteAllText(Path.Combine(www, "launcher.example", "NCLauncher", "Manifests", "CurrentVersion.xml"),
				"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.0\"/></NCPatchServerResponse>");
		}

		readonly string m_dir = LauncherTests.PrepareFolder(), m_www, m_game;
		Process m_host, m_launcher, m_slowHost;

		public LauncherUpdateTests()
		{
			m_www = Path.Combine(m_dir, "www");
			m_game = Path.Combine(m_dir, "Games", "SampleGame");
			PublishSampleGame(m_www);
			File.WriteAllBytes(Path.Combine(m_game, "data.txt"), DataFile);
		}

		/// <summary>Settings a user can pick: idle after a second, updates applied whatever the processor load.</summary>
		void IdleAfterASecond()
		{
			string config = Path.Combine(m_dir, "Config", "Default", "NCLauncher.config");
			File.WriteAllText(config, File.ReadAllText(config).Replace("<LauncherSettings />", "<LauncherSettings UserInactivitySeconds=\"1\" />")
				.Replace("<AutoUpdate />", "<AutoUpdate AutoApplyProcessorUsageThreshold=\"100\" />"));
		}

		void ServerVersion(string version)
		{
			File.WriteAllText(Path.Combine(m_www, "patch.example", "SampleGame", "Manifests", "CurrentVersion.xml"),
				"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"" + version + "\"/></NCPatchServerResponse>");
		}

		/// <summary>
		/// Sample Game selected and up to date, then the server at 2.0.0.0 with the patch on a second host,
		/// stopped: a download of it waits until the host goes on (kill -CONT).
		/// </summary>
		void ReadyWhenAnUpdateFromAStoppedHostAppears()
		{
			string slow = Path.Combine(m_dir, "slow"), list = Path.Combine(m_www, "patch.example", "SampleGame", "Manifests", "PatchListManifest.xml");
			Directory.CreateDirectory(Path.Combine(slow, "127.0.0.1"));
			File.WriteAllBytes(Path.Combine(slow, "127.0.0.1", "Update2.ncpatch"), Update2());
			int port;
			m_slowHost = WebHostFixture.StartWebHost(slow, out port);
			Process.Start("kill", "-STOP " + m_slowHost.Id).WaitForExit();
			File.WriteAllText(list, File.ReadAllText(list).Replace("\"Update2.ncpatch\"", "\"http://127.0.0.1:" + port + "/Update2.ncpatch\""));
			ServerVersion("1.0.0.0");
			Start();
			SelectSampleGame();
			Window(Text("ReadyToPlayStateText"));
			ServerVersion("2.0.0.0");
		}

		/// <summary>Clicks Sample Game in the main window's list (its place in the shipped skin), which shows its panel.</summary>
		static void SelectSampleGame()
		{
			Window("Launcher", true, 61, 114);
			Window("Sample Game");
		}

		/// <summary>Runs the index-th of the selected game's commands from its panel's menu (right click).</summary>
		static void Command(int index)
		{
			Window("Launcher", true, 14, 452, 3);
			Window("Menu PopUp", true, 30, 12 + 19 * index);
		}

		public void Dispose()
		{
			if (m_launcher != null && !m_launcher.HasExited) {
				m_launcher.Kill();
				m_launcher.WaitForExit();
			}
			if (m_host != null)
				WebHostFixture.Stop(m_host);
			if (m_slowHost != null)
				WebHostFixture.Stop(m_slowHost);
			Directory.Delete(m_dir, true);
		}

		void Start(string arguments = "")
		{
			int port;
			m_host = WebHostFixture.StartWebHost(m_www, out port);
			var info = new ProcessStartInfo("mono", "NCLauncher.exe " + arguments) { UseShellExecute = false, WorkingDirectory = m_dir };
			info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port + "/";
			info.EnvironmentVariables["HOME"] = Path.Combine(m_dir, "home");
			m_launcher = Process.Start(info);
		}

		static string Text(string name, params object[] args)
		{
			return string.Format(new ResourceManager("TALNOVIO.Launcher.Resources.SR", typeof(CommandLine).Assembly).GetString(name), args);
		}

		static bool WaitFor(Func<bool> condition, int timeoutMs = 90000)
		{
			return Programs.WaitFor(condition, timeoutMs);
		}

		/// <summary>
		/// Waits for a shown window titled title (xdotool matches regardless of case); with click, clicks it
		/// (a button is a window of its own) at x, y with the button given.
		/// </summary>
		static void Window(string title, bool click = false, int x = 8, int y = 8, int button = 1)
		{
			Programs.Window(Programs.TitlePattern(title, true), 90000, click, x, y, button);
		}

		string Log()
		{
			if (!File.Exists(Path.Combine(m_dir, "NCLauncher.log")))
				return "";
			return Programs.ReadShared(Path.Combine(m_dir, "NCLauncher.log"));
		}

		bool HasVersion(string version)
		{
			return File.ReadAllText(Path.Combine(m_game, "version.ini")).Contains("Version=" + version);
		}

		[Fact]
		public void IdleSchedulerChecksDownloadsAndAppliesTheUpdateWhosePatchNotesLinkOpens()
		{
			IdleAfterASecond();
			string games = Path.Combine(m_dir, "Config", "Default", "Games.xml"), addendum = Path.Combine(m_dir, "Config", "Default", "GamesAddendum.xml");
			File.WriteAllText(games, File.ReadAllText(games).Replace("<InstalledUrl DefaultValue=\"http://launcher.example/SampleGame/",
				"<PatchNotesUrl DefaultValue=\"http://launcher.example/SampleGame/notes.html\" /><InstalledUrl DefaultValue=\"http://launcher.example/SampleGame/"));
			Start();
			Assert.True(WaitFor(() => File.Exists(Path.Combine(m_game, "new.txt")) && HasVersion("2.0.0.0")));
			Assert.Equal(NewFile, File.ReadAllBytes(Path.Combine(m_game, "new.txt")));
			// Checked again after the update: up to date and ready to play, the update's date recorded
			// and offered in the game's panel as the link to its patch notes.
			Window(Text("ReadyToPlayStateText"));
			Assert.True(WaitFor(() => File.ReadAllText(addendum).Contains("<LastUpdatedDate>")));
			SelectSampleGame();
			Window(Text("GameControlLastUpdatedString", Text("GameControlLastUpdatedElapsedString", 1, Text("GameControlLastUpdatedMinuteString"))), true);
			Window(Text("PatchNotesTitleString") + " - Sample Game");
			Assert.True(WaitFor(() => File.ReadAllText(addendum).Contains("<LastViewedPatchNotesDate>")));
		}

		[Fact]
		public void CheckCommandFindsTheUpdateWhoseDownloadPausesResumesAndApplies()
		{
			ReadyWhenAnUpdateFromAStoppedHostAppears();
			Command(1);
			Window(Text("GameControlDownloadingTrickle"));
			Command(1);
			Process.Start("kill", "-CONT " + m_slowHost.Id).WaitForExit();
			Window(Text("DownloadingUpdatesPausedStateText"));
			Command(1);
			Window(Text("ReadyToApplyUpdatesStateText"));
			Assert.Equal(Update2(), File.ReadAllBytes(Path.Combine(m_game, "NCPatcher.SampleGame.Main", "Downloads", "Update2.ncpatch")));
			Assert.True(HasVersion("1.0.0.0"));
			// The game's main button applies it.
			Window(Text("CommandUpdate").ToUpper(), true);
			Assert.True(WaitFor(() => File.Exists(Path.Combine(m_game, "new.txt")) && HasVersion("2.0.0.0")));
		}

		[Fact]
		public void PlayWhoseCheckFindsAnUpdateShowsItsDownloadInTheLaunchWindow()
		{
			ReadyWhenAnUpdateFromAStoppedHostAppears();
			Window(Text("CommandLaunch").ToUpper(), true);
			Window(new ResourceManager("TALNOVIO.Launcher.WorkItems.LaunchingGame.LaunchingGameView", typeof(CommandLine).Assembly).GetString("m_launchWhenCompleteCheckbox.Text"));
		}

		[Fact]
		public void FailedApplyShowsTheErrorAndItsRepairRestoresAChangedFile()
		{
			IdleAfterASecond();
			// A folder where the patch adds new.txt: the apply fails and is rolled back.
			Directory.CreateDirectory(Path.Combine(m_game, "new.txt"));
			File.WriteAllText(Path.Combine(m_game, "data.txt"), "changed by the user");
			Start();
			Window(Text("GameErrorInfoDialogTitle", "Sample Game"));
			Assert.True(HasVersion("1.0.0.0"));
			Window(Text("CommandStringRepair"), true);
			Assert.True(WaitFor(() => File.ReadAllBytes(Path.Combine(m_game, "data.txt")).Length == DataFile.Length));
			Assert.Equal(DataFile, File.ReadAllBytes(Path.Combine(m_game, "data.txt")));
		}

		[Fact]
		public void RepairCommandRestoresAChangedFile()
		{
			File.WriteAllText(Path.Combine(m_game, "data.txt"), "changed by the user");
			Start();
			SelectSampleGame();
			// The update is downloaded (it waits for the user); the game's commands: Update, Repair.
			Window(Text("ReadyToApplyUpdatesStateText"));
			Command(1);
			Assert.True(WaitFor(() => File.ReadAllBytes(Path.Combine(m_game, "data.txt")).Length == DataFile.Length));
			Assert.Equal(DataFile, File.ReadAllBytes(Path.Combine(m_game, "data.txt")));
			Assert.True(HasVersion("1.0.0.0"));
		}

		[Fact]
		public void ApplyingWhileAnotherGameRunsAsksFirst()
		{
			// Other Game installed at 1.0.0.0, up to date: a program that runs until stopped.
			string other = Path.Combine(m_dir, "Games", "OtherGame"), otherServer = Path.Combine(m_www, "patch.example", "OtherGame", "Manifests");
			Directory.CreateDirectory(otherServer);
			File.WriteAllText(Path.Combine(otherServer, "CurrentVersion.xml"), "<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.0\"/></NCPatchServerResponse>");
			Directory.CreateDirectory(other);
			File.WriteAllText(Path.Combine(other, "LauncherID.ini"), "[Settings]\nLauncherID=OtherGame\n");
			File.WriteAllText(Path.Combine(other, "version.ini"), "[Version]\nVersion=1.0.0.0\n");
			var built = System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(
				new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(other, "OtherGame.exe") },
				"class Game { static void Main() { System.IO.File.WriteAllText(\"running\", \"\"); while (!System.IO.File.Exists(\"stop\")) System.Threading.Thread.Sleep(200); System.IO.File.Delete(\"running\"); } }");
			Assert.False(built.Errors.HasErrors);
			Start("/LaunchGame=OtherGame");
			try {
				Assert.True(WaitFor(() => File.Exists(Path.Combine(other, "running"))));
				// Sample Game's update is downloaded meanwhile; asked to update it, the launcher asks first.
				SelectSampleGame();
				Window(Text("ReadyToApplyUpdatesStateText"));
				var second = new Thread(() => LauncherTests.HandOver(m_dir, "/LaunchGame=SampleGame", "/StartUpdating"));
				second.Start();
				Window(Text("ApplyWhileOtherGameRunningText"));
				Window(Text("ButtonGenericOK"), true);
				Assert.True(WaitFor(() => File.Exists(Path.Combine(m_game, "new.txt")) && HasVersion("2.0.0.0")));
				second.Join();
			} finally {
				File.WriteAllText(Path.Combine(other, "stop"), "");
				WaitFor(() => !File.Exists(Path.Combine(other, "running")));
			}
		}

		[Fact]
		public void ApplyPatchSwitchRefusesAnotherGamesPatchAndAppliesTheGamesOwn()
		{
			string other = Path.Combine(m_dir, "Other.ncpatch"), own = Path.Combine(m_dir, "Update2.ncpatch");
			File.WriteAllBytes(other, Update2("OtherProduct"));
			File.WriteAllBytes(own, Update2());
			// No patch server: the check fails, and the game waits in its error state for a patch.
			Directory.Delete(Path.Combine(m_www, "patch.example"), true);
			Start("/ApplyPatch=" + other);
			Window(Text("ErrorNoProductsFoundToPatch", "OtherProduct.Main"));
			Assert.True(WaitFor(() => Log().Contains("Creating ErrorState")));
			Assert.True(HasVersion("1.0.0.0"));
			LauncherTests.HandOver(m_dir, "/ApplyPatch=" + own);
			Assert.True(WaitFor(() => File.Exists(Path.Combine(m_game, "new.txt")) && HasVersion("2.0.0.0")));
		}

		[Fact]
		public void NewerMainGamesVersionReplacesGamesXml()
		{
			string games = Path.Combine(m_dir, "Config", "Default", "Games.xml");
			Directory.CreateDirectory(Path.Combine(m_www, "launcher.example", "GamesXML", "2"));
			File.WriteAllText(Path.Combine(m_www, "launcher.example", "GamesXML", "2", "Games.xml"), File.ReadAllText(games).Replace("Version=\"1\"", "Version=\"2\""));
			File.WriteAllText(Path.Combine(m_www, "launcher.example", "LauncherMetadata.xml"), "<LauncherMetadata><MainGamesVersion>2</MainGamesVersion><Extensions/></LauncherMetadata>");
			Start();
			Assert.True(WaitFor(() => File.ReadAllText(games).Contains("<LauncherGameListings Version=\"2\">")));
		}
	}
}
