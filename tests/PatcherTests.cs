using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TALNOVIO.Patcher;
using TALNOVIO.Tests.Patching;
using TALNOVIO.Utilities;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// The patcher as the launcher's PatcherManager builds it (inline patch data: version read from
	/// version.ini, server root on the WebHost stand-in), against a small installed game at 1.0.0.0.
	/// </summary>
	public class PatcherTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "patcher-tests-" + Guid.NewGuid().ToString("N"));
		readonly string m_www, m_game;
		readonly Process m_host;
		readonly IPatcher m_patcher;
		/// <summary>
		/// m_big2 starts with the same 20000 bytes as m_big1 (same seed, same size), then adds 300
		/// more, so the delta stays small.
		/// </summary>
		readonly byte[] m_big1 = Bytes(20000, 1), m_big2 = Bytes(20000, 1).Concat(Bytes(300, 2)).ToArray(), m_new = Bytes(50, 3), m_old = Bytes(40, 4);

		static byte[] Bytes(int size, int seed)
		{
			var bytes = new byte[size];
			new Random(seed).NextBytes(bytes);
			return bytes;
		}

		public PatcherTests()
		{
			m_www = Path.Combine(m_dir, "www");
			m_game = Path.Combine(m_dir, "Game");
			Directory.CreateDirectory(Path.Combine(m_www, "127.0.0.1"));
			Directory.CreateDirectory(m_game);
			File.WriteAllBytes(Path.Combine(m_game, "big.dat"), m_big1);
			File.WriteAllBytes(Path.Combine(m_game, "old.txt"), m_old);
			File.WriteAllText(Path.Combine(m_game, "version.ini"), "[Version]\r\nVersion=1.0.0.0\r\n");
			int port;
			m_host = WebHostFixture.StartWebHost(m_www, out port);
			var settings = new SubProductSettings(new PatcherProductID("Game", "Main"), "game.exe", m_game,
				new IniVersionAccessor(Path.Combine(m_game, "version.ini"), "Version", "Version", new Version(0, 0, 0, 0)),
				new ProductServerSettings("http://127.0.0.1:" + port + "/game/", true));
			m_patcher = new CompositePatcher(new[] { settings }, new[] { "Game" });
		}

		public void Dispose()
		{
			WebHostFixture.Stop(m_host);
			Directory.Delete(m_dir, true);
		}

		static string Manifest(string name, string target, string requirements, string steps, string groups, bool repair = false)
		{
			return "<Patch PatchName=\"" + name + "\" ProductName=\"Game\" SubProductName=\"Main\" TargetVersion=\"" + target + "\" IsRollback=\"false\" IsRepair=\"" + (repair ? "true" : "false") + "\">"
				+ "<PatchApplication Atomic=\"true\" GenerateRollbackPatch=\"false\"><ApplicationRequirements>" + requirements + "</ApplicationRequirements><Steps>" + steps + "</Steps></PatchApplication>"
				+ groups + "</Patch>";
		}

		/// <summary>
		/// ${_LauncherGameInstallDirectory} is replaced by the preprocessor when the manifest is
		/// read.
		/// </summary>
		const string ApplyData = "<ApplyFileGroup GroupName=\"data\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/>";
		const string WriteVersion = "<WriteIniValue Filename=\"${_LauncherGameInstallDirectory}/version.ini\" Section=\"Version\" Key=\"Version\" ValueToWrite=\"2.0.0.0\"/>";

		/// <summary>1.0.0.0 to 2.0.0.0: new.txt added, old.txt deleted, big.dat changed by an xdelta patch, the version written to version.ini.</summary>
		ServedPatch Update(string requiredVersion, string extraSteps = "", string extraGroups = "")
		{
			string original = Path.Combine(m_dir, "big1"), changed = Path.Combine(m_dir, "big2"), delta = Path.Combine(m_dir, "delta");
			File.WriteAllBytes(original, m_big1);
			File.WriteAllBytes(changed, m_big2);
			// xdelta3: -e encodes, -f overwrites an existing delta, and -s names the source file.
			// Its exit code is not checked.
			Process.Start(new ProcessStartInfo("xdelta3", "-e -f -s \"" + original + "\" \"" + changed + "\" \"" + delta + "\"") { UseShellExecute = false }).WaitForExit();
			var patch = new ServedPatch { Name = "Update2", FromVersion = "1.0.0.0", TargetVersion = "2.0.0.0" };
			patch.Manifest = Manifest("Update2", "2.0.0.0", "<VersionCompare ReferenceVersion=\"" + requiredVersion + "\" CurrentVersion=\"${_LauncherGameLocalVersion}\"/>",
				ApplyData + extraSteps + WriteVersion,
				"<PatchFileGroup Name=\"data\"><FileAdd " + PatchServer.FileAttributes("new.txt", m_new) + "/><FileDelete " + PatchServer.FileAttributes("old.txt", m_old) + "/>"
				+ "<FilePatch " + PatchServer.FileAttributes("big.dat", m_big1) + " LengthPostPatch=\"" + m_big2.Length + "\" HashPostPatch=\"" + PatchServer.Md5(m_big2) + "\"/></PatchFileGroup>" + extraGroups);
			// Keys are the group folder and file name joined with a backslash. A delta is stored
			// under the target name with the X-D-E-L-T-A suffix.
			patch.Files["data\\new.txt"] = m_new;
			patch.Files["data\\big.dat.X-D-E-L-T-A"] = File.ReadAllBytes(delta);
			return patch;
		}

		void AssertUpdated()
		{
			Assert.Equal(m_new, File.ReadAllBytes(Path.Combine(m_game, "new.txt")));
			Assert.False(File.Exists(Path.Combine(m_game, "old.txt")));
			Assert.Equal(m_big2, File.ReadAllBytes(Path.Combine(m_game, "big.dat")));
			// The version is read back from version.ini, so the WriteIniValue step must have run.
			Assert.Equal(new Version(2, 0, 0, 0), m_patcher.LocalProductVersion);
		}

		[Fact]
		public void CheckForPatchesReportsTheNewerVersion()
		{
			PatchServer.Publish(m_www, "2.0.0.0", Update("1.0.0.0"));
			CheckForPatchesResult result = m_patcher.CheckForPatches();
			Assert.Equal("2.0.0.0", result.UnappliedPatches.Single().DownloadedPatchInfo.TargetVersion);
			// The cached version is the latest one on the server, not the installed one.
			Assert.Equal(new Version(2, 0, 0, 0), m_patcher.CachedCurrentProductVersion);
		}

		[Fact]
		public void DownloadAndApplyTakesTheGameToTheNewVersion()
		{
			PatchServer.Publish(m_www, "2.0.0.0", Update("1.0.0.0"));
			DownloadablePatchApplicationInfo[] patches = m_patcher.CheckForPatches().UnappliedPatches;
			m_patcher.DownloadPatches(patches);
			m_patcher.ApplyPatches(patches);
			AssertUpdated();
		}

		[Fact]
		public void PatchWhoseRequirementsFailLeavesTheGameUntouched()
		{
			PatchServer.Publish(m_www, "2.0.0.0", Update("1.5.0.0"));
			// Every file is snapshotted with its bytes, so any change, addition or removal shows
			// up.
			var before = Directory.GetFiles(m_game).ToDictionary(f => f, File.ReadAllBytes);
			var e = Assert.Throws<UserFriendlyException>(() => m_patcher.UpdateToLatest(-1, false));
			Assert.Equal(ErrorTypeId.VersionMismatch, e.ErrorId);
			Assert.Equal(before.Keys, Directory.GetFiles(m_game));
			Assert.All(before, f => Assert.Equal(f.Value, File.ReadAllBytes(f.Key)));
			Assert.Equal(new Version(1, 0, 0, 0), m_patcher.LocalProductVersion);
		}

		[Fact]
		public void InterruptedApplyIsResumed()
		{
			byte[] extra = Bytes(10, 5);
			ServedPatch patch = Update("1.0.0.0", "<ApplyFileGroup GroupName=\"more\" TargetDirectory=\"${_LauncherGameInstallDirectory}\"/>",
				"<PatchFileGroup Name=\"more\"><FileAdd " + PatchServer.FileAttributes("extra.txt", extra) + "/></PatchFileGroup>");
			patch.Files["more\\extra.txt"] = extra;
			PatchServer.Publish(m_www, "2.0.0.0", patch);
			// The user cancels once the first file group is in: the second ApplyFileGroup step stops at its first check.
			int fileGroupSteps = 0;
			m_patcher.OperationBegin += (s, a) => {
				// The type is matched by name because the test does not reference it. The count of
				// 2 cancels as the second file-group step starts.
				if (a.Progress.OwnerAsyncOperation != null && a.Progress.OwnerAsyncOperation.GetType().Name == "FileGroupOperationPerformer" && ++fileGroupSteps == 2)
					m_patcher.Cancel();
			};
			Assert.Throws<OperationCanceledException>(() => m_patcher.UpdateToLatest(-1, false));
			// After the cancel, an interrupted patch is recorded and can be resumed.
			Assert.NotNull(m_patcher.CheckForInterruptedPatches());
			Assert.True(File.Exists(Path.Combine(m_game, "new.txt")));
			Assert.False(File.Exists(Path.Combine(m_game, "extra.txt")));

			Assert.True(m_patcher.ResumeInterruptedPatches().Successful);
			AssertUpdated();
			Assert.Equal(extra, File.ReadAllBytes(Path.Combine(m_game, "extra.txt")));
			Assert.Null(m_patcher.CheckForInterruptedPatches());
		}

		[Fact]
		public void RepairRestoresADeletedFileFromTheRepairServer()
		{
			byte[] keep = Bytes(30, 6);
			var repair = new ServedPatch { Name = "Repair1", FromVersion = "1.0.0.0", TargetVersion = "1.0.0.0", Type = "Repair" };
			repair.Manifest = Manifest("Repair1", "1.0.0.0", "", ApplyData,
				"<PatchFileGroup Name=\"data\"><FileUnchanged " + PatchServer.FileAttributes("keep.txt", keep) + "/></PatchFileGroup>", true);
			PatchServer.Publish(m_www, "1.0.0.0", repair);
			// keep.txt is only on the repair server and is absent from the game folder, so repair
			// has to fetch it.
			PatchServer.AddRepairFile(m_www, "data", "keep.txt", keep);

			Assert.Equal(1, m_patcher.Repair());
			Assert.Equal(keep, File.ReadAllBytes(Path.Combine(m_game, "keep.txt")));
		}
	}
}
