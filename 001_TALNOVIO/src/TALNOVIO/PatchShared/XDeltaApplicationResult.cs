/*
 * Wraps an xdelta run's exit code and captured output. Exit code zero counts as success, and the
 * MD5 checksum is pulled lazily from standard output on first request and then cached in upper
 * case.
 */
using System;
using TALNOVIO.Utilities;
using TALNOVIO.PatchShared;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace TALNOVIO.PatchShared
{
	/// <summary>
	/// Represents the result of an Xdelta application.
	/// </summary>
	public class XDeltaApplicationResult
	{
		/// <summary>
		/// Captures the 32 characters that follow the validated-checksum label into the named group
		/// that the checksum property reads.
		/// </summary>
		private static Regex s_checksumRegex = new Regex(@"Output Checksum Validated: (?<Checksum>[\d,a-f]{32})");

		private int m_exitCode;
		private string m_cachedOutputMd5Checksum;

		private string m_stdOut;
		private string m_stdErr;

		public int ExitCode
		{
			get { return m_exitCode; }
		}

		public bool WasSuccessful
		{
			get { return m_exitCode == 0; }
		}

		public string OutputMd5Checksum
		{
			get
			{
				if (!WasSuccessful)
				{
					throw new System.InvalidOperationException("This property is only valid if XDelta application was successful.");
				}

				// The cache is filled only after a successful match, so a run whose output lacks
				// the checksum throws again on every call.
				if (m_cachedOutputMd5Checksum != null)
				{
					return m_cachedOutputMd5Checksum;
				}

				Match match = s_checksumRegex.Match(m_stdOut);
				if (match.Success)
				{
					// Upper-casing gives callers one spelling whatever case the tool printed.
					m_cachedOutputMd5Checksum = match.Groups["Checksum"].Value.ToUpperInvariant();
					return m_cachedOutputMd5Checksum;
				}
				throw new InvalidOperationException(string.Format("Could not find the checksum in the Xdelta output. \n\tStdOut: {0}\n\tStdErr: {1}", m_stdOut, m_stdErr));
			}
		}

		public string StdOut
		{
			get { return m_stdOut; }
		}

		public string StdErr
		{
			get { return m_stdErr; }
		}

		public XDeltaApplicationResult(int exitCode, string stdOut, string stdErr)
		{
			this.m_exitCode = exitCode;
			this.m_stdOut = stdOut;
			this.m_stdErr = stdErr;
		}
	}
}
