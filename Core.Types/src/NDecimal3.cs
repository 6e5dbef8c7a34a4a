/*
 * Makes a Decimal3 nullable and implements INullable and IFormattable around it. It formats
 * through Decimal3 or the shared decimal-to-text helpers and prints Null when unset. In the
 * database it is stored as a SqlInt64 holding the value times 1000, so 12.345 is kept as 12345 and
 * read back by multiplying by 0.001.
 */
using System;
using System.Data.SqlTypes;

namespace Core.Types
{
	[Serializable]
    public struct NDecimal3 : INullable, IFormattable
    {

        bool hasValue;
        Decimal3 Decimal3Value;

        public NDecimal3(Decimal3 value)
        {
            this.Decimal3Value = value;
            this.hasValue = true;
        }

        public bool IsNull
        {
            get
            {
                return hasValue == false;
            }
        }

        public static implicit operator NDecimal3(Decimal3 value)
        {
            return new NDecimal3(value);
        }

        public static explicit operator Decimal3(NDecimal3 value)
        {
            // Casting a null value throws NullReferenceException rather than a plain Exception.
            if(!value.hasValue)
                throw new NullReferenceException();
            return value.Decimal3Value;
        }

        /// <summary>
        /// Changes only this struct instance; a copy obtained from a property or a readonly field
        /// stays unchanged.
        /// </summary>
        public void SetNull()
        {
            this.hasValue = false;
        }

        public String ToString(string format, IFormatProvider format_provider)
        {
            // Unset prints as Null with a capital N.
            if(!this.hasValue)
                return "Null";
            else
                return Decimal3Value.ToString(format, format_provider);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToFullPrecisionString()
        {
            if(!this.hasValue)
                return "Null";
            else
                return Decimal3Value.ToFullPrecisionString();
        }

        public string ToShortestString()
        {
            if(!this.hasValue)
                return "Null";
            // Whole values print without a fraction, so 4.000 prints as 4; others use three places
            // in the current culture.
            return DecimalToStringTools.DecimalToShortestString(this.Decimal3Value, "{0:F3}");
        }

        public string ToInvariantString()
        {
            if(!this.hasValue)
                return "Null";
            // Three fractional digits with '.' whatever the culture, so 2.5 prints as 2.500.
            return DecimalToStringTools.FastInvariantDecimalToString(this.Decimal3Value, 3);
        }

        public SqlInt64 ToDBStorageType()
        {
            // The 0.001 offset keeps the floor on the intended integer: 12.345 gives 12345.001,
            // which floors to 12345, and -12.345 gives -12344.999, which floors to -12345.
            if(hasValue)
                return (long)Math.Floor((double)((decimal)Decimal3Value * 1000 + 0.001m));
            else
                return SqlInt64.Null;
        }

        public static NDecimal3 FromDBStorageType(SqlInt64 storage)
        {
            if(storage.IsNull)
                return NDecimal3.Null;
            // Scaling back by 0.001m is exact in decimal, so 12345 returns 12.345.
            return (Decimal3)((decimal)(long)storage * 0.001m);
        }

        public static NDecimal3 ParseInvariant(string text)
        {
            // Blank text, or null in any case, gives a null value; any other text is passed
            // untrimmed to Decimal3.ParseInvariant.
            var str = text.Trim().ToLower();
            if(str.Length == 0 || str == "null")
            {
                return new NDecimal3();
            }
            else
                return (NDecimal3)Decimal3.ParseInvariant(text);
        }

        public static NDecimal3 Null => new NDecimal3();
    }
}
