using System;

namespace Core.Reflection.Helpers {
    public class NullableDecimalHelper {
        /// <summary>
        /// Parses a string supporting the creation of nullable decimal2
        /// </summary>
        /// <param name="text">String</param>
        /// <returns>If text is empty or "null", returns null</returns>
        public static Core.Types.Decimal2? ParseNullableDecimal2(string text) {
            // Null or empty text gives null without trimming.
            if (String.IsNullOrEmpty(text)) {
                return null;
            }

            var temp = text.Trim().ToLower();
            // The trimmed text is only used for the null check. The original text is passed to
            // ParseInvariant.
            return (temp.Length == 0 || temp == "null"
            ? (Core.Types.Decimal2?)null
            : Core.Types.Decimal2.ParseInvariant(text));
        }

        /// <summary>
        /// Parses a string supporting the creation of nullable decimal3
        /// </summary>
        /// <param name="text">String</param>
        /// <returns>If text is empty or "null", returns null</returns>
        public static Core.Types.Decimal3? ParseNullableDecimal3(string text) {
            if (String.IsNullOrEmpty(text)) {
                return null;
            }

            var temp = text.Trim().ToLower();
            return (temp.Length == 0 || temp == "null"
            ? (Core.Types.Decimal3?)null
            : Core.Types.Decimal3.ParseInvariant(text));
        }

        /// <summary>
        /// Parses a string supporting the creation of nullable decimal4
        /// </summary>
        /// <param name="text">String</param>
        /// <returns>If text is empty or "null", returns null</returns>
        public static Core.Types.Decimal4? ParseNullableDecimal4(string text) {
            if (String.IsNullOrEmpty(text)) {
                return null;
            }

            var temp = text.Trim().ToLower();
            return (temp.Length == 0 || temp == "null"
            ? (Core.Types.Decimal4?)null
            : Core.Types.Decimal4.ParseInvariant(text));
        }
    }
}
