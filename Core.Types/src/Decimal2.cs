/*
 * A decimal kept at exactly 2 fractional digits: every value that enters is rounded to 2
 * places (midpoints away from zero). In the database it is stored as a long holding the value
 * times 100, the same storage as NDecimal2. Arithmetic between two Decimal2 values gives a
 * Decimal2; mixed with decimal it goes through the implicit conversion to decimal.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Core.Types
{
    [Serializable]
    [TypeConverter(typeof(Decimal2Converter))]
    public struct Decimal2 : IFormattable, IComparable, IComparable<Decimal2>, IEquatable<Decimal2>
    {
        /// <summary>
        /// Scale between the stored decimal and the long database form: 12.35 is stored as 1235.
        /// </summary>
        private const decimal StorageFactor = 100m;

        /// <summary>
        /// Also equal to default(Decimal2), because a default struct skips the constructor and
        /// leaves _value at 0m.
        /// </summary>
        public static readonly Decimal2 Zero = new Decimal2(0m);

        public static readonly Decimal2 Const_100 = new Decimal2(100m);

        private readonly decimal _value;

        /// <summary>
        /// Every value passes through here, so the 2-place rule holds for each instance: 1.005
        /// becomes 1.01 and -1.005 becomes -1.01, where banker's rounding would give 1.00.
        /// </summary>
        private Decimal2(decimal value)
        {
            _value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        #region Conversions

        public static implicit operator decimal(Decimal2 value) => value._value;

        /// <summary>
        /// Explicit because digits can be lost: 2.345m becomes 2.35. Going back to decimal is
        /// implicit and exact.
        /// </summary>
        public static explicit operator Decimal2(decimal value) => new Decimal2(value);

        public static explicit operator Decimal2(Decimal3 value) => new Decimal2((decimal)value);

        /// <summary>
        /// Rounds once from the source's digits: Decimal4 1.0049 gives 1.00, not the 1.01 that
        /// rounding to 3 and then 2 places would give.
        /// </summary>
        public static explicit operator Decimal2(Decimal4 value) => new Decimal2((decimal)value);

        /// <summary>
        /// _value has at most 2 decimals, so the product is whole and the cast drops nothing. A
        /// value outside the long range throws OverflowException.
        /// </summary>
        public long ToDBStorageType() => (long)(_value * StorageFactor);

        /// <summary>
        /// Decimal division is exact here: 1235 / 100m is 12.35, so the rounding in the constructor
        /// changes nothing.
        /// </summary>
        public static Decimal2 FromDBStorageType(long storage) => new Decimal2(storage / StorageFactor);

        /// <summary>
        /// Ignores the current culture. NumberStyles.Number allows a sign, surrounding spaces and
        /// ',' group separators but no exponent, so "1,234.565" gives 1234.57.
        /// </summary>
        public static Decimal2 ParseInvariant(string text) => new Decimal2(decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture));
        #endregion

        #region Operators

        public static Decimal2 operator +(Decimal2 a, Decimal2 b) => new Decimal2(a._value + b._value);
        public static Decimal2 operator -(Decimal2 a, Decimal2 b) => new Decimal2(a._value - b._value);
        /// <summary>
        /// Each result is rounded again: 1.25 * 1.25 is 1.5625 and yields 1.56, and 1 / 3 yields
        /// 0.33. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static Decimal2 operator *(Decimal2 a, Decimal2 b) => new Decimal2(a._value * b._value);
        public static Decimal2 operator /(Decimal2 a, Decimal2 b) => new Decimal2(a._value / b._value);
        public static Decimal2 operator -(Decimal2 a) => new Decimal2(-a._value);
        /// <summary>
        /// Compares the rounded values, so Decimal2 values built from 1.004 and 0.996 are equal,
        /// both being 1.00.
        /// </summary>
        public static bool operator ==(Decimal2 a, Decimal2 b) => a._value == b._value;
        public static bool operator !=(Decimal2 a, Decimal2 b) => a._value != b._value;
        public static bool operator <(Decimal2 a, Decimal2 b) => a._value < b._value;
        public static bool operator >(Decimal2 a, Decimal2 b) => a._value > b._value;
        public static bool operator <=(Decimal2 a, Decimal2 b) => a._value <= b._value;
        public static bool operator >=(Decimal2 a, Decimal2 b) => a._value >= b._value;

        #endregion

        #region Equality and formatting

        public bool Equals(Decimal2 other) => _value == other._value;

        public override bool Equals(object obj) => obj is Decimal2 other && Equals(other);

        /// <summary>
        /// decimal gives equal hashes for equal values whatever their scale, so 1.5 and 1.50 hash
        /// alike, which keeps this in step with Equals.
        /// </summary>
        public override int GetHashCode() => _value.GetHashCode();

        public int CompareTo(Decimal2 other) => _value.CompareTo(other._value);

        /// <summary>
        /// A boxed decimal is compared by value, and null counts as smaller (the result is 1). Any
        /// other type makes decimal.CompareTo throw ArgumentException.
        /// </summary>
        public int CompareTo(object obj) => obj is Decimal2 other ? CompareTo(other) : _value.CompareTo(obj);

        /// <summary>
        /// A null format prints all 2 fractional digits.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => _value.ToString(format ?? "F2", formatProvider);

        public string ToString(IFormatProvider formatProvider) => ToString(null, formatProvider);

        /// <summary>
        /// With a null provider the current culture formats the number, so this gives the same text
        /// as ToFullPrecisionString, for example "12,30" under a culture that uses a comma.
        /// </summary>
        public override string ToString() => ToString(null, null);

        public string ToFullPrecisionString() => ToString(null, CultureInfo.CurrentCulture);

        /// <summary>
        /// 2 fractional digits with '.' whatever the culture.
        /// </summary>
        public string ToInvariantString() => DecimalToStringTools.FastInvariantDecimalToString(_value, 2);

        #endregion
    }

    /// <summary>
    /// Lets TypeDescriptor convert Decimal2 to and from decimal, the numeric types and invariant text.
    /// </summary>
    public class Decimal2Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || sourceType == typeof(decimal) || base.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            destinationType == typeof(decimal) || destinationType == typeof(int) || destinationType == typeof(bool) || base.CanConvertTo(context, destinationType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text is always read as invariant, whatever culture the caller passes.
            if (value is string text) return Decimal2.ParseInvariant(text);
            if (value is decimal number) return (Decimal2)number;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be a boxed Decimal2. Unboxing anything else throws InvalidCastException.
            var d = (decimal)(Decimal2)value;
            if (destinationType == typeof(decimal)) return d;
            // Truncates toward zero (2.99 gives 2, -2.99 gives -2) and throws OverflowException
            // outside the int range. The bool result is true for any non-zero value.
            if (destinationType == typeof(int)) return (int)d;
            if (destinationType == typeof(bool)) return d != 0m;
            // string is absent from CanConvertTo because the base TypeConverter already reports it
            // as a target.
            if (destinationType == typeof(string)) return ((Decimal2)value).ToInvariantString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
