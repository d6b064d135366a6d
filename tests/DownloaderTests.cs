using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using TALNOVIO.Downloaders;
using TALNOVIO.Utilities;
using Xunit;

namespace TALNOVIO.Tests
{
	/// <summary>Downloads from the WebHost stand-in through the launcher's DownloadManager, as the patcher does.</summary>
	public class DownloaderTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "downloader-tests-" + Guid.NewGuid().ToString("N"));
		readonly Process m_host;
		readonly int m_port;
		readonly IDownloadManager m_manager = DownloadManagerManager.Instance.CreateDownloadManager();

		public DownloaderTests()
		{
			Directory.CreateDirectory(Path.Combine(m_dir, "www", "127.0.0.1", "patches"));
			m_host = WebHostFixture.StartWebHost(Path.Combine(m_dir, "www"), out m_port);
		}

		public void Dispose()
		{
			m_manager.Dispose();
			WebHostFixture.Stop(m_host);
			Directory.Delete(m_dir, true);
		}

		/// <summary>Puts size random bytes on the host as patches/name; the manifest names their length and MD5 unless hash is given.</summary>
		FileManifest Serve(string name, int size, string hash = null)
		{
			var bytes = new byte[size];
			// Seeded with the size, so the same size always gives the same bytes on every run.
			new Random(size).NextBytes(bytes);
			File.WriteAllBytes(Path.Combine(m_dir, "www", "127.0.0.1", "patches", name), bytes);
			using (var md5 = MD5.Create())
				hash = hash ?? BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "");
			return Missing(name, size, hash);
		}

		FileManifest Missing(string name, int size, string hash)
		{
			// The target lies under m_dir/out, which the test never creates itself.
			return new FileManifest(new Uri("http://127.0.0.1:" + m_port + "/patches/" + name),
				new FileInfo(Path.Combine(m_dir, "out", name)), hash, size, null);
		}

		DownloadTask Task(params FileManifest[] files)
		{
			DownloadTask task = m_manager.CreateTask(files, new OperationStateChain(), DownloadLifetime.Persistent, null, true);
			task.Priority = DownloadPriority.BackgroundHigh;
			return task;
		}

		[Fact]
		public void DownloadsTwoFilesIntoPlace()
		{
			FileManifest a = Serve("a.rar", 70000), b = Serve("b.rar", 1234);
			Task(a, b).Download();
			Assert.Equal(File.ReadAllBytes(Path.Combine(m_dir, "www", "127.0.0.1", "patches", "a.rar")), File.ReadAllBytes(a.TargetFilename.FullName));
			Assert.Equal(File.ReadAllBytes(Path.Combine(m_dir, "www", "127.0.0.1", "patches", "b.rar")), File.ReadAllBytes(b.TargetFilename.FullName));
		}

		[Fact]
		public void MissingFileFailsWithTheServersNotFound()
		{
			// The "00" hash is never checked, because the request already fails with 404.
			var e = Assert.Throws<WebException>(() => Task(Missing("none.rar", 10, "00")).Download());
			Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
		}

		[Fact]
		public void WrongHashIsReportedAsCorruption()
		{
			// A fixed hash that does not match the served bytes.
			FileManifest bad = Serve("bad.rar", 5000, "0123456789ABCDEF0123456789ABCDEF");
			var e = Assert.Throws<DownloadFileCorruptionException>(() => Task(bad).Download());
			Assert.Same(bad, e.File);
		}

		/// <summary>Cancelled once bytes arrive: the transfer itself checks no cancel, the hash check after it (MD5Calculator.CheckForCancel) ends the task.</summary>
		[Fact]
		public void CancelStopsADownload()
		{
			// 1 << 20 bytes (1 MiB) is large enough that progress arrives before the transfer
			// ends.
			DownloadTask task = Task(Serve("big.rar", 1 << 20));
			task.OperationProgressChanged += (sender, e) => {
				// Progress of any other type gives null, and null > 0 is false.
				if ((e.Progress as ThroughputOperationState)?.BytesProcessed > 0)
					task.Cancel();
			};
			Assert.Throws<OperationCanceledException>(() => task.Download());
		}

		[Fact]
		public void FactoryFindsNoBitsAndPicksTheBasicDownloader()
		{
			// BITS is not available here, so the factory has to fall back to BasicDownloader.
			Assert.Equal(BITSVersion.Disabled, BITSVersionHelper.HighestSupportedBITSVersion);
			Assert.IsType<BasicDownloader>(DownloaderFactory.Instance.CreateDownloader(null, DownloaderFactory.BITSTestURL));
		}
	}
}
