using System;
using System.Globalization;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Summary description for TimeUtilities.
	/// </summary>
	public class TimeUtilities
	{
		public TimeUtilities()
		{
		}


		public static string DateTimeToISO8601(DateTime dateTime) 
		{
			// Local time with milliseconds, followed by the zone offset.
			return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff") + BaseUtilities.GetTimeZoneOffset();
		}

		public static string DateTimeToRFC822(DateTime dateTime) 
		{
			return dateTime.ToString("ddd, dd MMM yyyy HH:mm:ss") + " " + BaseUtilities.GetTimeZoneOffset();
		}

		public static DateTime ISO8601ToDateTime(string isoEncodedDateTime) 
		{
			// A trailing Z is rewritten as +00:00 because the zzz format specifier needs a numeric
			// offset.
			if (isoEncodedDateTime.EndsWith("Z")) 
			{
				// The ISO8601 spec allows dates in the following forms:
				//
				// 2004-01-31T00:33:14.677Z
				// 2004-01-31T00:33:14.677-08:00
				//
				// The "Z" means a date in UTC time.  The conversion code
				// does not handle "Z", so we will convert it to
				// "+00:00", which should be identical.
				isoEncodedDateTime = isoEncodedDateTime.Remove(isoEncodedDateTime.Length-1,1) + "+00:00";
			}

			// Single-letter specifiers also accept unpadded fields, and one to three
			// fractional digits are accepted.
			return DateTime.ParseExact(isoEncodedDateTime, new string[] { "yyyy-M-d'T'H:m:s.fzzz", "yyyy-M-d'T'H:m:s.ffzzz", "yyyy-M-d'T'H:m:s.fffzzz" }, null, DateTimeStyles.None);
		}

	}
}
