using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Threading;
using System.Xml;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// Launch, uninstall, uninstall all and the error view: the stub starts the launcher
	/// from a prepared folder (SampleGame installed under Games/SampleGame, patch server at 1.0.0.0 on
	/// the WebHost stand-in, HOME and Mono's registry in the folder). The game is a tiny program that
	/// writes its arguments, one a line, to args.txt beside itself (written aside and moved in, so a test
	/// that waits for the file never reads it half-written).
	/// </summary>
	public class LauncherLaunchTests
	{
		readonly string m_dir = LauncherTests.PrepareFolder();

		string In(params string[] parts) { return Path.Combine(m_dir, Path.Combine(parts)); }

		internal static void CompileRecorder(string exe)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(exe));
			var result = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe },
				"class Game { static void Main(string[] a) { string d = System.AppDomain.CurrentDomain.BaseDirectory;"
				+ " System.IO.File.WriteAllLines(d + \"/args.tmp\", a); System.IO.File.Move(d + \"/args.tmp\", d + \"/args.txt\"); } }");
			Assert.False(result.Errors.HasErrors);
		}

		/// <summary>An HKCU key of Mono's registry under HOME (a values.xml per key, names in lower case).</summary>
		void WriteKey(string key, string values)
		{
			string dir = In("home", ".mono", "registry", "CurrentUser", key.ToLowerInvariant());
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "values.xml"), "<values>" + values + "</values>");
		}

		/// <summary>The game as the launcher's install leaves it (in Games/id unless a folder is given): its uninstall key naming one more key it wrote.</summary>
		string InstalledThroughLauncher(string id, string folder = null)
		{
			folder = folder ?? In("Games", id);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "LauncherID.ini"), "[Settings]\nLauncherID=" + id + "\n");
			CompileRecorder(Path.Combine(folder, id + ".exe"));
			WriteKey("software/priravio/" + id, "<value name=\"InstallPath\" type=\"string\">" + folder + "</value>");
			string uninstall = "software/microsoft/windows/currentversion/uninstall/priravio-" + id;
			WriteKey(uninstall, "<value name=\"InstallLocation\" type=\"string\">" + folder + "</value>"
				+ "<value name=\"TALNOVIO-RegistryKey0\" type=\"string\">HKEY_CURRENT_USER\\Software\\PriraVio\\" + id + "</value>");
			return uninstall;
		}

		bool KeyExists(string key) { return Directory.Exists(In("home", ".mono", "registry", "CurrentUser", key.ToLowerInvariant())); }

		static string Text(string name, string table = "Resources.SR")
		{
			return new ResourceManager("TALNOVIO.Launcher." + table, typeof(TALNOVIO.Launcher.Data.InstallManifest).Assembly).GetString(name);
		}

		/// <summary>Runs the stub with arguments until the action is done (the launcher is stopped if still running); returns its exit code.</summary>
		int Run(string arguments, Action<Process> action)
		{
			string www = In("www");
			foreach (string game in new[] { "SampleGame", "OtherGame" }) {
				Directory.CreateDirectory(Path.Combine(www, "patch.example", game, "Manifests"));
				File.WriteAllText(Path.Combine(www, "patch.example", game, "Manifests", "CurrentVersion.xml"),
					"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.0\"/></NCPatchServerResponse>");
			}
			int port;
			Process host = WebHostFixture.StartWebHost(www, out port);
			var info = new ProcessStartInfo("mono", "NCLauncher.exe " + arguments) { UseShellExecute = false, WorkingDirectory = m_dir };
			info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port + "/";
			info.EnvironmentVariables["HOME"] = In("home");
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = In("home", "machine-registry");
			using (Process launcher = Process.Start(info)) {
				try {
					action(launcher);
				} finally {
					if (!launcher.HasExited)
						launcher.Kill();
					launcher.WaitForExit();
					WebHostFixture.Stop(host);
				}
				return launcher.ExitCode;
			}
		}

		/// <summary>Waits for a shown window whose title starts with title; with click, clicks it (a button is a window of its own).</summary>
		static void Window(string title, bool click = false)
		{
			Programs.Window(Programs.TitlePattern(title, false), 120000, click);
		}

		static bool WaitFor(Func<bool> condition, int timeoutMs = 120000)
		{
			return Programs.WaitFor(condition, timeoutMs);
		}

		[Fact]
		public void LaunchGameStartsTheGameWithItsArgumentsAndExitsAsSet()
		{
			CompileRecorder(In("Games", "SampleGame", "SampleGame.exe"));
			string games = In("Config", "Default", "Games.xml"), config = In("Config", "Default", "NCLauncher.config");
			File.WriteAllText(games, File.ReadAllText(games).Replace("<Exe>SampleGame.exe</Exe>", "<Exe>SampleGame.exe</Exe><ExeArguments>-fromGamesXml</ExeArguments>"));
			File.WriteAllText(In("Config", "Default", "GamesAddendum.xml"),
				"<LauncherGameAddendums><GameAddendumEntry ID=\"SampleGame\"><UserGameArguments>-user1 -user2</UserGameArguments></GameAddendumEntry></LauncherGameAddendums>");
			File.WriteAllText(config, File.ReadAllText(config).Replace("<LauncherSettings />", "<LauncherSettings AfterLaunchBehavior=\"ExitLauncher\" />"));
			// The game starts in the game's folder; with ExitLauncher the launcher then quits by itself.
			Assert.Equal(0, Run("/LaunchGame=SampleGame /GameArgs=-fromStub", launcher => Assert.True(launcher.WaitForExit(120000))));
			Assert.Equal(new[] { "-fromStub", "-fromGamesXml", "-user1", "-user2" }, File.ReadAllLines(In("Games", "SampleGame", "args.txt")));
		}

		[Fact]
		public void AnInstallSwitchNamingNoListedGameIsPassedOverAndTheLaunchSwitchStillLaunches()
		{
			CompileRecorder(In("Games", "SampleGame", "SampleGame.exe"));
			Run("/Install=NoSuchGame /LaunchGame=SampleGame", launcher => Assert.True(WaitFor(() => File.Exists(In("Games", "SampleGame", "args.txt")))));
		}

		[Fact]
		public void UninstallRemovesTheGamesFilesAndRegistryEntries()
		{
			string uninstallKey = InstalledThroughLauncher("SampleGame");
			Run("/Uninstall=SampleGame", launcher => {
				// The confirm panel names the folder to delete; Next uninstalls.
				Window(Text("buttonNext.Text", "WorkItems.UninstallingGame.UninstallingGameView"), true);
				Assert.True(WaitFor(() => !Directory.Exists(In("Games", "SampleGame")) && !KeyExists(uninstallKey) && !KeyExists("software/priravio/SampleGame")));
				Window(Text("NotInstalledStateText"));
			});
		}

		[Fact]
		public void UninstallOfAGameInASpecialFolderSaysSoAndKeepsTheFolder()
		{
			// HOME's Desktop, Mono's Desktop special folder, holds the game and a file of the user's.
			string games = In("Config", "Default", "Games.xml"), desktop = In("home", "Desktop");
			File.WriteAllText(games, File.ReadAllText(games).Replace("<Directory>Games/SampleGame</Directory>", "<Directory>home/Desktop</Directory>"));
			string uninstallKey = InstalledThroughLauncher("SampleGame", desktop);
			File.WriteAllText(Path.Combine(desktop, "notes.txt"), "mine");
			Run("/Uninstall=SampleGame", launcher => {
				Window(Text("buttonNext.Text", "WorkItems.UninstallingGame.UninstallingGameView"), true);
				// The message names the folder and that it stays; OK goes on.
				Window(string.Format(Text("ErrorCantDeleteSpecialDirectory"), "home/Desktop"));
				Window("OK", true);
				Assert.True(WaitFor(() => !KeyExists(uninstallKey)));
				Window(Text("NotInstalledStateText"));
			});
			Assert.Equal("mine", File.ReadAllText(Path.Combine(desktop, "notes.txt")));
		}

		[Fact]
		public void UninstallAllRemovesEveryGameAndExits()
		{
			string[] keys = { InstalledThroughLauncher("SampleGame"), InstalledThroughLauncher("OtherGame") };
			Assert.Equal(0, Run("/UninstallAll", launcher => Assert.True(launcher.WaitForExit(120000))));
			Assert.False(Directory.Exists(In("Games", "SampleGame")) || Directory.Exists(In("Games", "OtherGame")) || KeyExists(keys[0]) || KeyExists(keys[1]));
			// Saved on exit: neither game has an install folder any more.
			var addendum = new XmlDocument();
			addendum.Load(In("Config", "Default", "GamesAddendum.xml"));
			Assert.Null(addendum.SelectSingleNode("//LastStartLocation"));
		}

		[Fact]
		public void ErrorViewAfterAFailedLaunchOpensTheLog()
		{
			// The game's exe is there but is no program, so starting it fails.
			File.WriteAllText(In("Games", "SampleGame", "SampleGame.exe"), "not a program");
			// View Log opens the log in the program registered under App Paths (here the recorder).
			CompileRecorder(In("viewer", "viewer.exe"));
			string appPath = In("home", "machine-registry", "LocalMachine", "software", "microsoft", "windows", "currentversion", "app paths", "wordpad.exe");
			Directory.CreateDirectory(appPath);
			File.WriteAllText(Path.Combine(appPath, "values.xml"), "<values><value name=\"\" type=\"string\">" + In("viewer", "viewer.exe") + "</value></values>");
			Run("/LaunchGame=SampleGame", launcher => {
				Window(Text("GameErrorInfoDialogTitle").Replace("{0}", "Sample Game"));
				Window(Text("ErrorStateText"));
				Window(Text("buttonViewLog.Text", "WorkItems.ErrorInfo.GameErrorView"), true);
				Assert.True(WaitFor(() => File.Exists(In("viewer", "args.txt"))));
			});
			Assert.Equal(new[] { In("NCLauncher.log") }, File.ReadAllLines(In("viewer", "args.txt")));
		}

		[Fact]
		public void LaunchOfAGameWhoseExeIsMissingStartsNothing()
		{
			// Games/SampleGame holds LauncherID.ini but no exe: the launch rechecks the folder and returns to ready.
			string config = In("Config", "Default", "NCLauncher.config");
			File.WriteAllText(config, File.ReadAllText(config).Replace("<LauncherSettings />", "<LauncherSettings AfterLaunchBehavior=\"ExitLauncher\" />"));
			Run("/LaunchGame=SampleGame", launcher => {
				Assert.True(WaitFor(() => File.Exists(In("NCLauncher.log")) && File.ReadAllText(In("NCLauncher.log")).Contains("can apply transition Run")));
				Thread.Sleep(5000);
				Window(Text("ReadyToPlayStateText"));
				Assert.False(launcher.HasExited);
			});
			string[] files = Array.ConvertAll(Directory.GetFiles(In("Games", "SampleGame")), Path.GetFileName);
			Array.Sort(files);
			Assert.Equal(new[] { "LauncherID.ini", "version.ini" }, files);
		}
	}
}
