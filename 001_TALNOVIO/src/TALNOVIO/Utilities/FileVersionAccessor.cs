using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using TALNOVIO.Logging;




namespace TALNOVIO.Utilities
{
	/// <summary>Encapsulates a IVersionAccess interface for getting the version of another program via its Executable file</summary>
	public class FileVersionAccessor : IVersionAccessor
	{
		#region Protected Members

		// The default version to give when a non-existent file is encountered,...
		protected Version m_defaultVersion;

		/// <summary>
		/// Set after the first lookup, whatever its outcome. Later calls that use the cache never
		/// read the file again.
		/// </summary>
		protected bool m_isCachedVersionInitialized;
		protected Version m_cachedVersion;

		protected string m_filename;

		#endregion

		#region Constructors

		/// <summary>Encapsulates a IVersionAccess interface for getting the version of another program via its Executable file</summary>
		/// <param name="filename">The path to the versioned file</param>
		/// <param name="defaultVersion">The version to use when the program executable doesn't exist</param>
		public FileVersionAccessor(string filename, Version defaultVersion)
		{
			m_filename = filename;

			m_defaultVersion = defaultVersion;
			m_isCachedVersionInitialized = false;
		}
		#endregion

		#region IVersionAccess Methods

		/// <summary>Gets the desired version (using Proper-Version Abstraction)</summary>
		/// <returns></returns>
		public Version GetVersion()
		{
			return GetVersion(true);
		}

		/// <summary>Gets the version of the application via its Executable file, updating the cached value if required</summary>
		/// <param name="useCachedVersion">Whether or not to return the cached value when one is available</param>
		/// <returns></returns>
		public Version GetVersion(bool useCachedVersion)
		{
			if (useCachedVersion && m_isCachedVersionInitialized)
			{
				return m_cachedVersion;
			}

			try
			{
				// If there IS a file 
				if (File.Exists(m_filename))
				{
					// Create a FileVersionInfo object
					FileVersionInfo info = FileVersionInfo.GetVersionInfo(m_filename);
					// Uses the numeric file version fields, not the product version or the version
					// strings. A file with no version resource gives 0.0.0.0.
					m_cachedVersion = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
				}
				else // Use the default version.
				{
					Logger.LogWarning("Attempting to get version of non-existent file: " + m_filename);
					m_cachedVersion = m_defaultVersion;
				}
			}
			catch (Exception)
			{
				// Panic and use the default version.
				m_cachedVersion = m_defaultVersion;
			}
			finally
			{
				m_isCachedVersionInitialized = true;
			}
			return m_cachedVersion;
		}
		#endregion
	}
}
