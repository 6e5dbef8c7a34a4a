/*
 * Wraps an int with a has-value flag so a value can be null. It converts implicitly from int and
 * from SqlInt32, where a SQL null maps to Null, and casts explicitly back to int, which throws
 * when null.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace Core.Types
{
    [Serializable]
    public struct NInt32
    {
        bool hasValue;
        int value;

        public NInt32(int value)
        {
            this.value = value;
            this.hasValue = true;
        }

        public bool IsNull
        {
            get
            {
                return !this.hasValue;
            }
        }

        public int Value
        {
            get
            {
                if(!hasValue)
                    throw new Exception(Resources.EnglishResources.GetString("Core.Types.KeyValueNotSet"));
                return this.value;
            }
        }

        public static explicit operator int(NInt32 x)
        {
            return x.Value;
        }

        public static implicit operator NInt32(int value)
        {
            return new NInt32(value);
        }

        public static implicit operator NInt32(SqlInt32 sqlInt32)
        {
            return sqlInt32.IsNull ? NInt32.Null : new NInt32((int)sqlInt32);
        }

        public static NInt32 Null => new NInt32();

        public override string ToString()
        {
            // Invariant digits when set, lower-case null otherwise.
            return this.hasValue ? this.value.ToString(CultureInfo.InvariantCulture) : "null";
        }
    }
}
