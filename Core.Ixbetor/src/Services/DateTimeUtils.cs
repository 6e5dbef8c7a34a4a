/*
 * Converts between date strings and DateTime; parsing turns any "-00-" into "-01-" and, if the
 * general parse fails, requires the "yyyy-MM-dd;HH:mm:ss" form.
 */
using System;
using System.Globalization;

namespace Core.Ixbetor.Services
{
	public static class DateTimeUtils
	{
		public static DateTime FromXmlDateTime(string s)
		{
			s = (s.Contains("-00-")) ? s.Replace("-00-", "-01-") : s;

			DateTime result;
			if (!DateTime.TryParse(s, out result))
			{
				result = DateTime.ParseExact(s, "yyyy-MM-dd;HH:mm:ss", CultureInfo.InvariantCulture);
			}

			return result;
		}

		public static string ToXmlDateTime(DateTime dateTime)
		{
			return dateTime.ToString("s");
		}
	}
}
