using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using TALNOVIO.Tests.Patching;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// Install: the stub starts the launcher from a prepared folder with /Install=OtherGame
	/// (Games.xml: not installed, install manifest and patch server on http://patch.example/OtherGame/),
	/// the WebHost stand-in serving the sample data, HOME (Mono's registry, shortcuts) in the folder.
	/// </summary>
	public class LauncherInstallTests
	{
		static readonly byte[] Exe = Encoding.ASCII.GetBytes("MZ sample game"), Readme = Encoding.ASCII.GetBytes("Other Game 1.0");

		/// <summary>
		/// Sample data: &lt;www&gt;/patch.example/OtherGame/ holds InstallManifest.xml (default folder
		/// installDir, one HKCU value, a desktop and a start-menu shortcut under shortcutDir) and a
		/// patch server at 1.0.0.0 whose one patch (0.0.0.0 to 1.0.0.0) adds the game's files and
		/// writes version.ini.
		/// </summary>
		public static void PublishOtherGame(string www, string shortcutDir, string installDir = "${_LauncherDirectory}/Games/OtherGame")
		{
			string root = Path.Combine(www, "patch.example", "OtherGame");
			Directory.CreateDirectory(Path.Combine(root, "Manifests"));
			Directory.CreateDirectory(Path.Combine(root, "Patches"));
			string shortcut = "<Shortcut ShortcutFilename=\"" + shortcutDir + "/{0}/Other Game.lnk\" TargetPath=\"${{_LauncherExe}}\" Arguments=\"/LaunchGame=OtherGame\""
				+ " Description=\"Other Game\" Icon=\"%InstallDirectory%/OtherGame.exe, 0\" WorkingDirectory=\"${{_LauncherDirectory}}\"/>";
			File.WriteAllText(Path.Combine(root, "InstallManifest.xml"), "<InstallManifest><DisplayName>Other Game</DisplayName>"
				+ "<DefaultInstallDirectory>" + installDir + "</DefaultInstallDirectory>"
				+ "<Shortcuts><Desktop>" + string.Format(shortcut, "Desktop") + "</Desktop><StartMenu>" + string.Format(shortcut, "Programs") + "</StartMenu></Shortcuts>"
				+ "<RegistryEntries><RegistryEntry Key=\"HKCU\\SOFTWARE\\PriraVio\\OtherGame\" ValueName=\"InstallPath\" Value=\"%InstallDirectory%\" Required=\"true\" UninstallKeyAlongWithValue=\"true\"/></RegistryEntries>"
				+ "<UninstallationInfo><DisplayIcon>%InstallDirectory%/OtherGame.exe</DisplayIcon><HelpLink>http://support.example/</HelpLink><Publisher>PriraVio</Publisher>"
				+ "<UninstallString>\"${_LauncherExe}\" /Uninstall=OtherGame</UninstallString><URLInfoAbout>http://info.example/</URLInfoAbout></UninstallationInfo></InstallManifest>");
			string manifest = "<Patch PatchName=\"Install1\" ProductName=\"OtherGame\" SubProductName=\"Main\" TargetVersion=\"1.0.0.0\" IsRollback=\"false\" IsRepair=\"false\">"
				+ "<PatchApplication Atomic=\"true\" GenerateRollbackPatch=\"false\"><ApplicationRequirements/><Steps>"
				+ "<ApplyFileGroup GroupName=\"game\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/>"
				+ "<WriteIniValue Filename=\"${_LauncherGameInstallDirectory}/version.ini\" Section=\"Version\" Key=\"Version\" ValueToWrite=\"1.0.0.0\"/>"
				+ "</Steps></PatchApplication><PatchFileGroup Name=\"game\"><FileAdd " + PatchServer.FileAttributes("OtherGame.exe", Exe) + "/>"
				+ "<FileAdd " + PatchServer.FileAttributes("readme.txt", Readme) + "/></PatchFileGroup></Patch>";
			byte[] rar = RarWriter.Write(new Dictionary<string, byte[]> {
				{ "Install1\\PatchManifest.xml", Encoding.UTF8.GetBytes(manifest) }, { "Install1\\game\\OtherGame.exe", Exe }, { "Install1\\game\\readme.txt", Readme } });
			File.WriteAllBytes(Path.Combine(root, "Patches", "Install1.ncpatch"), rar);
			File.WriteAllText(Path.Combine(root, "Manifests", "CurrentVersion.xml"),
				"<NCPatchServerResponse><CurrentVersion CurrentVersion=\"1.0.0.0\"/></NCPatchServerResponse>");
			File.WriteAllText(Path.Combine(root, "Manifests", "PatchListManifest.xml"),
				"<NCPatchServerResponse><PatchListManifest><Patches ProductName=\"OtherGame\" SubProductName=\"Main\">"
				+ "<Patch PatchName=\"Install1\" FromVersion=\"0.0.0.0\" TargetVersion=\"1.0.0.0\" RelativePath=\"Install1.ncpatch\" FileHash=\"" + PatchServer.Md5(rar)
				+ "\" FileLength=\"" + rar.Length + "\" Type=\"VersionTargeted\"/></Patches></PatchListManifest></NCPatchServerResponse>");
		}

		/// <summary>A text of the launcher's string table (or of a form's table), as its windows show it.</summary>
		static string Text(string name, string table = "Resources.SR")
		{
			return new ResourceManager("TALNOVIO.Launcher." + table, typeof(TALNOVIO.Launcher.Data.InstallManifest).Assembly).GetString(name);
		}

		/// <summary>Waits for a shown window whose title starts with title; with click, clicks it (a button is a window of its own).</summary>
		static void Window(string title, bool click = false)
		{
			Programs.Window(Programs.TitlePattern(title, false), 60000, click);
		}

		static bool WaitFor(Func<bool> condition, int timeoutMs = 60000)
		{
			return Programs.WaitFor(condition, timeoutMs);
		}

		/// <summary>Runs the stub with /Install=OtherGame from a fresh launcher folder until clicks is done.</summary>
		static void RunInstall(string dir, string installDir, Action clicks)
		{
			string www = Path.Combine(dir, "www"), home = Path.Combine(dir, "home");
			PublishOtherGame(www, home, installDir);
			int port;
			Process host = WebHostFixture.StartWebHost(www, out port);
			var info = new ProcessStartInfo("mono", "NCLauncher.exe /Install=OtherGame") { UseShellExecute = false, WorkingDirectory = dir };
			info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port + "/";
			info.EnvironmentVariables["HOME"] = home;
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "machine-registry");
			using (Process launcher = Process.Start(info)) {
				try {
					clicks();
				} finally {
					if (!launcher.HasExited)
						launcher.Kill();
					launcher.WaitForExit();
					WebHostFixture.Stop(host);
				}
			}
		}

		/// <summary>A value of Mono's registry (a values.xml per key).</summary>
		static string RegistryValue(string key, string name)
		{
			var values = new XmlDocument();
			values.Load(Path.Combine(key, "values.xml"));
			return values.SelectSingleNode("/values/value[@name='" + name + "']").InnerText;
		}

		[Fact]
		public void InstallSwitchInstallsTheGameFromThePatchServer()
		{
			string dir = LauncherTests.PrepareFolder(), game = Path.Combine(dir, "Games", "OtherGame");
			string registry = Path.Combine(dir, "home", ".mono", "registry", "CurrentUser", "software"), key = Path.Combine(registry, "priravio", "othergame");
			string uninstallKey = Path.Combine(registry, "microsoft", "windows", "currentversion", "uninstall", "priravio-othergame");
			RunInstall(dir, "${_LauncherDirectory}/Games/OtherGame", () => {
				// The wizard gets the manifest and asks to confirm; Install starts it in the background.
				Window(Text("LaunchingGameButtonNextInstallText"), true);
				Assert.True(WaitFor(() => File.Exists(Path.Combine(game, "version.ini")) && File.Exists(Path.Combine(key, "values.xml"))
					&& File.Exists(Path.Combine(uninstallKey, "values.xml"))));
				// Once installed, the game's panel shows it ready to play.
				Window(Text("ReadyToPlayStateText"));
			});
			Assert.Equal(Exe, File.ReadAllBytes(Path.Combine(game, "OtherGame.exe")));
			Assert.Contains("Version=1.0.0.0", File.ReadAllText(Path.Combine(game, "version.ini")));
			Assert.Contains("LauncherID=OtherGame", File.ReadAllText(Path.Combine(game, "LauncherID.ini")));
			Assert.Equal(game, RegistryValue(key, "InstallPath"));
			Assert.Equal(game, RegistryValue(uninstallKey, "InstallLocation"));
			Assert.Contains("Arguments=/LaunchGame=OtherGame", File.ReadAllText(Path.Combine(dir, "home", "Desktop", "Other Game.lnk")));
			Assert.True(File.Exists(Path.Combine(dir, "home", "Programs", "Other Game.lnk")));
		}

		[Fact]
		public void InstallIntoAnotherGamesFolderIsRefused()
		{
			string dir = LauncherTests.PrepareFolder(), sample = Path.Combine(dir, "Games", "SampleGame");
			string[] before = Directory.GetFiles(sample);
			RunInstall(dir, "Games/SampleGame", () => {
				// Customize shows the options (the manifest's folder, where Sample Game is installed);
				// OK goes back to confirm, and Install is refused with a message.
				Window(Text("buttonCustomize.Text", "WorkItems.InstallingGame.InstallingGameView"), true);
				Window(Text("LaunchingGameButtonNextOKText"), true);
				Window(Text("LaunchingGameButtonNextInstallText"), true);
				Window(Text("InstallCantInstallOverOtherGameText").Split('{')[0]);
			});
			Assert.Equal(before, Directory.GetFiles(sample));
			Assert.Contains("LauncherID=SampleGame", File.ReadAllText(Path.Combine(sample, "LauncherID.ini")));
			Assert.False(Directory.Exists(Path.Combine(dir, "home", ".mono", "registry", "CurrentUser", "software", "priravio", "othergame")));
		}
	}
}
