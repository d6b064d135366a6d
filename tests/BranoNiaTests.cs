using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>A crash target (writes game.dmp and game.log into the folder it is given, exits 3) and an
	/// FTP server (pyftpdlib, user/pass) on a free port of 127.0.0.1, for the whole class.</summary>
	public sealed class CrashReportHost : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "branonia-" + Guid.NewGuid().ToString("N"));
		public readonly string FtpFolder, Target;
		public readonly int Port;
		readonly Process m_ftp;

		public CrashReportHost()
		{
			FtpFolder = Directory.CreateDirectory(Path.Combine(Root, "ftp")).FullName;
			Target = Path.Combine(Root, "game.exe");
			var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Target };
			var result = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
				"class Game { static int Main(string[] a) { System.IO.File.WriteAllText(a[0] + \"/game.dmp\", \"dump\");" +
				" System.IO.File.WriteAllText(a[0] + \"/game.log\", \"log\"); return 3; } }");
			Assert.False(result.Errors.HasErrors);

			// Port 0 lets the OS pick a free port. The listener is stopped at once so that
			// pyftpdlib can bind the same port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
			m_ftp = Process.Start(new ProcessStartInfo(python, "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -u user -P pass -w -d " + FtpFolder) {
				UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
			// The error stream is redirected, so it is drained asynchronously to stop the child
			// from blocking on a full pipe.
			m_ftp.ErrorDataReceived += delegate { };
			m_ftp.BeginErrorReadLine();
			// Polls up to 100 times, 100 ms apart (about 10 s), until the FTP server accepts a
			// connection. If it never does, the constructor still returns and the tests fail
			// later.
			for (int i = 0; i < 100; i++) {
				try { new TcpClient("127.0.0.1", Port).Close(); return; } catch (SocketException) { Thread.Sleep(100); }
			}
		}

		public void Dispose()
		{
			// Kill throws InvalidOperationException when the process has already exited.
			try { m_ftp.Kill(); m_ftp.WaitForExit(5000); } catch (InvalidOperationException) { }
			Directory.Delete(Root, true);
		}
	}

	public class BranoNiaTests : IClassFixture<CrashReportHost>
	{
		const string Title = "Sending crash report";
		readonly CrashReportHost m_host;
		readonly string m_dumps;

		public BranoNiaTests(CrashReportHost host)
		{
			m_host = host;
			// Each test gets its own dumps folder under Root, so no test sees another's files.
			// Dispose deletes Root and all of them with it.
			m_dumps = Directory.CreateDirectory(Path.Combine(host.Root, Guid.NewGuid().ToString("N"))).FullName;
		}

		Process Start(string arguments)
		{
			var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Programs.BinDirectory, "BranoNia.exe") + "\" " + arguments) {
				UseShellExecute = false, WorkingDirectory = m_dumps };
			// Makes Mono ignore case and backslash differences in file paths.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(info);
		}

		string ReportLine(string folder)
		{
			// The game target writes game.dmp and game.log into the folder it is given, and the
			// tests look for them in m_dumps.
			return "/df=" + m_dumps + " /cs=127.0.0.1:" + m_host.Port + " /cu=user /cp=pass /cf=" + folder +
				" /an=Test_x0020_Game /ta=" + m_host.Target + " " + m_dumps;
		}

		static bool WaitFor(Func<bool> condition)
		{
			return Programs.WaitFor(condition, 30000);
		}

		[Fact]
		public void YesSendsZipWithFilesAndManifestCrcsAndCleansUp()
		{
			string sent = Path.Combine(m_host.FtpFolder, "reports", "yes");
			using (Process p = Start(ReportLine("reports/yes"))) {
				// Once sent, exactly one file must be in the FTP folder and the dumps folder must
				// be empty.
				Assert.True(Programs.PressKeyInWindow(Title, "Tab Return"));
				Assert.True(WaitFor(() => Directory.Exists(sent) && Directory.GetFiles(sent).Length == 1
					&& Directory.GetFiles(m_dumps).Length == 0));
				// Dismisses the window that is still open after sending, so the process can exit.
				Assert.True(Programs.PressKeyInWindow(Title, "Return"));
				Assert.True(p.WaitForExit(30000));
			}

			using (var zip = new ZipFile(Directory.GetFiles(sent).Single())) {
				// Names are sorted, so entry order in the zip does not matter.
				Assert.Equal(new[] { "game.dmp", "game.log", "manifest.xml" }, zip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n));
				var manifest = new XmlDocument();
				manifest.Load(zip.GetInputStream(zip.GetEntry("manifest.xml")));
				XmlNodeList files = manifest.SelectNodes("/manifest/file");
				Assert.Equal(2, files.Count);
				foreach (XmlElement file in files)
					Assert.Equal(zip.GetEntry(file.InnerText).Crc.ToString(), file.GetAttribute("crc"));
				Assert.NotNull(manifest.SelectSingleNode("/manifest/machine/dxdiag/DxDiag_SystemInfo/@ullPhysicalMemory"));
			}
		}

		[Fact]
		public void LeftoversAreOfferedBeforeTheRunAndNoLeavesNothingBehind()
		{
			File.WriteAllText(Path.Combine(m_dumps, "old.dmp"), "old dump");
			using (Process p = Start(ReportLine("reports/no"))) {
				// The leftover is still the only file here, so the crash target has not run yet.
				Assert.True(Programs.PressKeyInWindow(Title, "Tab"));
				Assert.EndsWith("old.dmp", Assert.Single(Directory.GetFiles(m_dumps)));
				Assert.True(Programs.PressKeyInWindow(Title, "Escape"));
				// After the leftover is declined, the target runs and writes its two game files.
				Assert.True(WaitFor(() => Directory.GetFiles(m_dumps).Count(f => f.Contains("game")) == 2));
				Assert.True(Programs.PressKeyInWindow(Title, "Escape"));
				Assert.True(p.WaitForExit(30000));
			}
			// Declining both reports leaves the dumps folder empty and uploads nothing.
			Assert.Empty(Directory.GetFiles(m_dumps));
			Assert.False(Directory.Exists(Path.Combine(m_host.FtpFolder, "reports", "no")));
		}

		[Fact]
		public void CommandLineWithoutTargetShowsTheInternalErrorReport()
		{
			// No crash files, so only the internal-error report can bring up the window.
			using (Process p = Start("/df=" + m_dumps + " /an=Test_x0020_Game")) {
				Assert.True(Programs.PressKeyInWindow(Title, "Escape"));
				Assert.True(p.WaitForExit(30000));
				// Exit code 0 even though an internal-error report was shown.
				Assert.Equal(0, p.ExitCode);
			}
		}
	}
}
