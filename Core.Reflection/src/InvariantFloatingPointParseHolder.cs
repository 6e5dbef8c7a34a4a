/*
 * Parses float and double with the invariant culture, accepting only an optional leading sign and
 * a '.' decimal point.
 */
using System.Globalization;

namespace Core.Reflection
{
	public class InvariantFloatingPointParseHolder
	{
		public static float ParseFloat(string text)
		{
			// No whitespace, exponent or thousands separator is allowed, so " 1.5" or "1e3" throws
			// FormatException.
			return float.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}

		public static double ParseDouble(string text)
		{
			return double.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}
	}
}
