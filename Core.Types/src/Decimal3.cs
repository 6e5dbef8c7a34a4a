/*
 * A decimal kept at exactly 3 fractional digits: every value that enters is rounded to 3
 * places (midpoints away from zero). In the database it is stored as a long holding the value
 * times 1000, the same storage as NDecimal3. Arithmetic between two Decimal3 values gives a
 * Decimal3; mixed with decimal it goes through the implicit conversion to decimal.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Core.Types
{
    [Serializable]
    [TypeConverter(typeof(Decimal3Converter))]
    public struct Decimal3 : IFormattable, IComparable, IComparable<Decimal3>, IEquatable<Decimal3>
    {
        /// <summary>
        /// Scale to the long database form: 1.234 is stored as 1234.
        /// </summary>
        private const decimal StorageFactor = 1000m;

        public static readonly Decimal3 Zero = new Decimal3(0m);

        /// <summary>
        /// One holds 1.000. default(Decimal3) equals Zero, since it leaves _value at 0m.
        /// </summary>
        public static readonly Decimal3 One = new Decimal3(1m);

        private readonly decimal _value;

        /// <summary>
        /// Every value passes through here: 2.0005 becomes 2.001 and -2.0005 becomes -2.001,
        /// midpoints going away from zero.
        /// </summary>
        private Decimal3(decimal value)
        {
            _value = Math.Round(value, 3, MidpointRounding.AwayFromZero);
        }

        #region Conversions

        public static implicit operator decimal(Decimal3 value) => value._value;

        /// <summary>
        /// Explicit because digits may be lost: 0.12345m gives 0.123. The implicit way back to
        /// decimal loses nothing.
        /// </summary>
        public static explicit operator Decimal3(decimal value) => new Decimal3(value);

        /// <summary>
        /// Exact for any Decimal2, yet explicit. 1.24 keeps scale 2 internally but still prints as
        /// 1.240 under the F3 default.
        /// </summary>
        public static explicit operator Decimal3(Decimal2 value) => new Decimal3((decimal)value);

        /// <summary>
        /// Rounds the 4th digit away: Decimal4 1.2345 becomes 1.235 and 1.2344 becomes 1.234.
        /// </summary>
        public static explicit operator Decimal3(Decimal4 value) => new Decimal3((decimal)value);

        /// <summary>
        /// At most 3 decimals, so the product is whole: 1.234 gives 1234. Values outside the long
        /// range throw OverflowException.
        /// </summary>
        public long ToDBStorageType() => (long)(_value * StorageFactor);

        /// <summary>
        /// 1234 / 1000m is exactly 1.234, so the constructor's rounding has nothing to do.
        /// </summary>
        public static Decimal3 FromDBStorageType(long storage) => new Decimal3(storage / StorageFactor);

        /// <summary>
        /// Parsed with the invariant culture and NumberStyles.Number: "-0.0005" gives -0.001 and
        /// "1,000.0004" gives 1000.000.
        /// </summary>
        public static Decimal3 ParseInvariant(string text) => new Decimal3(decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture));

        /// <summary>
        /// Drops the digits past the third place instead of rounding them (toward negative infinity).
        /// </summary>
        public static Decimal3 ConvertWithRoundingDown(decimal value) => new Decimal3(Math.Floor(value * StorageFactor) / StorageFactor);
        #endregion

        #region Operators

        public static Decimal3 operator +(Decimal3 a, Decimal3 b) => new Decimal3(a._value + b._value);
        public static Decimal3 operator -(Decimal3 a, Decimal3 b) => new Decimal3(a._value - b._value);
        /// <summary>
        /// Products and quotients are rounded back: 1.111 * 1.111 = 1.234321 gives 1.234, and 2 / 3
        /// gives 0.667. Dividing by Zero throws DivideByZeroException.
        /// </summary>
        public static Decimal3 operator *(Decimal3 a, Decimal3 b) => new Decimal3(a._value * b._value);
        public static Decimal3 operator /(Decimal3 a, Decimal3 b) => new Decimal3(a._value / b._value);
        public static Decimal3 operator -(Decimal3 a) => new Decimal3(-a._value);
        /// <summary>
        /// Compares after rounding: values built from 0.9996 and 1.0004 are both 1.000 and so are
        /// equal.
        /// </summary>
        public static bool operator ==(Decimal3 a, Decimal3 b) => a._value == b._value;
        public static bool operator !=(Decimal3 a, Decimal3 b) => a._value != b._value;
        public static bool operator <(Decimal3 a, Decimal3 b) => a._value < b._value;
        public static bool operator >(Decimal3 a, Decimal3 b) => a._value > b._value;
        public static bool operator <=(Decimal3 a, Decimal3 b) => a._value <= b._value;
        public static bool operator >=(Decimal3 a, Decimal3 b) => a._value >= b._value;

        #endregion

        #region Equality and formatting

        public bool Equals(Decimal3 other) => _value == other._value;

        public override bool Equals(object obj) => obj is Decimal3 other && Equals(other);

        /// <summary>
        /// Equal values get equal hashes whatever their scale, so 1.24 taken from a Decimal2 and
        /// 1.240 hash alike.
        /// </summary>
        public override int GetHashCode() => _value.GetHashCode();

        public int CompareTo(Decimal3 other) => _value.CompareTo(other._value);

        /// <summary>
        /// A boxed decimal compares by value and null gives 1. Other types make decimal.CompareTo
        /// throw ArgumentException.
        /// </summary>
        public int CompareTo(object obj) => obj is Decimal3 other ? CompareTo(other) : _value.CompareTo(obj);

        /// <summary>
        /// A null format prints all 3 fractional digits.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => _value.ToString(format ?? "F3", formatProvider);

        public string ToString(IFormatProvider formatProvider) => ToString(null, formatProvider);

        /// <summary>
        /// F3 in the current culture, so One prints "1.000" or "1,000" depending on the culture.
        /// </summary>
        public override string ToString() => ToString(null, null);

        public string ToFullPrecisionString() => ToString(null, CultureInfo.CurrentCulture);

        /// <summary>
        /// 3 fractional digits with '.' whatever the culture.
        /// </summary>
        public string ToInvariantString() => DecimalToStringTools.FastInvariantDecimalToString(_value, 3);

        #endregion
    }

    /// <summary>
    /// Lets TypeDescriptor convert Decimal3 to and from decimal, the numeric types and invariant text.
    /// </summary>
    public class Decimal3Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || sourceType == typeof(decimal) || base.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            destinationType == typeof(decimal) || destinationType == typeof(int) || destinationType == typeof(bool) || base.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The culture argument is ignored; text is always parsed as invariant.
            if (value is string text) return Decimal3.ParseInvariant(text);
            if (value is decimal number) return (Decimal3)number;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be a boxed Decimal3, or the unboxing throws InvalidCastException.
            var d = (decimal)(Decimal3)value;
            if (destinationType == typeof(decimal)) return d;
            // Truncates toward zero: 7.999 gives 7 and -7.999 gives -7. Outside the int range it
            // throws OverflowException.
            if (destinationType == typeof(int)) return (int)d;
            if (destinationType == typeof(bool)) return d != 0m;
            // The base TypeConverter already reports string as a target, which is why CanConvertTo
            // does not list it.
            if (destinationType == typeof(string)) return ((Decimal3)value).ToInvariantString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
