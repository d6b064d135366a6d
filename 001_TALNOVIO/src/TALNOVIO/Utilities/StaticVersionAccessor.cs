using System;

namespace TALNOVIO.Utilities
{
	/// <summary>Encapsulates a IVersionAccess interface for getting the version of another program via a static version provided at construction</summary>
	public class StaticVersionAccessor : IVersionAccessor
	{
		#region Protected Members

		protected Version m_staticVersion;

		#endregion

		#region Constructors

		/// <summary>Always reports the given version</summary>
		/// <param name="version">The version to report</param>
		public StaticVersionAccessor(Version version)
		{
			m_staticVersion = version;
		}
		#endregion

		#region IVersionAccess Methods

		/// <summary>Gets the desired version (using Proper-Version Abstraction)</summary>
		/// <returns></returns>
		public Version GetVersion()
		{
			return GetVersion(true);
		}

		/// <summary>Gets the desired version (using Proper-Version Abstraction)</summary>
		/// <returns></returns>
		/// <param name="useCachedVersion">Ignored; the static version is always returned</param>
		public Version GetVersion(bool useCachedVersion)
		{
			// Each call returns the stored value whatever the argument, so the cache flag has no
			// effect.
			return m_staticVersion;
		}

		#endregion
	}
}
