using System;

namespace TALNOVIO.Utilities
{
	public static class VersionUtilities
	{
		/// <summary>
		/// Parses a version and fills the missing parts with 0, so "1.2" gives 1.2.0.0.
		/// </summary>
		public static Version CreateFullVersion(string version)
		{
			Version parsed = new Version(version.Trim());
			return new Version(parsed.Major, parsed.Minor, Math.Max(0, parsed.Build), Math.Max(0, parsed.Revision));
		}

		public static string ReturnVersionStringOrUnknown(Version version)
		{
			return version != null ? version.ToString() : "Unknown";
		}
	}
}
