using System;
using System.IO;

using TALNOVIO.Logging;
using TALNOVIO.Utilities;

namespace TALNOVIO.Utilities
{
	/// <summary>Encapsulates a IVersionAccess interface for getting the version of another program via an Ini file</summary>
	public class IniVersionAccessor : IVersionAccessor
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

		// Ini file-specific information
		protected string m_filename;
		protected string m_section;
		protected string m_key;

		#endregion

		#region Constructors

		/// <summary>Reads the version from a key within a section of an Ini file</summary>
		/// <param name="filename">The fully-qualified filename to the version Ini file (OR relative path.filename.ini )</param>
		/// <param name="section">The section within the Ini file to look in</param>
		/// <param name="key">The key within the Ini file to look in</param>
		/// <param name="defaultVersion">The verison to default to when a non-existent file is encountered</param>
		public IniVersionAccessor(string filename, string section, string key, Version defaultVersion)
		{
			m_filename = filename;
			m_section = section;
			m_key = key;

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

		/// <summary>Gets the version from the internal Version.ini file, updating the cached value if required</summary>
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
					IniHandler.IniHandler iniHandler = new IniHandler.IniHandler(m_filename);

					string versionText = iniHandler.ReadValue(m_section, m_key);

					// A missing key keeps whatever version was cached before; on the first call
					// that is null, not the default.
					if (versionText != null)
					{
						m_cachedVersion = VersionUtilities.CreateFullVersion(versionText);
					}
				}
				else // Use the default version.
				{
					m_cachedVersion = m_defaultVersion;
				}
			}
			catch (Exception)
			{
				// Any error reading or parsing the file gives the default version, and it is
				// cached like a real result.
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
