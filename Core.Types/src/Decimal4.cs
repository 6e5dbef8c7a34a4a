/*
 * A decimal kept at exactly 4 fractional digits: every value that enters is rounded to 4
 * places (midpoints away from zero). In the database it is stored as a long holding the value
 * times 10000, the same storage as NDecimal4. Arithmetic between two Decimal4 values gives a
 * Decimal4; mixed with decimal it goes through the implicit conversion to decimal.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Core.Types
{
    [Serializable]
    [TypeConverter(typeof(Decimal4Converter))]
    public struct Decimal4 : IFormattable, IComparable, IComparable<Decimal4>, IEquatable<Decimal4>
    {
        /// <summary>
        /// Scale to the long database form: 1.2345 is stored as 12345.
        /// </summary>
        private const decimal StorageFactor = 10000m;

        /// <summary>
        /// default(Decimal4) equals this too, since a default struct leaves _value at 0m.
        /// </summary>
        public static readonly Decimal4 Zero = new Decimal4(0m);

        private readonly decimal _value;

        /// <summary>
        /// Every value passes through here: 0.00005 becomes 0.0001 and -0.00005 becomes -0.0001.
        /// </summary>
        private Decimal4(decimal value)
        {
            _value = Math.Round(value, 4, MidpointRounding.AwayFromZero);
        }

        #region Conversions

        public static implicit operator decimal(Decimal4 value) => value._value;

        /// <summary>
        /// Explicit because digits may be lost: 3.14159m gives 3.1416. Converting back to decimal
        /// is implicit and exact.
        /// </summary>
        public static explicit operator Decimal4(decimal value) => new Decimal4(value);

        /// <summary>
        /// Exact, since 2 places fit in 4. Decimal2 1.24 prints as 1.2400 under the F4 default.
        /// </summary>
        public static explicit operator Decimal4(Decimal2 value) => new Decimal4((decimal)value);

        /// <summary>
        /// Also exact: Decimal3 1.235 stays 1.235 and prints as 1.2350.
        /// </summary>
        public static explicit operator Decimal4(Decimal3 value) => new Decimal4((decimal)value);

        /// <summary>
        /// At most 4 decimals, so the product is whole: 1.2345 gives 12345. Values outside the long
        /// range throw OverflowException.
        /// </summary>
        public long ToDBStorageType() => (long)(_value * StorageFactor);

        /// <summary>
        /// 12345 / 10000m is exactly 1.2345.
        /// </summary>
        public static Decimal4 FromDBStorageType(long storage) => new Decimal4(storage / StorageFactor);

        /// <summary>
        /// Invariant parsing with NumberStyles.Number: "0.12345" gives 0.1235, the midpoint going
        /// away from zero.
        /// </summary>
        public static Decimal4 ParseInvariant(string text) => new Decimal4(decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture));
        #endregion

        #region Operators

        public static Decimal4 operator +(Decimal4 a, Decimal4 b) => new Decimal4(a._value + b._value);
        public static Decimal4 operator -(Decimal4 a, Decimal4 b) => new Decimal4(a._value - b._value);
        /// <summary>
        /// Results are rounded back: 0.0123 * 0.0123 = 0.00015129 gives 0.0002, and 1 / 7 gives
        /// 0.1429. A Zero divisor throws DivideByZeroException.
        /// </summary>
        public static Decimal4 operator *(Decimal4 a, Decimal4 b) => new Decimal4(a._value * b._value);
        public static Decimal4 operator /(Decimal4 a, Decimal4 b) => new Decimal4(a._value / b._value);
        public static Decimal4 operator -(Decimal4 a) => new Decimal4(-a._value);
        /// <summary>
        /// Compares after rounding, so values built from 0.99996 and 1.00004 are equal at 1.0000.
        /// </summary>
        public static bool operator ==(Decimal4 a, Decimal4 b) => a._value == b._value;
        public static bool operator !=(Decimal4 a, Decimal4 b) => a._value != b._value;
        public static bool operator <(Decimal4 a, Decimal4 b) => a._value < b._value;
        public static bool operator >(Decimal4 a, Decimal4 b) => a._value > b._value;
        public static bool operator <=(Decimal4 a, Decimal4 b) => a._value <= b._value;
        public static bool operator >=(Decimal4 a, Decimal4 b) => a._value >= b._value;

        #endregion

        #region Equality and formatting

        public bool Equals(Decimal4 other) => _value == other._value;

        public override bool Equals(object obj) => obj is Decimal4 other && Equals(other);

        /// <summary>
        /// Equal values hash alike whatever their scale, which keeps this consistent with Equals.
        /// </summary>
        public override int GetHashCode() => _value.GetHashCode();

        public int CompareTo(Decimal4 other) => _value.CompareTo(other._value);

        /// <summary>
        /// A boxed decimal compares by value and null gives 1. Any other type throws
        /// ArgumentException from decimal.CompareTo.
        /// </summary>
        public int CompareTo(object obj) => obj is Decimal4 other ? CompareTo(other) : _value.CompareTo(obj);

        /// <summary>
        /// A null format prints all 4 fractional digits.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => _value.ToString(format ?? "F4", formatProvider);

        public string ToString(IFormatProvider formatProvider) => ToString(null, formatProvider);

        /// <summary>
        /// F4 in the current culture: Zero prints "0.0000" or "0,0000" depending on the culture.
        /// </summary>
        public override string ToString() => ToString(null, null);

        public string ToFullPrecisionString() => ToString(null, CultureInfo.CurrentCulture);

        /// <summary>
        /// 4 fractional digits with '.' whatever the culture.
        /// </summary>
        public string ToInvariantString() => DecimalToStringTools.FastInvariantDecimalToString(_value, 4);

        #endregion
    }

    /// <summary>
    /// Lets TypeDescriptor convert Decimal4 to and from decimal, the numeric types and invariant text.
    /// </summary>
    public class Decimal4Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || sourceType == typeof(decimal) || base.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            destinationType == typeof(decimal) || destinationType == typeof(int) || destinationType == typeof(bool) || base.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The culture argument plays no part; text is read as invariant.
            if (value is string text) return Decimal4.ParseInvariant(text);
            if (value is decimal number) return (Decimal4)number;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be a boxed Decimal4. Any other object fails the unboxing with
            // InvalidCastException.
            var d = (decimal)(Decimal4)value;
            if (destinationType == typeof(decimal)) return d;
            // Truncates toward zero (0.9999 gives 0) and throws OverflowException outside the int
            // range. The bool result is false only for zero.
            if (destinationType == typeof(int)) return (int)d;
            if (destinationType == typeof(bool)) return d != 0m;
            // string comes through the base TypeConverter's CanConvertTo, though the text itself
            // is produced here.
            if (destinationType == typeof(string)) return ((Decimal4)value).ToInvariantString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
