/*
 * Text of a nullable fixed-scale decimal, with the text to use when there is no value.
 */
namespace Core.Types
{
    public static class NullableDecimalExtensions
    {
        public static string ToFullPrecisionString(this Decimal2? value, string nullText) => value.HasValue ? value.Value.ToFullPrecisionString() : nullText;

        public static string ToFullPrecisionString(this Decimal3? value, string nullText) => value.HasValue ? value.Value.ToFullPrecisionString() : nullText;

        public static string ToFullPrecisionString(this Decimal4? value, string nullText) => value.HasValue ? value.Value.ToFullPrecisionString() : nullText;
    }
}
