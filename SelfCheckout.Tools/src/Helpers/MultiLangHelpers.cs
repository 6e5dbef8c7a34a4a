/*
 * Serializes a multi-language message through JsonMultiLangStringFactory using a fixed set of
 * cultures.
 */
namespace SelfCheckout.Tools.Helpers
{
    using System.Globalization;
    using Core.Resources;

    public static class MultiLangHelpers
    {
        /// <summary>
        /// These five cultures are passed to the factory on every call, so adding a language means
        /// adding it here.
        /// </summary>
        private static readonly CultureInfo[] JsonMultiLangCultures = 
        {
            new CultureInfo("pl-PL"),
            new CultureInfo("en-US"),
            new CultureInfo("pt-PT"),
            new CultureInfo("de-DE"),
            new CultureInfo("uk-UA")
        };

        public static string SerializeToJsonString(IMultiLangString message)
        {
            return JsonMultiLangStringFactory.ToJsonOrDefaultString(message, JsonMultiLangCultures);
        }
    }
}
