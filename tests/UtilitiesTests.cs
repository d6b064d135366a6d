using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;
using Xunit;

namespace TALNOVIO.Tests
{
	public class UtilitiesTests
	{
		static string NewDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "util-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			return dir;
		}

		static string NewFile(string dir, string name, int size)
		{
			string path = Path.Combine(dir, name);
			byte[] data = new byte[size];
			// Seeded with the size, so the contents are the same on every run.
			new Random(size).NextBytes(data);
			File.WriteAllBytes(path, data);
			return path;
		}

		[Fact]
		public void AsyncHashReportsProgressAndCompletes()
		{
			// 300000 bytes gives the hash loop enough work to report progress.
			string file = NewFile(NewDir(), "a.bin", 300000);
			var calc = new MD5Calculator(null);
			int changes = 0;
			var completed = new ManualResetEvent(false);
			AsyncOperationCompletedEventArgs result = null;
			// Progress events can come from a worker thread, so the count is updated atomically.
			calc.OperationProgressChanged += (s, e) => Interlocked.Increment(ref changes);
			calc.Completed += (s, e) => { result = e; completed.Set(); };

			IAsyncResult call = calc.BeginGetMD5Hash(file);
			Assert.True(completed.WaitOne(30000));
			string expected = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file))).Replace("-", "");
			// EndGetMD5Hash and the Completed event must report the same hash.
			Assert.Equal(expected, calc.EndGetMD5Hash(call));
			Assert.Equal(expected, result.OperationResult);
			Assert.False(result.Cancelled);
			Assert.True(changes > 0);
			Assert.False(calc.IsBusy);
		}

		[Fact]
		public void CancelledHashEndsCancelled()
		{
			string file = NewFile(NewDir(), "c.bin", 1000);
			var calc = new MD5Calculator(null);
			var completed = new ManualResetEvent(false);
			AsyncOperationCompletedEventArgs result = null;
			// Cancelled as soon as its state begins, so CheckForCancel throws in the hash loop.
			calc.OperationBegin += (s, e) => calc.Cancel();
			calc.Completed += (s, e) => { result = e; completed.Set(); };

			IAsyncResult call = calc.BeginGetMD5Hash(file);
			Assert.True(completed.WaitOne(30000));
			Assert.True(result.Cancelled);
			Assert.Throws<OperationCanceledException>(() => calc.EndGetMD5Hash(call));
			// Cancelling leaves no operation on the state chain.
			Assert.Null(calc.OperationStateChain.HeadOperationProgress);
		}

		[Fact]
		public void DirectoryCopierCopiesTree()
		{
			string source = NewDir();
			NewFile(source, "top.bin", 200000);
			Directory.CreateDirectory(Path.Combine(source, "sub"));
			NewFile(Path.Combine(source, "sub"), "inner.bin", 10);
			// A zero-length file checks that empty files are copied too.
			NewFile(source, "empty.bin", 0);
			// The "copy" folder does not exist yet, so CopyDirectory has to create it.
			string target = Path.Combine(NewDir(), "copy");

			var copier = new DirectoryCopier(null);
			copier.CopyDirectory(new DirectoryInfo(source), new DirectoryInfo(target));

			foreach (string name in new[] { "top.bin", Path.Combine("sub", "inner.bin"), "empty.bin" })
				Assert.Equal(File.ReadAllBytes(Path.Combine(source, name)), File.ReadAllBytes(Path.Combine(target, name)));
		}

		[Fact]
		public void VerifierCatchesChangedFile()
		{
			string file = NewFile(NewDir(), "v.bin", 5000);
			string hash = new MD5Calculator(null).GetMD5Hash(file);
			// The length argument must match the file's 5000 bytes.
			Assert.True(FileVerifier.StaticVerifyFile(null, file, hash, "v", 5000));

			// Same length, other bytes, other time: the cached hash must not be reused.
			byte[] data = File.ReadAllBytes(file);
			// Flipping the first byte changes the content but keeps the length.
			data[0] ^= 0xFF;
			File.WriteAllBytes(file, data);
			// Setting the time 5 minutes back gives a different write time even if the clock
			// resolution would hide the rewrite.
			File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-5));
			Assert.False(FileVerifier.StaticVerifyFile(null, file, hash, "v", 5000));
		}

		[Fact]
		public void IniVersionAccessorReadsVersion()
		{
			string ini = Path.Combine(NewDir(), "Version.ini");
			// [Other] also has a Version key, so reading the wrong section would give 9.
			File.WriteAllText(ini, "; product\n[Other]\nVersion=9\n[Product]\nName=x\n");
			// Written in lower case but read as Product/Version. The accessor fills the missing
			// parts of "1.2" with 0, giving 1.2.0.0.
			new IniHandler.IniHandler(ini).WriteValue("product", "version", "1.2");

			Assert.Equal(new Version(1, 2, 0, 0), new IniVersionAccessor(ini, "Product", "Version", new Version(0, 1)).GetVersion());
			// A missing file yields the default version.
			Assert.Equal(new Version(0, 1), new IniVersionAccessor(ini + ".missing", "Product", "Version", new Version(0, 1)).GetVersion());
		}

		[Fact]
		public void LoggerWritesItsFile()
		{
			string text = "logged " + Guid.NewGuid();
			Logger.LogWarning(text);
			// The text is already in the file when LogWarning returns.
			Assert.Contains(text, File.ReadAllText(Logger.DefaultFilename));
		}
	}
}
