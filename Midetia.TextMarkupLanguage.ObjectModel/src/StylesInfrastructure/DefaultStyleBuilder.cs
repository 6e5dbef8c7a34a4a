/*
 * Builds a style that takes no parameters: it ignores the command token and always succeeds with a
 * new instance of T.
 */
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal class DefaultStyleBuilder<T> : IStyleBuilder where T : IStyle, new()
    {
        bool IStyleBuilder.Build(CommandToken commandToken, out IStyle? result, out string? errorOrWarningText)
        {
            errorOrWarningText = null;
            result = new T();

            return true;
        }
    }
}
