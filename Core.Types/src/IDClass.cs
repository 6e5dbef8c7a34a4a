/*
 * Holds a database ID together with a flag for whether it has been assigned, so default
 * construction gives an unset ID with key 0. Equality, hashing, ToString and Parse all treat unset
 * as a distinct value, equal only to other unset IDs. ToString and Parse round-trip that value
 * through the text null.
 */
using System;
using System.Globalization;
using Core.Resources;

namespace Core.Types
{
	/// <summary>
	/// The IDClass stores database IDs along with the knowledge of whether 
    /// the ID has been set yet.  This should be used in stead of nullable int (int?)
	/// </summary>
    [Serializable]
    public struct IDClass
    {
        /// <summary>
        /// False for default(IDClass); only the int constructor sets it to true.
        /// </summary>
        private bool _isSet;
        private int _key;

        /// <summary>
        /// Constructs an instance of IDClass with a valid key.
        /// </summary>
        /// <param name="val">The ID</param>
        public IDClass(int val)
        {
            _isSet = true;
            _key = val;
        }

        /// <summary>
        /// Read-only property specifies whether the ID has been set.
        /// </summary>
        public bool IsSet
        {
            get
            {
                return this._isSet;
            }

        }

        /// <summary>
        /// Read-only property if the key has been assigned and throws an exception if not.
        /// </summary>
        public int Value
        {
            get
            {
                // Reading an unset ID throws a plain Exception whose message is looked up by
                // resource key, so check IsSet first.
                if(!this._isSet)
                    throw new Exception(EnglishResources.GetString("Core.Types.KeyValueNotSet"));
                return this._key;
            }

        }

        public static bool operator==(IDClass value1, IDClass value2)
        {
            if(!value1.IsSet && !value2.IsSet) // The ID's are equal because they both aren't set.
                return true;
            if(!value1.IsSet || !value2.IsSet) // One ID is set but not both so quick not equal.
                return false;
            return value1.Value == value2.Value;
        }

        public static bool operator!=(IDClass value1, IDClass value2)
        {
            return !(value1 == value2);
        }

        public override bool Equals(object value2)
        {
            if(!(value2 is IDClass)) 
                return false;

            return this == ((IDClass)value2);
        }

        public override int GetHashCode()
        {
            // An unset ID keeps key 0 from default construction, so all unset IDs hash alike,
            // which matches the equality above.
            return (_isSet.GetHashCode() ^ _key.GetHashCode());
        }

        public override string ToString()
        {
            if(!_isSet)
                return "null";
            else
                return _key.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Numeric text goes to Int32.Parse with the invariant culture, which throws on non-numeric
        /// or out-of-range input.
        /// </summary>
        public static IDClass Parse(String text)
        {
            // Trimming and lower-casing serve only the null check: blank text, or null in any
            // case, gives an unset ID.
            var str = text.Trim().ToLower();
            if(str.Length == 0 || str == "null")
            {
                return new IDClass();
            }
            else
              return new IDClass(Int32.Parse(text, CultureInfo.InvariantCulture));
        }
    }
}
