/*
 * Makes a Decimal2 nullable and implements INullable and IFormattable around it. It formats
 * through Decimal2 or the shared decimal-to-text helpers and prints Null when unset. In the
 * database it is stored as a SqlInt64 holding the value times 100, so 12.34 is kept as 1234 and
 * read back by multiplying by 0.01.
 */
using System;
using System.Data.SqlTypes;
using Core.Resources;

namespace Core.Types
{
    [Serializable]
    public struct NDecimal2 : INullable, IFormattable
    {
        bool hasValue;
        Decimal2 Decimal2Value;

        public NDecimal2(Decimal2 value)
        {
            this.Decimal2Value = value;
            this.hasValue = true;
        }

        public bool IsNull
        {
            get
            {
                return !this.hasValue;
            }
        }

        public static implicit operator NDecimal2(Decimal2 value)
        {
            return new NDecimal2(value);
        }

        public static explicit operator Decimal2(NDecimal2 value)
        {
            // Casting a null value throws NullReferenceException, not the plain Exception that the
            // ID, date and int types throw.
            if(!value.hasValue)
                throw new NullReferenceException();
            return value.Decimal2Value;
        }

        /// <summary>
        /// Mutates this struct only; calling it on a copy, such as a property result, leaves the
        /// original unchanged.
        /// </summary>
        public void SetNull()
        {
            this.hasValue = false;
        }

        public String ToString(string format, IFormatProvider format_provider)
        {
            // Null prints as Null with a capital N, unlike the lower-case null of IDClass and
            // NInt32.
            if(!this.hasValue)
                return "Null";
            else
                return Decimal2Value.ToString(format, format_provider);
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
                return Decimal2Value.ToFullPrecisionString();
        }

        public string ToShortestString()
        {
            if(!this.hasValue)
                return "Null";
            // Whole values drop the fraction, so 5.00 prints as 5; other values use two places in
            // the current culture.
            return DecimalToStringTools.DecimalToShortestString(this.Decimal2Value, "{0:F2}");
        }

        public string ToInvariantString()
        {
            if(!this.hasValue)
                return "Null";
            // Always gives two fractional digits with a '.' separator, so 3 prints as 3.00.
            return DecimalToStringTools.FastInvariantDecimalToString(this.Decimal2Value, 2);
        }

        public SqlInt64 ToDBStorageType()
        {
            // Adding 0.01 before flooring keeps the floor from dropping a unit if the double lands
            // a hair below the whole number: 12.34 gives 1234.01 and floors to 1234, and -12.34
            // gives -1233.99 and floors to -1234.
            if(hasValue)
                return (long)Math.Floor((double)((decimal)Decimal2Value * 100 + 0.01m));
            else
                return SqlInt64.Null;
        }

        public static NDecimal2 FromDBStorageType(SqlInt64 storage)
        {
            if(storage.IsNull)
                return NDecimal2.Null;
            // Decimal multiplication by 0.01m is exact, so 1234 comes back as 12.34.
            return (Decimal2)((decimal)(long)storage * 0.01m);
        }

        public static NDecimal2 Null => new NDecimal2();

        public static NDecimal2 ParseInvariant(string text)
        {
            // Blank text, or null in any case, gives a null value; other text goes unchanged to
            // Decimal2.ParseInvariant.
            var str = text.Trim().ToLower();
            if(str.Length == 0 || str == "null")
            {
                return new NDecimal2();
            }
            else
                return (NDecimal2)Decimal2.ParseInvariant(text);
        }
    }
}
