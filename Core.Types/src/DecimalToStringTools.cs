/*
 * Turns decimals into text. The shortest-string methods print whole values with no fractional part
 * and other values through a caller's format string. The fast methods skip decimal.ToString: they
 * read the raw words from decimal.GetBits and peel base-10 digits off the right into a char
 * buffer. They insert the separator after as many digits as the scale says, then prepend a minus
 * sign when the sign bit is set. The nullable fixed-scale types call the shortest and invariant
 * methods to print their values.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace Core.Types
{
    /// <summary>
    /// Useful extensions to the Decimal to String Conversion
    /// </summary>
    class DecimalToStringTools
    {
        /// <summary>
        /// Decimal equality ignores scale, so 5.00m equals its truncation and prints as 5, while
        /// 5.25m goes through longFormat, where "{0:F2}" gives 5.25; both branches use the current
        /// culture.
        /// </summary>
        public static String DecimalToShortestString(decimal d, String longFormat)
        {
            decimal trunc = decimal.Truncate(d);

            if (trunc == d)
            {
                return trunc.ToString();
            }
            else
            {
                return String.Format(longFormat, d);
            }
        }

        /// <summary>
        /// Same choice as the overload above, but both branches format with the given provider
        /// instead of the current culture.
        /// </summary>
        public static String DecimalToShortestString(IFormatProvider formatProvider, decimal d, String longFormat)
        {
            decimal trunc = decimal.Truncate(d);

            if (trunc == d)
            {
                return trunc.ToString(formatProvider);
            }
            else
            {
                return String.Format(formatProvider, longFormat, d);
            }
        }

        /// <summary>
        /// Returns the decimal with no scale formatting. 
        /// Useful for recording raw data.
        /// </summary>
        /// <param name="d">The decimal to be converted</param>
        public static string FastDecimalToString(decimal d)
        {
            // Takes only the first character of the current culture's decimal separator.
            return FastDecimalToString(d, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
        }

        /// <summary>
        /// Returns the decimal with no scale formatting. 
        /// Useful for recording raw data.
        /// </summary>
        /// <param name="d">The decimal to be converted</param>
        /// <param name="decimalDigits">The number of decimal digits to appear.</param>
        public static string FastInvariantDecimalToString(decimal d, int decimalDigits)
        {
            // Always uses '.' whatever the culture, and pads the fraction out to decimalDigits.
            return FastDecimalToString(d, '.', decimalDigits);
        }

        public static string FastDecimalToString(decimal d, char decimalSeparator)
        {
            // GetBits returns the low, middle and high words of the 96-bit integer, then a flags
            // word holding the scale in bits 16-23 and the sign in bit 31.
            int[] b = decimal.GetBits(d);
            var buffer = new char[32];

            // Digits are written from the end of the buffer backwards, so index always points at
            // the next free slot to the left.
            int index = 31;

            int scale = (b[3] >> 16) & 255;

            // A non-zero high word means the integer does not fit in 64 bits, so all three words
            // are joined into a decimal with no scale and divided exactly.
            if (b[2] != 0)
            {
                index = WriteWideInteger(buffer, index, b, scale, decimalSeparator, scale > 0);
            }
            // A non-zero middle word means the integer does not fit in 32 bits, so the low and
            // middle words are joined into a ulong.
            else if (b[1] != 0)
            {
                ulong integer = ((ulong)b[1] << 32) | (uint)b[0];
                // Emits exactly scale fractional digits, least significant first and trailing
                // zeros included: 1.50m (integer 150, scale 2) writes 0 then 5 and leaves 1.
                for (int i = 0; i < scale; ++i)
                {
                    ulong q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
                if (scale > 0)
                {
                    buffer[index--] = decimalSeparator;
                    // A value below one, such as 0.05m (integer 5, scale 2), leaves 0 here, so a
                    // leading 0 gives 0.05 rather than .05.
                    if (integer == 0)
                        buffer[index--] = '0';
                }
                while (integer != 0)
                {
                    ulong q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
            }
            else if (b[0] == 0)
            {
                // Zero prints as a bare 0 whatever its scale.
                buffer[index--] = '0';
            }
            else
            {
                uint integer = (uint)b[0];
                for (int i = 0; i < scale; ++i)
                {
                    uint q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
                if (scale > 0)
                {
                    buffer[index--] = decimalSeparator;
                    if (integer == 0)
                        buffer[index--] = '0';
                }
                while (integer != 0)
                {
                    uint q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
            }

            // Bit 31 of the flags word is the sign.
            if ((b[3] & 0x80000000) != 0)
                buffer[index--] = '-';

            // Copies only the filled right-hand part of the buffer.
            return new string(buffer, index + 1, 32 - index - 1);
        }

        public static string FastDecimalToString(decimal d, char decimalSeparator, int decimalDigits)
        {
            int[] b = decimal.GetBits(d);
            var buffer = new char[64];

            int index = 63;

            int scale = (b[3] >> 16) & 255;
            // Writes first the trailing zeros that the value's own scale lacks. A scale above
            // decimalDigits is kept as it is, so digits are never trimmed. For 1.5m with 2 digits:
            // one pad 0, then 5, the separator and 1 give 1.50.
            if (scale < decimalDigits)
            {
                for (int i = 0; i < decimalDigits - scale; i++)
                {
                    buffer[index--] = '0';
                }
            }

            if (b[2] != 0)
            {
                index = WriteWideInteger(buffer, index, b, scale, decimalSeparator, scale > 0 || decimalDigits > 0);
            }
            else if (b[1] != 0)
            {
                ulong integer = ((ulong)b[1] << 32) | (uint)b[0];
                for (int i = 0; i < scale; ++i)
                {
                    ulong q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
                // The separator also appears when the scale is 0 but digits were requested, so 7m
                // with 2 digits gives 7.00.
                if (scale > 0 || decimalDigits > 0)
                {
                    buffer[index--] = decimalSeparator;
                    if (integer == 0)
                        buffer[index--] = '0';
                }
                while (integer != 0)
                {
                    ulong q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
            }
            else if (b[0] == 0)
            {
                // Zero with requested digits writes its own scale zeros after the padding above,
                // so 0m with 2 digits gives 0.00; with no digits requested it prints just 0.
                if (decimalDigits > 0)
                {
                    for (int i = 0; i < scale; i++)
                    {
                        buffer[index--] = '0';
                    }
                    buffer[index--] = decimalSeparator;
                }

                buffer[index--] = '0';
            }
            else
            {
                uint integer = (uint)b[0];
                for (int i = 0; i < scale; ++i)
                {
                    uint q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
                if (scale > 0 || decimalDigits > 0)
                {
                    buffer[index--] = decimalSeparator;
                    if (integer == 0)
                        buffer[index--] = '0';
                }
                while (integer != 0)
                {
                    uint q = integer / 10;
                    byte mod = (byte)(integer - q * 10);
                    buffer[index--] = (char)('0' + mod);
                    integer = q;
                }
            }

            if ((b[3] & 0x80000000) != 0)
                buffer[index--] = '-';

            return new string(buffer, index + 1, 64 - index - 1);
        }

        /// <summary>
        /// Writes an integer that does not fit in 64 bits (all three words joined into a decimal
        /// with no scale and divided exactly) backwards from index: scale fractional digits, the
        /// separator when asked for, then the whole part. Returns the next free index.
        /// </summary>
        private static int WriteWideInteger(char[] buffer, int index, int[] b, int scale, char decimalSeparator, bool withSeparator)
        {
            decimal integer = new decimal(b[0], b[1], b[2], false, 0);
            for (int i = 0; i < scale; ++i)
            {
                decimal mod = integer % 10;
                buffer[index--] = (char)('0' + (int)mod);
                integer = (integer - mod) / 10;
            }
            if (withSeparator)
            {
                buffer[index--] = decimalSeparator;
                if (integer == 0)
                    buffer[index--] = '0';
            }
            while (integer != 0)
            {
                decimal mod = integer % 10;
                buffer[index--] = (char)('0' + (int)mod);
                integer = (integer - mod) / 10;
            }
            return index;
        }
    }
}
