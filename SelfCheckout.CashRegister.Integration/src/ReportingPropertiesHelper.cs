/*
 * Reads typed values from an optional string dictionary; a null dictionary, missing key or
 * unparsable text yields null or the caller's default instead of throwing.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.CashRegister.Integration
{
    internal static class ReportingPropertiesHelper
    {
        [CanBeNull]
        public static string GetString([CanBeNull] IReadOnlyDictionary<string, string> dict, [NotNull] string key)
            => dict != null && dict.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// Enum.TryParse also accepts numeric text such as "42", so Enum.IsDefined makes values
        /// matching no declared member fall back to defaultValue.
        /// </summary>
        public static TEnum GetEnumOrDefault<TEnum>(
            [CanBeNull] IReadOnlyDictionary<string, string> dict, [NotNull] string key, TEnum defaultValue) where TEnum : struct
            => dict != null && dict.TryGetValue(key, out var value) && Enum.TryParse<TEnum>(value, out var result) &&
               Enum.IsDefined(typeof(TEnum), result)
                ? result
                : defaultValue;

        /// <summary>
        /// Text outside the int range fails int.TryParse and returns defaultValue.
        /// </summary>
        public static int GetIntOrDefault([CanBeNull] IReadOnlyDictionary<string, string> dict, [NotNull] string key, int defaultValue)
            => dict != null && dict.TryGetValue(key, out var value) && int.TryParse(value, out var result) ? result : defaultValue;
    }
}
