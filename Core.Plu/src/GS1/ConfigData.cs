/*
 * Holds the GS1 parsing rules: section handlers keyed by AI, fixed-length prefixes, and validators
 * run after a code is fully parsed. The registerers fill it and the Parser reads it, probing
 * prefixes from length 2 up to MaxRegisteredPrefixLength.
 */
using System.Collections.Generic;
using Core.Plu.GS1.Configuration;

namespace Core.Plu.GS1
{
    internal class ConfigData
    {
        /// <summary>
        /// Starts at 2 and grows to the longest AI or prefix registered; registering a
        /// four-character AI raises it to 4.
        /// </summary>
        private int maxRegisteredPrefixLength = 2;
        readonly IDictionary<string, ISectionHandler> knownAis = new Dictionary<string, ISectionHandler>();
        readonly IDictionary<string, int> fixedLengthPrefixes = new Dictionary<string, int>();
        readonly IList<System.Func<CodeContext, bool>> validators = new List<System.Func<CodeContext, bool>>();

        public int MaxRegisteredPrefixLength
        {
            get { return maxRegisteredPrefixLength; }
            set { maxRegisteredPrefixLength = value; }
        }

        public void AddKnownAiHandler(string ai, ISectionHandler handler)
        {
            // Registering the same AI again replaces the earlier handler.
            knownAis[ai] = handler;
            if(ai.Length > maxRegisteredPrefixLength) maxRegisteredPrefixLength = ai.Length;
        }

        public bool TryGetKnownAiHandler(string ai, out ISectionHandler handler)
        {
            return knownAis.TryGetValue(ai, out handler);
        }

        public void AddFixedLengthPrefix(string prefix, int length)
        {
            fixedLengthPrefixes[prefix] = length;
            if (prefix.Length > maxRegisteredPrefixLength) maxRegisteredPrefixLength = prefix.Length;
        }

        public bool TryGetFixedLengthPrefix(string prefix, out int length)
        {
            return fixedLengthPrefixes.TryGetValue(prefix, out length);
        }

        /// <summary>
        /// Runs validators in registration order and stops at the first false; with none
        /// registered, every code is valid.
        /// </summary>
        public bool Validate(CodeContext context)
        {
            foreach (var validator in validators)
                if (!validator(context)) return false;
            return true;
        }

        public void AddValidator(System.Func<CodeContext, bool> validate)
        {
            validators.Add(validate);
        }
    }
}
