/*
 * The English message table of the Core libraries: GetString looks a message up by its key and
 * formats it with the arguments. An unknown key comes back as the key itself.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Core.Resources
{
    public static class EnglishResources
    {
        /// <summary>
        /// Keys are dotted names, matched case-sensitively. Texts with {0} and {1} are templates
        /// for GetString's arguments.
        /// </summary>
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>
        {
            { "Core.Multithreading.AbandonedQueue", "The queue has been abandoned." },
            { "Core.Multithreading.TimeChangeDetected", "System time change detected: {0} -> {1}." },
            { "Core.Types.KeyValueNotSet", "Key value is not set." },
            { "Core.Plu.CannotCastCharToInt", "Cannot cast character '{0}' to a digit." },
            { "Core.Plu.CannotCastIntToChar", "Cannot cast number {0} to a digit character." },
            { "Core.Plu.DefaultWeightMaskMustBeUnique", "Only one default weight mask can be defined." },
            { "Core.Plu.DefaultWeightPluMatchError", "The PLU does not match the default weight mask." },
            { "Core.Plu.PluFeatureNotSet", "PLU feature is not set." },
            { "Core.Plu.PluHasNoValue", "PLU has no value." },
            { "Core.Plu.PluHasNoWeight", "PLU has no weight." },
            { "Core.Plu.PriorityMustBeUnique", "Mask priority must be unique." },
            { "Core.Plu.TypeNotSet", "PLU type is not set." },
        };

        public static string GetString(string key, params object[] args)
        {
            string text;
            // An unknown key comes back unchanged, and its arguments are ignored.
            if (!Strings.TryGetValue(key, out text))
            {
                return key;
            }
            // With no arguments the text is returned raw, so "{0}" stays as written. Otherwise it
            // is formatted with the invariant culture: for example,
            // ("Core.Plu.CannotCastIntToChar", 12) gives "Cannot cast number 12 to a digit
            // character.", and decimals use '.'.
            return args == null || args.Length == 0 ? text : string.Format(CultureInfo.InvariantCulture, text, args);
        }
    }
}
