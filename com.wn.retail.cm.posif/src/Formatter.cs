/*
 * Static helpers that turn values into text: quote escapes a string and wraps it in quotes, and
 * format writes a Date as date and time. Both return the bare text null for a null input instead
 * of throwing.
 */
using System;
using StringBuffer = java.lang.StringBuffer;
using Object = java.lang.Object;
namespace com.wn.retail.cm.posif
{
	using String = java.lang.String;

	using Date = java.util.Date;

	/// <summary>
	/// The common base class providing some global functions. </summary>
	public class Formatter : Object
	{

		/// <summary>
		/// Takes a String as input, prefixes any quote and backslash characters
		/// with a backslash and then surrounds it with quotes.
		/// So if the input is a{"b"}c the result will be "a{\"b\"}c". </summary>
		/// <param name="s"> String to convert </param>
		/// <returns> Converted String </returns>
		public static string quote(string s)
		{
			if (s == null)
			{
				// Left unquoted, so a null string stays distinct from the quoted text "null".
				return "null";
			}
			StringBuffer buf = new StringBuffer("\"");
			// Only quote and backslash are escaped and every other character is copied as it is,
			// so the input a"b\ becomes "a\"b\\".
			for (int j = 0; j < s.Length; j++)
			{
				int c = s[j];
				if (c == '"')
				{
					buf.append("\\\"");
				}
				else if (c == '\\')
				{
					buf.append("\\\\");
				}
				else
				{
					buf.append((char)c);
				}
			}
			return buf.append("\"").ToString();
		}

		/// <summary>
		/// Makes a string from given Date with default format (YYYY-MM-DD hh:mm:ss).
		/// The returned string has always the same length of 19. </summary>
		/// <param name="d"> Object of type Date which should be returned as date/time string </param>
		/// <returns> Prepared data/time string of given Date object </returns>
		public static string format(Date d)
		{
			if (d == null)
			{
				return "null";
			}
			// Both conversions use the first argument: tF writes the date as year-month-day and tT
			// the 24-hour time, separated by one space.
			return String.format("%1$tF %1$tT", d);
		}
	}

}
