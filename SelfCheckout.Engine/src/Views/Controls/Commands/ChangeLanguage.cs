/*
 * Switches the interface to one of the available languages (matched by its two-letter code).
 */
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Views.Controls.Commands
{
    public static class ChangeLanguage
    {
        public static bool CanExecute(object language)
        {
            return !string.IsNullOrWhiteSpace(language as string) && TranslationSource.Instance.FindMatchingLang((string)language) != null;
        }

        public static void Execute(object language)
        {
            if (CanExecute(language))
            {
                TranslationSource.Instance.CurrentCulture = TranslationSource.Instance.FindMatchingLang((string)language);
            }
        }
    }
}
