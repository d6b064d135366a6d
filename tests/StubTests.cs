using System.Diagnostics;
using System.IO;
using Xunit;

namespace TALNOVIO.Tests
{
	public class StubTests
	{
		[Fact]
		public void WithoutLauncherBesideItTheStubReportsAndExits254()
		{
			// A folder holding only the stub: ExecuteAssemblyByName("_Launcher") fails, the
			// domain handler shows the error box and exits 254 once it is closed.
			string dir = Path.Combine(Path.GetTempPath(), "stub-alone-" + System.Guid.NewGuid());
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(Programs.BinDirectory, "NCLauncher.exe"), Path.Combine(dir, "NCLauncher.exe"));
			var info = new ProcessStartInfo("mono", "NCLauncher.exe") { UseShellExecute = false, WorkingDirectory = dir };
			using (var p = Process.Start(info)) {
				Assert.True(Programs.PressKeyInWindow("Launcher Error", "Return"));
				Assert.True(p.WaitForExit(60000));
				Assert.Equal(254, p.ExitCode);
			}
		}
	}
}
