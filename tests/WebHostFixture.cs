using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace TALNOVIO.Tests
{
	/// <summary>
	/// Starts the WebHost stand-in (stubs/WebHost) on a free 127.0.0.1 port. It serves
	/// &lt;rootDir&gt;/&lt;host&gt;/&lt;path&gt;: plain requests to http://127.0.0.1:port/x read
	/// &lt;rootDir&gt;/127.0.0.1/x; a launcher started with http_proxy=http://127.0.0.1:port reads
	/// http://launcher.example/x from &lt;rootDir&gt;/launcher.example/x.
	/// </summary>
	static class WebHostFixture
	{
		/// <summary>With requests, every request line the host logs ("GET host/path status") is added to it.</summary>
		public static Process StartWebHost(string rootDir, out int port, System.Collections.Generic.List<string> requests = null)
		{
			var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Programs.BinDirectory, "WebHost.exe") + "\" 0 \"" + rootDir + "\"") {
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			Process process = Process.Start(info);
			// The first line names the port; the request log after it is drained so the host never blocks.
			string line = process.StandardOutput.ReadLine() ?? "";
			Match match = Regex.Match(line, @"127\.0\.0\.1:(\d+)");
			if (!match.Success) {
				Stop(process);
				throw new InvalidOperationException("WebHost did not start: " + line);
			}
			new Thread(() => {
				string request;
				while ((request = process.StandardOutput.ReadLine()) != null)
					if (requests != null)
						lock (requests)
							requests.Add(request);
			}) { IsBackground = true }.Start();
			port = int.Parse(match.Groups[1].Value);
			return process;
		}

		public static void Stop(Process process)
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}
}
