/*
 * Copies a command's named parameters into a dictionary once, at construction. Every lookup goes
 * through TryGet, and GetOrDefault and GetOrNull are built on it.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.Collections
{
    /// <summary>
    /// The named parameters of a command; a later parameter with the same name wins.
    /// </summary>
    public class ParameterCollection
    {
        [NotNull] readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        public ParameterCollection([CanBeNull] IEnumerable<KeyValuePair<string, string>> parameters)
        {
            // A null sequence simply leaves the collection empty.
            if (parameters != null)
            {
                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    // Indexer assignment rather than Add, so a repeated name overwrites instead of
                    // throwing: a=1 then a=2 leaves a=2.
                    _parameters[parameter.Key] = parameter.Value;
                }
            }
        }

        /// <summary>
        /// Names match case-sensitively, using the default string comparer.
        /// </summary>
        public bool TryGet([NotNull] string name, out string value)
            => _parameters.TryGetValue(name, out value);

        [CanBeNull]
        public string GetOrNull([NotNull] string name)
            => GetOrDefault(name, null);

        public string GetOrDefault([NotNull] string name, string defaultValue)
            => TryGet(name, out string value) ? value : defaultValue;
    }
}
