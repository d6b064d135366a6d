using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using TALNOVIO.Utilities;

namespace TALNOVIO.PatchShared
{
	/// <summary>
	/// Applies a VCDIFF (xdelta) patch by running the xdelta3 tool. xdelta3 checks the checksum
	/// the patch carries for the output while decoding; on success the MD5 of the output is added
	/// to StdOut as "Output Checksum Validated: md5", the line XDeltaApplicationResult reads.
	/// </summary>
	public class XDeltaApplier : AsyncProgressUpdatingOperation
	{
		private const string XDeltaExecutable = "xdelta3";

		protected delegate XDeltaApplicationResult ApplyXDeltaPatchDelegate(string patchFilename, string originalFilename, string outputFilename, long outputLength);

		public XDeltaApplier(OperationStateChain operationStateChain)
			: base(operationStateChain)
		{
		}

		public XDeltaApplicationResult ApplyXDeltaPatch(string patchFilename, string originalFilename, string outputFilename, long outputLength)
		{
			return (XDeltaApplicationResult)StartSynchronous(new ApplyXDeltaPatchDelegate(InternalApplyXDeltaPatch),
				new object[] { patchFilename, originalFilename, outputFilename, outputLength });
		}

		/// <summary>
		/// Progress is how much of the expected outputLength has been written. A missing xdelta3
		/// is reported as FileNotFoundException naming the tool.
		/// </summary>
		protected XDeltaApplicationResult InternalApplyXDeltaPatch(string patchFilename, string originalFilename, string outputFilename, long outputLength)
		{
			OperationState state = BeginOperation();
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(XDeltaExecutable,
					string.Format("-d -f -s \"{0}\" \"{1}\" \"{2}\"", originalFilename, patchFilename, outputFilename));
				startInfo.UseShellExecute = false;
				startInfo.CreateNoWindow = true;
				startInfo.RedirectStandardOutput = true;
				startInfo.RedirectStandardError = true;

				Process process;
				try
				{
					process = Process.Start(startInfo);
				}
				catch (Win32Exception e)
				{
					throw new FileNotFoundException(e.Message, XDeltaExecutable, e);
				}

				using (process)
				{
					Task<string> stdOut = process.StandardOutput.ReadToEndAsync();
					Task<string> stdErr = process.StandardError.ReadToEndAsync();
					while (!process.WaitForExit(250))
					{
						if (CancelRequested)
						{
							process.Kill();
							process.WaitForExit();
							CheckForCancel();
						}
						if (outputLength > 0 && File.Exists(outputFilename))
						{
							state.ProgressPercent = (int)(new FileInfo(outputFilename).Length * 100 / outputLength);
						}
					}
					process.WaitForExit();

					string output = stdOut.Result;
					if (process.ExitCode == 0)
					{
						output += Environment.NewLine + "Output Checksum Validated: " + GetMD5(outputFilename);
						state.ProgressPercent = 100;
					}
					return new XDeltaApplicationResult(process.ExitCode, output, stdErr.Result);
				}
			}
			finally
			{
				EndOperation();
			}
		}

		private static string GetMD5(string filename)
		{
			using (MD5 md5 = MD5.Create())
			using (FileStream stream = File.OpenRead(filename))
			{
				return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
			}
		}
	}
}
