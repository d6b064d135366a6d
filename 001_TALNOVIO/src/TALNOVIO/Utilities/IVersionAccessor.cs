using System;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Interface for async version-controlled patch operations.
	/// </summary>
	public interface IVersionAccessor
	{
		Version GetVersion();
		/// <summary>
		/// Whether the no-argument overload uses the cache is up to the implementer.
		/// </summary>
		Version GetVersion( bool useCachedVersion );
	}
}
