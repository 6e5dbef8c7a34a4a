/*
 * Turns a six-digit YYMMDD GS1 date into a Gs1DateTime. The century is chosen by a sliding window
 * around the current year, and day 00 maps to the month's last day.
 */
using System;
using System.Globalization;
using System.Diagnostics;

namespace Core.Plu.GS1
{
    internal class DateParseHelper
    {
        /// <summary>
        /// Read once when the type initializes, so a long-running process keeps that year.
        /// </summary>
        private static readonly int CurrentYear = DateTime.Today.Year;

        public static Gs1DateTime Parse(string val)
        {
            return Parse(val, CurrentYear);
        }

        public static Gs1DateTime Parse(string val, int currentYear)
        {
            Debug.Assert(val.Length == 6, "Improper date length");

            var year = int.Parse(val.Substring(0, 2), CultureInfo.InvariantCulture);
            var month = int.Parse(val.Substring(2, 2), CultureInfo.InvariantCulture);
            var day = int.Parse(val.Substring(4, 2), CultureInfo.InvariantCulture);

            var currentCentury = (currentYear/100)*100;
            // Two-digit years 51 to 99 ahead of the current one go to the previous century, and
            // those 50 or more behind go to the next; in 2024, 99 gives 1999, 74 gives 2074 and 75
            // gives 1975.
            var yearDiff = year - (currentYear - currentCentury);
            year = currentCentury + year;
            if (yearDiff >= 51 && yearDiff <= 99)
                year -= 100;
            else if (yearDiff >= -99 && yearDiff <= -50)
                year += 100;

            try
            {
                // An impossible month or day makes DateTime throw ArgumentOutOfRangeException,
                // rethrown as InvalidGs1PluException.
                return day == 0 ? new Gs1DateTime(new DateTime(year, month, DateTime.DaysInMonth(year, month)), false, val) : new Gs1DateTime(new DateTime(year, month, day), true, val);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidGs1PluException();
            }
        }
    }
}
