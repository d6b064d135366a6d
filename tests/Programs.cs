using System.Diagnostics;
using System.IO;

namespace TALNOVIO.Tests
{
	/// <summary>Runs the built programs (bin/Release or bin/Debug at the root) under Mono.</summary>
	static class Programs
	{
		public static readonly string BinDirectory = FindBin();

		static string FindBin()
		{
			string dir = Path.GetDirectoryName(new System.Uri(typeof(Programs).Assembly.CodeBase).LocalPath);
			while (dir != null && !File.Exists(Path.Combine(dir, "TALNOVIO.slnx")))
				dir = Path.GetDirectoryName(dir);
			string release = Path.Combine(dir, "bin", "Release");
			return Directory.Exists(release) ? release : Path.Combine(dir, "bin", "Debug");
		}

		/// <summary>Runs exe (a file in the bin folder) with arguments; returns the exit code, stderr in error.</summary>
		public static int Run(string exe, string arguments, out string error, string workingDirectory = null, int timeoutMs = 60000)
		{
			var info = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDirectory, exe) + "\" " + arguments) {
				UseShellExecute = false,
				RedirectStandardError = true,
				RedirectStandardOutput = true,
				WorkingDirectory = workingDirectory ?? BinDirectory,
			};
			using (var p = Process.Start(info)) {
				var stdout = p.StandardOutput.ReadToEndAsync();
				error = p.StandardError.ReadToEnd();
				if (!p.WaitForExit(timeoutMs)) {
					p.Kill();
					return -999;
				}
				stdout.Wait();
				return p.ExitCode;
			}
		}

		/// <summary>Waits for a window whose title contains title (Xvfb) and sends it a key through xdotool.</summary>
		public static bool PressKeyInWindow(string title, string key, int timeoutMs = 30000)
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < timeoutMs) {
				var info = new ProcessStartInfo("xdotool", "search --name \"" + title + "\"") {
					UseShellExecute = false, RedirectStandardOutput = true };
				string ids;
				using (var p = Process.Start(info)) {
					ids = p.StandardOutput.ReadToEnd().Trim();
					p.WaitForExit();
				}
				if (ids.Length > 0) {
					System.Threading.Thread.Sleep(500);
					string id = ids.Split('\n')[0];
					Process.Start("xdotool", "key --window " + id + " " + key).WaitForExit();
					return true;
				}
				System.Threading.Thread.Sleep(250);
			}
			return false;
		}
	}
}
