/*
 * Converts values for rule expressions between int, decimal, the fixed-precision types Decimal2,
 * Decimal3 and Decimal4, and text. Each target type has a set of overloads, and the static type of
 * the argument picks which one runs, so an expression can make the same call whatever it holds.
 * The plain text overloads parse and format with the current thread culture, while the Invariant
 * overloads use the invariant culture. All members are static and keep no state.
 */
using Core.Types;
using System;
using System.Globalization;

namespace Core.Tools.SpringExpressions {
    [UsedImplicitly]
    [PublicAPI]
    public sealed class SpringExpressionNumericConversionContext {
        /// <summary>
        /// Shared instance. It carries no state because every member is static.
        /// </summary>
        public static readonly SpringExpressionNumericConversionContext Instance = new SpringExpressionNumericConversionContext();


        public static Decimal2 Dec2(int d) {
            return (Decimal2)d;
        }

        public static Decimal2 Dec2(decimal d) {
            return (Decimal2)d;
        }

        public static Decimal2 Dec2(Decimal2 d) {
            return d;
        }

        /// <summary>
        /// Conversions between the fixed-precision types use those types' own explicit casts, so
        /// any rounding or range check when narrowing, for example from Decimal4 to Decimal2, is
        /// decided there.
        /// </summary>
        public static Decimal2 Dec2(Decimal3 d) {
            return (Decimal2)d;
        }

        public static Decimal2 Dec2(Decimal4 d) {
            return (Decimal2)d;
        }

        /// <summary>
        /// Parses with the current culture, so the same text can give different values on machines
        /// with different culture settings; Dec2FromInvariantString reads text that has a
        /// culture-independent form.
        /// </summary>
        public static Decimal2 Dec2(string d) {
            return (Decimal2)decimal.Parse(d);
        }

        public static Decimal2 Dec2FromInvariantString(string d) {
            return Decimal2.ParseInvariant(d);
        }
        

        public static Decimal3 Dec3(int d) {
            return (Decimal3)d;
        }

        public static Decimal3 Dec3(decimal d) {
            return (Decimal3)d;
        }

        public static Decimal3 Dec3(Decimal2 d) {
            return (Decimal3)d;
        }

        public static Decimal3 Dec3(Decimal3 d) {
            return d;
        }

        public static Decimal3 Dec3(Decimal4 d) {
            return (Decimal3)d;
        }

        public static Decimal3 Dec3(string d) {
            return (Decimal3)decimal.Parse(d);
        }

        public static Decimal3 Dec3FromInvariantString(string d) {
            return Decimal3.ParseInvariant(d);
        }


        public static Decimal4 Dec4(int d) {
            return (Decimal4)d;
        }

        public static Decimal4 Dec4(decimal d) {
            return (Decimal4)d;
        }

        public static Decimal4 Dec4(Decimal2 d) {
            return (Decimal4)d;
        }

        public static Decimal4 Dec4(Decimal3 d) {
            return (Decimal4)d;
        }

        public static Decimal4 Dec4(Decimal4 d) {
            return d;
        }

        public static Decimal4 Dec4(string d) {
            return (Decimal4)decimal.Parse(d);
        }

        public static Decimal4 Dec4FromInvariantString(string d) {
            return Decimal4.ParseInvariant(d);
        }


        public static decimal Dec(int d) {
            return d;
        }

        public static decimal Dec(decimal d) {
            return d;
        }

        public static decimal Dec(Decimal2 d) {
            return (Decimal)d;
        }

        public static decimal Dec(Decimal3 d) {
            return (Decimal)d;
        }

        public static decimal Dec(Decimal4 d) {
            return (Decimal)d;
        }

        public static decimal Dec(string d) {
            return decimal.Parse(d);
        }

        /// <summary>
        /// With the invariant culture the period is the decimal separator and the comma is a group
        /// separator, so "1.5" gives 1.5 while "1,5" gives 15. Invalid text throws FormatException,
        /// and null throws ArgumentNullException.
        /// </summary>
        public static decimal DecFromInvariantString(string d) {
            return decimal.Parse(d, CultureInfo.InvariantCulture);
        }


        public static int Int(int d) {
            return d;
        }

        /// <summary>
        /// The cast truncates toward zero instead of rounding, so 2.9 gives 2 and -2.9 gives -2.
        /// Values outside the int range throw OverflowException.
        /// </summary>
        public static int Int(decimal d) {
            return (int)d;
        }

        /// <summary>
        /// Converts through decimal, so the same truncation and overflow rules as Int(decimal)
        /// apply.
        /// </summary>
        public static int Int(Decimal2 d) {
            return (int)(Decimal)d;
        }

        public static int Int(Decimal3 d) {
            return (int)(Decimal)d;
        }

        public static int Int(Decimal4 d) {
            return (int)(decimal)d;
        }

        /// <summary>
        /// Accepts only integer text in the current culture, so "2.5" throws FormatException
        /// instead of being truncated the way the decimal overloads are.
        /// </summary>
        public static int Int(string d) {
            return int.Parse(d);
        }

        public static int IntFromInvariantString(string d) {
            return int.Parse(d, CultureInfo.InvariantCulture);
        }


        public static string String(int d) {
            return d.ToString();
        }

        public static string String(decimal d) {
            return d.ToString(CultureInfo.CurrentCulture);
        }

        public static string String(Decimal2 d) {
            return d.ToFullPrecisionString();
        }

        public static string String(Decimal3 d) {
            return d.ToFullPrecisionString();
        }

        public static string String(Decimal4 d) {
            return d.ToFullPrecisionString();
        }

        /// <summary>
        /// Nullable.ToString gives an empty string when there is no value, while the decimal?
        /// overload returns the text null and the fixed-precision nullable overloads pass "null" to
        /// ToFullPrecisionString.
        /// </summary>
        public static string String(int? d) {
            return d.ToString();
        }

        public static string String(decimal? d) {
            if (!d.HasValue)
                return "null";

            return d.Value.ToString(CultureInfo.CurrentCulture);
        }

        public static string String(Decimal2? d) {
            return d.ToFullPrecisionString("null");
        }

        public static string String(Decimal3? d) {
            return d.ToFullPrecisionString("null");
        }

        public static string String(Decimal4? d) {
            return d.ToFullPrecisionString("null");
        }

        /// <summary>
        /// The text overloads and the FromInvariantString variants return their argument unchanged,
        /// with no re-formatting between cultures.
        /// </summary>
        public static string String(string d) {
            return d;
        }

        public static string StringFromInvariantString(string d) {
            return d;
        }


        /// <summary>
        /// The same value always gives the same text whatever the current culture, for example 1.5m
        /// becomes "1.5".
        /// </summary>
        public static string InvariantString(int d) {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        public static string InvariantString(decimal d) {
            return d.ToString( CultureInfo.InvariantCulture);
        }

        public static string InvariantString(Decimal2 d) {
            return d.ToInvariantString();
        }

        public static string InvariantString(Decimal3 d) {
            return d.ToInvariantString();
        }

        public static string InvariantString(Decimal4 d) {
            return d.ToInvariantString();
        }

        /// <summary>
        /// The nullable overloads here return an empty string when there is no value, unlike
        /// String(decimal?), which returns the text null.
        /// </summary>
        public static string InvariantString(int? d) {
            if (!d.HasValue)
                return string.Empty;
            return d.Value.ToString(CultureInfo.InvariantCulture);
        }

        public static string InvariantString(decimal? d) {
            if (!d.HasValue)
                return string.Empty;
            return d.Value.ToString(CultureInfo.InvariantCulture);
        }

        public static string InvariantString(Decimal2? d) {
            if (!d.HasValue)
                return string.Empty;
            return d.Value.ToInvariantString();
        }

        public static string InvariantString(Decimal3? d) {
            if (!d.HasValue)
                return string.Empty;
            return d.Value.ToInvariantString();
        }

        public static string InvariantString(Decimal4? d) {
            if (!d.HasValue)
                return string.Empty;
            return d.Value.ToInvariantString();
        }

        public static string InvariantString(string d) {
            return d;
        }

        public static string InvariantStringFromInvariantString(string d) {
            return d;
        }
    }
}
