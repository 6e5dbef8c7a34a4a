/*
 * Stores translated strings by culture and key and looks them up by exact culture match, falling
 * back to the key itself. ResouceKey supplies the value equality and hashing that the dictionary
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelfCheckout.Engine.Localization
{
    public class ResManager : IResManager
    {
        private readonly Dictionary<ResouceKey, string> strings = new Dictionary<ResouceKey, string>();

        public void AddString(string value, string key, CultureInfo cultureInfo)
        {
            // A repeated culture and key overwrites the earlier string.
            strings[new ResouceKey(cultureInfo,key)]= value;
        }

        public string GetString(string key, CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException("key");
            }

            var resKey = new ResouceKey(culture,key);

            string resource;
            if (strings.TryGetValue(resKey, out resource))
            {
                return resource;
            }

            // A miss returns the key, so an untranslated key shows as its own name; there is no
            // fallback to a parent culture.
            return key;
        }

        public IEnumerable<CultureInfo> GetAvailableCultures()
        {
            // Yields the distinct cultures that have at least one string; the query is deferred,
            // so it reflects the dictionary at the time it is enumerated.
            return strings?.Keys?.Select(x=>x?.Culture).Where(y=>y!=null)?.Distinct();
        }
    }

    public class ResouceKey
    {
        public ResouceKey(CultureInfo cultureInfo, string key)
        {
            Culture = cultureInfo;
            Key = key;
        }

        public CultureInfo Culture { get; }
        public string Key { get; }

        public override int GetHashCode()
        {
            // Combines the hashes of both fields, and unchecked lets the multiplication wrap on
            // overflow; equal keys hash equally because Equals compares the same two fields.
            unchecked
            {
                return ((
                            11443*10091)
                        + Key.GetHashCode())*10091
                       + Culture.GetHashCode();
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var other = obj as ResouceKey;
            if (other == null)
            {
                return false;
            }

            // Key is compared ordinally, and the cultures are compared with CultureInfo.Equals.
            return other.Key == Key && other.Culture.Equals(Culture);
        }
    }
}
