/*
 * Wraps a DateTime with a flag so a date can be null, as default construction and the Null
 * property give. Values come in implicitly from DateTime or from SqlDateTime, where a SQL null
 * becomes a null NDateTime. They go out through Value or the explicit cast, both of which throw
 * when null.
 */
using System;
using System.Data.SqlTypes;
using System.Text;
using Core.Resources;

namespace Core.Types
{
    [Serializable]
    public struct NDateTime
    {
        bool hasValue;
        DateTime dateTime;

        public NDateTime(DateTime dateTime)
        {
            this.dateTime = dateTime;
            this.hasValue = true;
        }

        public bool IsNull
        {
            get
            {
                return !this.hasValue;
            }
        }

        public DateTime Value
        {
            get
            {
                // Throws a plain Exception with a message looked up by resource key.
                if(!hasValue)
                    throw new Exception(EnglishResources.GetString(@"Core.Types.KeyValueNotSet"));
                return this.dateTime;
            }
        }

        public static explicit operator DateTime(NDateTime x)
        {
            return x.Value;
        }

        public static implicit operator NDateTime(DateTime value)
        {
            return new NDateTime(value);
        }

        public static implicit operator NDateTime(SqlDateTime sqlDateTime)
        {
            if(sqlDateTime.IsNull)
                return NDateTime.Null;
            else
                return new NDateTime((DateTime)sqlDateTime);
        }

        public static NDateTime Null
        {
            get
            {
                return new NDateTime();
            }
        }

        public override string ToString()
        {
            // Uses the current culture's default date format; a null date prints as lower-case
            // null.
            if(this.hasValue)
                return this.dateTime.ToString();
            else
                return "null";
        }

        public static int Compare(NDateTime date1, NDateTime date2)
        {
            // Nulls sort before every date and equal each other, so Compare(Null, someDate)
            // returns -1.
            if(date1.IsNull  && date2.IsNull)
                return 0;
            else if(date1.IsNull  && !date2.IsNull)
                return -1;
            else if(!date1.IsNull  && date2.IsNull)
                return 1;
            
            return DateTime.Compare(date1.Value, date2.Value);
        }
    }
}
