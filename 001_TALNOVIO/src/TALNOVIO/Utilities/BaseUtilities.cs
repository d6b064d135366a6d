using System;

namespace TALNOVIO.Utilities
{
	public static class BaseUtilities
	{
		/// <summary>
		/// The local zone's current offset from UTC as "+hh:mm" or "-hh:mm".
		/// </summary>
		public static string GetTimeZoneOffset()
		{
			TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
			return (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hh\\:mm");
		}
	}
}
