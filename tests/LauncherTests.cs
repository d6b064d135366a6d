using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Microsoft.Xml.Serialization.GeneratedAssembly;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.Data;
using Xunit;

namespace TALNOVIO.Tests
{
	public class LauncherTests
	{
		/// <summary>A copy of the built programs with their run-time files (Config/Default/Games.xml
		/// lists SampleGame, installed under Games/, OtherGame, found nowhere, and a launcher entry).</summary>
		internal static string PrepareFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid());
			foreach (string file in Directory.GetFiles(Programs.BinDirectory, "*", SearchOption.AllDirectories)) {
				string target = Path.Combine(dir, file.Substring(Programs.BinDirectory.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			// The pointer is left where the last test clicked: off the windows to come, or Mono's LinkLabel can
			// throw on a mouse move before its first layout.
			Process.Start("xdotool", "mousemove 0 0").WaitForExit();
			return dir;
		}

		static Process Start(string dir, string exe)
		{
			return Process.Start(new ProcessStartInfo("mono", exe) { UseShellExecute = false, WorkingDirectory = dir });
		}

		/// <summary>
		/// A second start's switches, handed over as SingleInstanceApplication.Run does it (Mono's named mutexes
		/// don't reach other processes): HandleNextInstance on the IPC port of the launcher started in dir.
		/// </summary>
		internal static void HandOver(string dir, params string[] switches)
		{
			string log = Programs.ReadShared(Path.Combine(dir, "NCLauncher.log"));
			// The first start serves on port 6591, or one further per port another process held (logged).
			int port = 6591 + Regex.Matches(log.Substring(0, log.IndexOf("Handle First Instance")), "IPC Exception Caught").Count;
			var commandLine = new CommandLine();
			commandLine.Parse(switches, false, true);
			var channel = new IpcChannel();
			ChannelServices.RegisterChannel(channel, false);
			try {
				Type agent = typeof(CommandLine).Assembly.GetType("TALNOVIO.Launcher.SingleInstanceApplication+ServiceRequestAgent");
				agent.GetMethod("HandleNextInstance").Invoke(Activator.GetObject(agent, "ipc://localhost:" + port + "/ServiceServer"), new object[] { commandLine });
			} finally {
				ChannelServices.UnregisterChannel(channel);
			}
		}

		/// <summary>Waits for a shown window whose title matches the pattern, then sends it keys. The window
		/// is looked up again after a pause: under Mono the launcher's first main window gives way to a new one.</summary>
		static bool SendKeysToVisibleWindow(string titlePattern, string keys, int timeoutMs)
		{
			if (Programs.VisibleWindow(titlePattern, timeoutMs) == null)
				return false;
			Thread.Sleep(3000);
			string id = Programs.VisibleWindow(titlePattern, timeoutMs);
			if (id == null)
				return false;
			Process.Start("xdotool", "key --window " + id + " " + keys).WaitForExit();
			return true;
		}

		[Fact]
		public void StubWithCopyRerunsFromItsCopyWhichStartsTheLauncherWithTheGamesOfGamesXmlAndFileExitClosesIt()
		{
			string dir = PrepareFolder();
			using (Process stub = Start(dir, "NCLauncher.exe COPY")) {
				// 255: this process only wrote NCLauncher.copy.exe beside itself and started it.
				Assert.True(stub.WaitForExit(60000));
				Assert.Equal(255, stub.ExitCode);
			}
			Assert.True(File.Exists(Path.Combine(dir, "NCLauncher.copy.exe")));
			// The main window is titled "Launcher"; ctrl+x is File > Exit. The copy is no child of this process: its log tells its exit.
			Assert.True(SendKeysToVisibleWindow("^Launcher$", "ctrl+x", 120000));
			Assert.True(Programs.WaitFor(() => Programs.ReadShared(Path.Combine(dir, "NCLauncher.copy.log")).Contains("Exiting with code: 0"), 60000));
			// On closing, the launcher saves one addendum entry per game in its list.
			var addendum = new XmlDocument();
			addendum.Load(Path.Combine(dir, "Config/Default/GamesAddendum.xml"));
			Assert.Equal("Games/SampleGame", addendum.SelectSingleNode("//GameAddendumEntry[@ID='SampleGame']/LastStartLocation").InnerText);
			Assert.Null(addendum.SelectSingleNode("//GameAddendumEntry[@ID='OtherGame']/LastStartLocation"));
		}

		[Fact]
		public void ASecondStartHandsItsCommandLineToTheFirstWhichSelectsTheGame()
		{
			string dir = PrepareFolder();
			WhileTheLauncherRuns(dir, () => {
				// The game panel, headed by the selected game's name, stays hidden until a game is selected.
				Assert.Null(Programs.VisibleWindow("^Sample Game$", 0));
				HandOver(dir, "/LaunchGame=SampleGame");
				Assert.NotNull(Programs.VisibleWindow("^Sample Game$", 30000));
			});
		}

		/// <summary>Starts the stub in dir, waits for the main window and runs the action; the launcher is stopped after.</summary>
		static void WhileTheLauncherRuns(string dir, Action action)
		{
			using (Process launcher = Start(dir, "NCLauncher.exe")) {
				try {
					Assert.NotNull(Programs.VisibleWindow("^Launcher$", 120000));
					action();
				} finally {
					if (!launcher.HasExited)
						launcher.Kill();
					launcher.WaitForExit();
				}
			}
		}

		[Fact]
		public void AnExtensionWhosePatchDataGivesOnlyADefaultServerLoadsAndASecondStartLaunchesItsGame()
		{
			// An extension whose inline patch data gives only a default server, with one game of its own.
			string dir = PrepareFolder(), extension = Path.Combine(dir, "Config", "Default", "Extensions", "More");
			Directory.CreateDirectory(Path.Combine(extension, "Games"));
			File.WriteAllText(Path.Combine(extension, "ExtensionInfo.xml"), "<ExtensionInfo><DisplayName>More</DisplayName><PatchData><ProductName>More</ProductName>"
				+ "<SubProductName DefaultValue=\"Main\" /><Inline SupportsRepair=\"false\" SupportsInstall=\"false\" SupportsPatch=\"true\"><LocalVersion>"
				+ "<Ini Filename=\"version.ini\" Section=\"Version\" Key=\"Version\" DefaultValue=\"1.0.0.0\" /></LocalVersion>"
				+ "<Servers><ServerRoot DefaultValue=\"http://patch.example/More/\" /></Servers></Inline></PatchData></ExtensionInfo>");
			File.WriteAllText(Path.Combine(extension, "Games", "More.xml"), "<LauncherGameListings Version=\"1\"><GameEntry ID=\"ExtraGame\">"
				+ "<DisplayName DefaultValue=\"Extra Game\" /><Skin>NCgeneric_002.uis</Skin><Exe>ExtraGame.exe</Exe>"
				+ "<InstallSearchPaths><Directory>Games/ExtraGame</Directory></InstallSearchPaths></GameEntry></LauncherGameListings>");
			// The extension's game is installed; it writes its arguments to args.txt when it runs.
			LauncherLaunchTests.CompileRecorder(Path.Combine(dir, "Games", "ExtraGame", "ExtraGame.exe"));
			File.WriteAllText(Path.Combine(dir, "Games", "ExtraGame", "LauncherID.ini"), "[Settings]\nLauncherID=ExtraGame\n");
			WhileTheLauncherRuns(dir, () => {
				HandOver(dir, "/LaunchGame=ExtraGame");
				Assert.True(Programs.WaitFor(() => File.Exists(Path.Combine(dir, "Games", "ExtraGame", "args.txt")), 30000));
			});
		}

		[Fact]
		public void WithoutTheStubTheLauncherShowsItsErrorAndExits3()
		{
			using (Process launcher = Start(PrepareFolder(), "_Launcher.exe")) {
				Assert.True(Programs.PressKeyInWindow("Launcher Error", "Return"));
				Assert.True(launcher.WaitForExit(60000));
				Assert.Equal(3, launcher.ExitCode);
			}
		}

		[Fact]
		public void GamesXmlValuesResolvePerRegion()
		{
			const string xml = "<LauncherGameListings Version='7'>" +
				"<LauncherEntry ID='News'><DisplayName DefaultValue='News'/><Url DefaultValue='http://a.example/'/></LauncherEntry>" +
				"<GameEntry ID='G'><DisplayName DefaultValue='Game'><Value Regions='EU JA' DefaultValue='Spiel'/></DisplayName>" +
				"<PatchData><ProductName>G</ProductName><SubProductName DefaultValue='Main'/><Inline SupportsPatch='true'>" +
				"<Servers><ServerRoot DefaultValue='http://us.example/'><Value Regions='EU' DefaultValue='http://eu.example/'/>" +
				"<Value Regions='EU' DefaultValue='http://eu2.example/'/></ServerRoot></Servers></Inline></PatchData></GameEntry>" +
				"</LauncherGameListings>";
			var listings = (LauncherGameListings)new XmlSerializerContract().GetSerializer(typeof(LauncherGameListings))
				.Deserialize(new StringReader(xml));
			Assert.Equal("7", listings.Items.Length == 2 ? listings.Version : null);
			Assert.Equal("http://a.example/", ((LauncherEntryType)listings.Items[0]).Url.ResolvedValue("US", null));
			var game = (GameEntryType)listings.Items[1];
			Assert.Equal("Game", game.DisplayName.ResolvedValue("US", null));
			Assert.Equal("Spiel", game.DisplayName.ResolvedValue("JA", null));
			RegionBasedValue root = game.PatchData.InlinePatchData.ServersAsInterface.ServerRoot;
			Assert.Equal("http://eu2.example/", root.ResolvedValue("EU", null));
			Assert.True(game.PatchData.InlinePatchData.SupportsPatch);
		}
	}
}
