/*
 * Builds IMultiLangString values. A resource id becomes a string that looks up TranslationSource
 * on each GetText call, and it is optionally wrapped with format arguments; the factory also
 * supplies an empty value and fixed untranslated text.
 */
using Core.Resources;
using Core.Types;

namespace SelfCheckout.Engine.Localization
{
    public static class MultiLangStringFactory
    {
        private class SelfCheckoutResString : IMultiLangString
        {
            private readonly string resId;

            public SelfCheckoutResString([NotNull] string resId)
            {
                this.resId = resId;
            }

            public string GetText(System.Globalization.CultureInfo cultureInfo = null)
            {
                // A null culture falls back to TranslationSource's current culture.
                cultureInfo = cultureInfo ?? TranslationSource.Instance.CurrentCulture;
                return TranslationSource.Instance.Value(resId, cultureInfo);
            }

            public string GetTranslationIfExistsOrNull(System.Globalization.CultureInfo cultureInfo)
            {
                var text = GetText(cultureInfo);
                // A lookup that returns the id itself counts as a missing translation and yields
                // null.
                return text == resId ? null : text;
            }
        }

        public static IMultiLangString CreateEmpty()
        {
            return MultiLangStringEmpty.Value;
        }

        public static IMultiLangString Create([NotNull] string resId, params object[] args)
        {
            // Because args is a params array, Create("id") passes an empty array rather than null,
            // so only an explicit null skips MultiLangStringWithParams.
            return args == null ? (IMultiLangString) new SelfCheckoutResString(resId) : new MultiLangStringWithParams(new SelfCheckoutResString(resId), args);
        }

        public static IMultiLangString CreateNonTranslatable([NotNull] string text)
        {
            return new NonTranslatableString(text);
        }
    }
}
