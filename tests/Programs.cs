using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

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

		/// <summary>The text of a file another process holds open for writing (a program's log).</summary>
		public static string ReadShared(string file)
		{
			using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return reader.ReadToEnd();
		}

		/// <summary>Checks condition until it holds (true) or the time is up (false); once at least. A file the
		/// condition reads may not be there yet or be in the middle of a change: an IOException counts as not yet.</summary>
		public static bool WaitFor(Func<bool> condition, int timeoutMs)
		{
			var watch = Stopwatch.StartNew();
			while (true) {
				try {
					if (condition())
						return true;
				} catch (IOException) {
				}
				if (watch.ElapsedMilliseconds >= timeoutMs)
					return false;
				Thread.Sleep(300);
			}
		}

		/// <summary>Waits for a window that xdotool finds with these search options (Xvfb); the first one's id, or null.</summary>
		static string FindWindow(string searchOptions, int timeoutMs)
		{
			string ids = "";
			WaitFor(() => {
				var info = new ProcessStartInfo("xdotool", "search " + searchOptions) { UseShellExecute = false, RedirectStandardOutput = true };
				using (var p = Process.Start(info)) {
					ids = p.StandardOutput.ReadToEnd().Trim();
					p.WaitForExit();
				}
				return ids.Length > 0;
			}, timeoutMs);
			return ids.Length > 0 ? ids.Split('\n')[0] : null;
		}

		/// <summary>Waits for a shown window whose title matches the pattern; its id, or null.</summary>
		public static string VisibleWindow(string titlePattern, int timeoutMs)
		{
			return FindWindow("--onlyvisible --name \"" + titlePattern + "\"", timeoutMs);
		}

		/// <summary>The pattern of the titles that start with title (with whole: that are title), its special characters matching any.</summary>
		public static string TitlePattern(string title, bool whole)
		{
			return "^" + Regex.Replace(title, @"[][.()*+?{}|^$\\]", ".") + (whole ? "$" : "");
		}

		/// <summary>
		/// Waits for a shown window whose title matches the pattern (asserts there is one) and gives it a moment; with
		/// click, clicks it at x, y with the button given (a button is a window of its own). The window is looked up
		/// again for the click: under Mono the launcher's first main window gives way to a new one.
		/// </summary>
		public static void Window(string titlePattern, int timeoutMs, bool click, int x = 8, int y = 8, int button = 1)
		{
			Assert.True(VisibleWindow(titlePattern, timeoutMs) != null, "no window " + titlePattern);
			Thread.Sleep(1500);
			if (click)
				Process.Start("xdotool", "mousemove --window " + VisibleWindow(titlePattern, timeoutMs) + " " + x + " " + y + " click " + button).WaitForExit();
		}

		/// <summary>Waits for a window whose title contains title (Xvfb) and sends it a key through xdotool.</summary>
		public static bool PressKeyInWindow(string title, string key, int timeoutMs = 30000)
		{
			string id = FindWindow("--name \"" + title + "\"", timeoutMs);
			if (id == null)
				return false;
			Thread.Sleep(500);
			Process.Start("xdotool", "key --window " + id + " " + key).WaitForExit();
			return true;
		}
	}
}
