/*
 * Matches a text code against a regular expression and, on a match, checks integrity values
 * embedded in the code itself. Named groups whose names begin with "hash" hold an expected value.
 * Their characters are cut out of the code, an optional prefix and suffix are wrapped around the
 * rest, and the UTF-8 bytes are hashed with the algorithm named after "hash" and compared with the
 * embedded value. Match reports one of three outcomes and pushes group values or nulls into
 * bindings given by the caller, combined with bindings given at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Core.Types;

namespace Core.Tools.Cryptography
{
    /// <summary>
    /// Holds no state that changes after construction, so one instance can serve repeated Match
    /// calls.
    /// </summary>
    public sealed class SimpleSecuredRegExCodeVerifier
    {
        /// <summary>
        /// Text placed before the code-minus-hash-groups when hashing; null adds nothing.
        /// </summary>
        [CanBeNull]private readonly string                                   _hashVerificationPrefix;
        [CanBeNull]private readonly string                                   _hashVerificationSuffix;
        [NotNull] private readonly  Regex                                    _regex;
        /// <summary>
        /// Maps each group name, lower-cased with the invariant culture, to its real spelling so
        /// that lookups ignoring case can index match.Groups with the real name.
        /// </summary>
        [NotNull] private readonly  Dictionary<string, string>               _lowerNameToRealGroupName;
        /// <summary>
        /// Bindings applied on every Match call, after the bindings passed to that call.
        /// </summary>
        [CanBeNull]private readonly IEnumerable<Binding>                     _permanentBindings;
        /// <summary>
        /// Marker written over the characters of hash groups so they can be dropped when the hashed
        /// text is built.
        /// </summary>
        private const               char                                     RemoveChar = '\uFFFF';

        /// <summary>
        /// Builds a new compiled Regex from the pattern on each construction.
        /// </summary>
        public SimpleSecuredRegExCodeVerifier([NotNull]                                        string   regex,
                                              [CanBeNull]                                      string   hashVerificationPrefix = null,
                                              [CanBeNull]                                      string   hashVerificationSuffix = null,
                                              [CanBeNull][ItemNotNull]                         IEnumerable<Binding> bindings                = null)
            : this(new Regex(regex, RegexOptions.Compiled), hashVerificationPrefix, hashVerificationSuffix, bindings)
        {}

        public SimpleSecuredRegExCodeVerifier ([NotNull]                   Regex    regex,
                                               [CanBeNull]                 string   hashVerificationPrefix = null,
                                               [CanBeNull]                 string   hashVerificationSuffix = null,
                                               [CanBeNull][ItemNotNull]    IEnumerable<Binding> bindings   = null)
        {
            _hashVerificationPrefix = hashVerificationPrefix;
            _hashVerificationSuffix = hashVerificationSuffix;
            _regex                  = regex;
            _permanentBindings      = bindings;
            // If two group names differ only in case, the later one returned by GetGroupNames
            // overwrites the earlier entry.
            Dictionary<string, string> lowerNameToRealGroupName = new Dictionary<string, string>();
            foreach (string groupName in _regex.GetGroupNames())
            {
                lowerNameToRealGroupName[groupName.ToLower(CultureInfo.InvariantCulture)] = groupName;
            }
            _lowerNameToRealGroupName = lowerNameToRealGroupName;
        }

        [NotNull]
        public MatchResult Match ([NotNull] string code, [NotNull] Action<IBindingBuilder> bindingBuilder)
        {
            // Each call gets a fresh builder, so bindings declared in the callback exist only for
            // this match.
            BindingBuilder builder = new BindingBuilder();
            bindingBuilder(builder);
            return Match(code, builder.Bindings);
        }

        [NotNull]
        public MatchResult Match ([NotNull] string code, [CanBeNull][ItemNotNull] IEnumerable<Binding> bindings = null)
        {
            // allBindings stays null when neither source has bindings, and then no binding step
            // runs at all.
            IEnumerable<Binding> allBindings = null;
            if (bindings != null && _permanentBindings != null)
            {
                // Per-call bindings come first, so their actions run before the permanent ones.
                allBindings = Concat(bindings, _permanentBindings);
            }
            else if (bindings != null || _permanentBindings != null)
            {
                allBindings = bindings ?? _permanentBindings;
            }

            // A null code is matched as an empty string.
            Match match = _regex.Match(code ?? string.Empty);
            if (! match.Success)
            {
                // On a failed match only bindings flagged BindNullOnError are set to null; the
                // others keep whatever their targets held.
                if (allBindings != null)
                {
                    BindNullOnError (allBindings);
                }
                return new MatchResult(MatchResult.DetailedResult.MatchError, _regex, match, _lowerNameToRealGroupName);
            }
            // Only the private hash-mismatch exception is turned into a result; any other
            // exception from hashing or logging reaches the caller.
            try
            {
                VerifyCode (code, match);
            }
            catch (SimpleSecuredRegExCodeVerifierHashVerificationException)
            {
                if (allBindings != null)
                {
                    BindNullOnError (allBindings);
                }
                return new MatchResult(MatchResult.DetailedResult.MatchOkIntegrityVerificationError, _regex, match, _lowerNameToRealGroupName);
            }
            if (allBindings != null)
            {
                // After a successful match and verification, every binding runs once, with either
                // a value or null.
                BindValuesOnSuccess (match, _lowerNameToRealGroupName, allBindings);
            }
            return new MatchResult(MatchResult.DetailedResult.Success, _regex, match, _lowerNameToRealGroupName);
        }

        /// <summary>
        /// Bindings whose group did not take part in the match, or whose name is unknown, receive
        /// null instead of being skipped.
        /// </summary>
        private static void BindValuesOnSuccess ([NotNull] Match match, [NotNull] IDictionary<string, string> lowerNameToRealGroupName, 
                                                 [NotNull] IEnumerable<Binding> bindings)
        {
            foreach (Binding binding in bindings)
            {
                string value;
                if (TryGetGroupValueInternal(match, binding.GroupName, binding.GroupNameMatchIgnoreCase, lowerNameToRealGroupName, out value) )
                {
                    binding.BindAction(value);
                }
                else
                {
                    binding.BindAction(null);
                }
            }
        }

        /// <summary>
        /// For an exact lookup the name indexes match.Groups directly; when case is ignored, the
        /// real name comes from the lower-case map first, and an unknown name leaves group null. A
        /// group that exists but did not capture gives false, so an empty capture is told apart
        /// from no capture.
        /// </summary>
        [ContractAnnotation("=>true,value:notnull; =>false, value:null")]
        private static bool TryGetGroupValueInternal ([NotNull] Match match, [NotNull] string groupName, bool ignoreCase, 
                                                      [NotNull] IDictionary<string, string> lowerNameToRealGroupName, out string value)
        {
            Group group = null;
            if (! ignoreCase)
            {
                group = match.Groups[groupName];
            }
            else
            {
                string realGroupName;
                if (lowerNameToRealGroupName.TryGetValue(groupName.ToLower(CultureInfo.InvariantCulture), out realGroupName))
                {
                    group = match.Groups[realGroupName];
                }
            }
            if (group != null && group.Success)
            {
                value = group.Value;
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Binding order matches the enumeration order of the combined sequence.
        /// </summary>
        private void BindNullOnError ([NotNull] IEnumerable<Binding> bindings)
        {
            foreach (Binding binding in bindings)
            {
                if (binding.BindNullOnError)
                {
                    binding.BindAction(null);
                }
            }
        }

        /// <summary>
        /// Each hash group is checked against the same hashed bytes, so several algorithms can
        /// guard one code. The first mismatch throws and ends the loop.
        /// </summary>
        private void VerifyCode ([NotNull] string code, [NotNull] Match match)
        {
            List<CrcCheck>    crcChecks;
            string            codeForVerification;
            PrepareDataForHashVerification(code, match, out crcChecks, out codeForVerification);
            // The hashed text contains no hash group characters, so the embedded values never hash
            // themselves.
            byte[] bytesToBeHashed = new UTF8Encoding().GetBytes(codeForVerification);
            foreach (CrcCheck crcCheck in crcChecks)
            {
                string hashInCode = crcCheck.Value;
                HashHelper.HashFunction hashFunction;
                if (HashHelper.TryParseHashFunction(crcCheck.Algorithm, out hashFunction))
                {
                    // HashHelper turns the digest into a decimal string as long as the embedded
                    // value, so the embedded value's length sets how many digits are compared, and
                    // the comparison is ordinal.
                    RiseHashVerificationExceptionIfNeeded(HashHelper.ToDecimalStringFromFirst4Bytes(HashHelper.ComputeHash(hashFunction, bytesToBeHashed), hashInCode.Length),
                                                          hashInCode);
                }
                else
                {
                    // An unrecognised algorithm name is logged and skipped, so that group does not
                    // make verification fail; an attached debugger is stopped here.
                    Log.Instance.LogWarning("SimpleSecuredRegExCodeVerifier: Unknown hash function {0}! Cannot verify code integrity!", crcCheck.Algorithm);
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
            }
        }

        /// <summary>
        /// Example: prefix "P", suffix "S", code "AB12" with a hash group covering "12" at index 2
        /// gives the hashed text "PABS", and a check whose algorithm is the group name minus its
        /// first four characters.
        /// </summary>
        private void PrepareDataForHashVerification ([NotNull]  string code, [NotNull] Match match,
                                                     [NotNull]  out List<CrcCheck> crcChecks,
                                                     [NotNull]  out string         codeForVerification)
        {
            crcChecks = new List<CrcCheck>();
            char[] codeAsChars = code.ToCharArray();
            // Starts at 1 to skip group 0, the whole match, whose name never starts with "hash".
            for (int n = 1; n <= match.Groups.Count; n++)
            {
                Group    group    = match.Groups[n];
                string   groupName = _regex.GroupNameFromNumber(n);
                // Any group whose name starts with "hash" in any letter case counts as a check, so
                // "HashX" yields the algorithm "X".
                if (groupName.StartsWith("hash", StringComparison.InvariantCultureIgnoreCase))
                {
                    crcChecks.Add(new CrcCheck(groupName.Substring(4),
                                               group.Value));
                    // Index and Length are positions in the original code, which match codeAsChars
                    // one to one.
                    for (int i = group.Index; i < group.Index + group.Length; i++)
                    {
                        codeAsChars[i] = RemoveChar;
                    }
                }
            }
            StringBuilder data = new StringBuilder(code.Length + 100);
            if (_hashVerificationPrefix != null)
            {
                data.Append(_hashVerificationPrefix);
            }
            // Any character in the input that already equals the marker is dropped from the hashed
            // text as well.
            foreach (char curChar in codeAsChars)
            {
                if (curChar != RemoveChar)
                {
                    data.Append(curChar);
                }
            }
            if (_hashVerificationSuffix != null)
            {
                data.Append(_hashVerificationSuffix);
            }
            codeForVerification = data.ToString();
        }

        /// <summary>
        /// The exception carries both strings, but Match catches it and keeps only the outcome.
        /// </summary>
        private static void RiseHashVerificationExceptionIfNeeded ([NotNull] string computedHash, [NotNull] string hashInCode)
        {
            if (String.CompareOrdinal(computedHash, hashInCode) != 0)
            {
                throw new SimpleSecuredRegExCodeVerifierHashVerificationException(computedHash, hashInCode);
            }
        }

        /// <summary>
        /// Yields lazily, so both sequences are walked each time the result is enumerated.
        /// </summary>
        private static IEnumerable<T> Concat<T> (IEnumerable<T> a, IEnumerable<T> b)
        {
            foreach (T element in a)
            {
                yield return element;
            }
            foreach (T element in b)
            {
                yield return element;
            }
        }

        /// <summary>
        /// Keeps the Match even when matching or verification failed, so callers can inspect it,
        /// but the value lookups answer only for a full success.
        /// </summary>
        public sealed class MatchResult
        {
            [NotNull]private readonly Dictionary<string, string> _lowerNameToRealGroupName;
            [NotNull]private readonly Regex                      _regex;

            public enum DetailedResult
            {
                Success = 0,
                MatchError = 1,
                MatchOkIntegrityVerificationError = 2
            }

            /// <summary>
            /// True only when the code matched and every known hash check passed.
            /// </summary>
            public bool Success
            {
                get
                {
                    return Result == DetailedResult.Success;
                }
            }

            public bool MatchError
            {
                get
                {
                    return Result == DetailedResult.MatchError;
                }
            }

            /// <summary>
            /// The regex matched but a hash group's value differed from the computed one.
            /// </summary>
            public bool IntegrityVerificationError
            {
                get
                {
                    return Result == DetailedResult.MatchOkIntegrityVerificationError;
                }
            }

            public DetailedResult Result { get; private set; }

            [NotNull]
            public Match Match { get; private set; }

            /// <summary>
            /// Returns false for both failure outcomes, even though a verification failure still
            /// has a successful Match underneath.
            /// </summary>
            [ContractAnnotation ("=>true,result:notnull; =>false, result:null")]
            public bool TryGetGroupValue ([NotNull] string groupName, out string result)
            {
                if (! Success)
                {
                    result = null;
                    return false;
                }
                return SimpleSecuredRegExCodeVerifier.TryGetGroupValueInternal (Match, groupName, false, _lowerNameToRealGroupName, out result);
            }

            [ContractAnnotation ("=>true,result:notnull; =>false, result:null")]
            public bool TryGetGroupValueIgnoreCase ([NotNull] string groupName, out string result)
            {
                if (! Success)
                {
                    result = null;
                    return false;
                }
                return SimpleSecuredRegExCodeVerifier.TryGetGroupValueInternal (Match, groupName, true, _lowerNameToRealGroupName, out result);
            }

            /// <summary>
            /// Unlike the TryGet methods, this does not look at Success and works on whatever Match
            /// is held.
            /// </summary>
            [NotNull]
            public IRegExGroupNameToValueEnumerator EnumerateGroupWithMatchingValues()
            {
                return new RegExGroupNameToValueEnumerator(_regex, Match);
            }

            /// <summary>
            /// Internal so that only the verifier builds results, sharing its own lower-case map.
            /// </summary>
            internal MatchResult (DetailedResult result, Regex regex, [NotNull] Match match, [NotNull] Dictionary<string, string> lowerNameToRealGroupName)
            {
                Result                = result;
                Match                 = match;
                _regex                = regex;
                _lowerNameToRealGroupName = lowerNameToRealGroupName;
            }
        }

        /// <summary>
        /// Fluent: each Bind returns the same builder so calls can be chained inside the Match
        /// callback.
        /// </summary>
        public interface IBindingBuilder
        {
            [NotNull]
            IBindingBuilder Bind(
                [NotNull]                    string     groupName,
                [NotNull][InstantHandle]     Action<string>     bindAction,
                                             bool       bindNullOnError           = false,
                                             bool       groupNameMatchIgnoreCase  = false);
        }

        /// <summary>
        /// groupNameMatchIgnoreCase selects the lower-case map lookup; bindNullOnError decides
        /// whether the action also runs with null on a failed match or failed verification.
        /// </summary>
        public class Binding
        {
            public Binding ([NotNull] string groupName, [NotNull] Action<string> bindAction,
                            bool bindNullOnError = false, bool groupNameMatchIgnoreCase = false)
            {
                GroupName               = groupName;
                BindAction              = bindAction;
                BindNullOnError         = bindNullOnError;
                GroupNameMatchIgnoreCase = groupNameMatchIgnoreCase;
            }

            [NotNull]
            public string GroupName { get; private set; }

            [NotNull]
            public Action<string> BindAction { get; private set; }

            public bool BindNullOnError { get; private set; }

            public bool GroupNameMatchIgnoreCase { get; private set; }
        }

        /// <summary>
        /// Algorithm is the group name after its four-letter prefix; Value is the text the group
        /// captured.
        /// </summary>
        private class CrcCheck
        {
            public CrcCheck ([NotNull] string algorithm, [NotNull] string value)
            {
                Algorithm = algorithm;
                Value     = value;
            }

            [NotNull]
            public string Algorithm { get; private set; }

            [NotNull]
            public string Value { get; private set; }
        }

        /// <summary>
        /// Private, so it never leaves Match; it only signals a mismatch to Match.
        /// </summary>
        private class SimpleSecuredRegExCodeVerifierHashVerificationException : Exception
        {
            public SimpleSecuredRegExCodeVerifierHashVerificationException (String computedHash, String hashInCode)
                : base("Invalid hash code!")
            {
                ComputedHash = computedHash;
                HashInCode   = hashInCode;
            }

            public String ComputedHash { get; private set; }

            public String HashInCode { get; private set; }
        }

        private class BindingBuilder : IBindingBuilder
        {
            [NotNull]
            [ItemNotNull]
            private readonly List<Binding> _bindings = new List<Binding>();

            /// <summary>
            /// Bindings are kept in the order Bind is called, which is the order their actions run.
            /// </summary>
            public IBindingBuilder Bind(string groupName, Action<string> bindAction, bool bindNullOnError = false, bool groupNameMatchIgnoreCase = false)
            {
                _bindings.Add(new Binding(groupName, bindAction, bindNullOnError, groupNameMatchIgnoreCase));
                return this;
            }

            /// <summary>
            /// Exposes the builder's own list, which Match then combines with the permanent
            /// bindings.
            /// </summary>
            internal IEnumerable<Binding> Bindings
            {
                get
                {
                    return _bindings;
                }
            }
        }
    }
}
