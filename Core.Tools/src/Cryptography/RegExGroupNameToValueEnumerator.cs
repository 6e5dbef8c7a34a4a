/*
 * Walks the named groups of a regex match that matched, giving each group name with its value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Core.Tools.Cryptography
{
    /// <summary>
    /// Callers get the pairs only as a sequence and have no access to the Regex or the Match behind
    /// them.
    /// </summary>
    public interface IRegExGroupNameToValueEnumerator : IEnumerable<KeyValuePair<string, string>>
    {
    }

    internal class RegExGroupNameToValueEnumerator : IRegExGroupNameToValueEnumerator
    {
        private readonly Regex _regex;
        private readonly Match _match;

        /// <summary>
        /// Neither argument is checked here, so a null value only shows up once enumeration starts.
        /// </summary>
        public RegExGroupNameToValueEnumerator(Regex regex, Match match)
        {
            _regex = regex;
            _match = match;
        }

        /// <summary>
        /// Runs lazily and afresh on each enumeration. GetGroupNames also lists "0" for the whole
        /// match and the numbers of any unnamed groups. Groups that took no part are skipped, so
        /// (?&lt;a&gt;x)|(?&lt;b&gt;y) matched on "y" yields ("0","y") and ("b","y").
        /// </summary>
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            foreach (var name in _regex.GetGroupNames())
            {
                var group = _match.Groups[name];
                if (group.Success)
                {
                    yield return new KeyValuePair<string, string>(name, group.Value);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
