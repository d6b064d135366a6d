using System;
using System.Collections.Generic;

namespace TALNOVIO.Utilities
{
	public static class DateTimeUtilities
	{
		/// <summary>
		/// The latest of the dates that are set, or null when none is.
		/// </summary>
		public static DateTime? GetMostRecentDateTime(List<DateTime?> dateTimes)
		{
			DateTime? mostRecent = null;
			foreach (DateTime? dateTime in dateTimes)
			{
				if (dateTime.HasValue && (!mostRecent.HasValue || dateTime.Value > mostRecent.Value))
				{
					mostRecent = dateTime;
				}
			}
			return mostRecent;
		}
	}
}
