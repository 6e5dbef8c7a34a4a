/*
 * Makes a Decimal4 nullable and implements INullable and IFormattable around it. It formats
 * through Decimal4 or the shared decimal-to-text helpers and prints Null when unset. In the
 * database it is stored as a SqlInt64 holding the value times 10000, so 1.2345 is kept as 12345
 * and read back by multiplying by 0.0001.
 */
using System;
using System.Data.SqlTypes;

namespace Core.Types
{
    [Serializable]
    public struct NDecimal4 : INullable, IFormattable
    {
        bool hasValue;
        Decimal4 Decimal4Value;

        public NDecimal4(Decimal4 value)
        {
            this.Decimal4Value = value;
            this.hasValue = true;
        }

        public bool IsNull
        {
            get
            {
                return !this.hasValue;
            }
        }

        public static implicit operator NDecimal4(Decimal4 value)
        {
            return new NDecimal4(value);
        }

        public static explicit operator Decimal4(NDecimal4 value)
        {
            // A null value throws NullReferenceException on this cast, not the plain Exception of
            // the other nullable types.
            if(!value.hasValue)
                throw new NullReferenceException();
            return value.Decimal4Value;
        }

        /// <summary>
        /// Affects only this copy of the struct; setting it through a property result or readonly
        /// field changes nothing visible.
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
                return Decimal4Value.ToString(format, format_provider);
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
                return Decimal4Value.ToFullPrecisionString();
        }

        public string ToShortestString()
        {
            if(!this.hasValue)
                return "Null";
            // Whole values print as integers, so 6.0000 prints as 6; others use four places in the
            // current culture.
            return DecimalToStringTools.DecimalToShortestString(this.Decimal4Value, "{0:F4}");
        }

        public string ToInvariantString()
        {
            if(!this.hasValue)
                return "Null";
            // Pads to four fractional digits with '.', so 1.5 prints as 1.5000.
            return DecimalToStringTools.FastInvariantDecimalToString(this.Decimal4Value, 4);
        }

        public SqlInt64 ToDBStorageType()
        {
            // The 0.0001 offset keeps the floor from dropping a unit: 1.2345 gives 12345.0001,
            // which floors to 12345, and -1.2345 gives -12344.9999, which floors to -12345.
            if(hasValue)
                return (long)Math.Floor((double)((decimal)Decimal4Value * 10000 + 0.0001m));
            else
                return SqlInt64.Null;
        }

        public static NDecimal4 FromDBStorageType(SqlInt64 storage)
        {
            if(storage.IsNull)
                return NDecimal4.Null;
            // Multiplying by 0.0001m is exact in decimal, so 12345 comes back as 1.2345.
            return (Decimal4)((decimal)(long)storage * 0.0001m);
        }

        public static NDecimal4 Null => new NDecimal4();

        public static NDecimal4 ParseInvariant(string text)
        {
            // Blank text, or null in any case, gives a null value; other text goes unchanged to
            // Decimal4.ParseInvariant.
            var str = text.Trim().ToLower();
            if(str.Length == 0 || str == "null")
            {
                return new NDecimal4();
            }
            else
                return (NDecimal4)Decimal4.ParseInvariant(text);
        }
    }
}
