/*
 * Builds a FontSizeCustomScale from the token's "width" and "height" parameters, each defaulting
 * to "1". For example, size-s with only width=2 gives width 2 and height 1.
 */
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal class FontSizeCustomScaleStyleBuilder : IStyleBuilder
    {
        public bool Build(CommandToken commandToken, out IStyle? result, out string? errorOrWarningText)
        {
            string widthString = commandToken.Parameters.GetOrDefault("width", "1");
            string heightString = commandToken.Parameters.GetOrDefault("height", "1");

            // Width is parsed first, and if it fails, height is not parsed; either failure returns
            // false with no message.
            if (int.TryParse(widthString, out int width) && int.TryParse(heightString, out int height))
            {
                // The constructor takes height first, so the arguments appear in reverse order
                // here.
                result = new FontSizeCustomScale(height, width);
                errorOrWarningText = null;

                return true;
            }
            else
            {
                result = null;
                errorOrWarningText = null;

                return false;
            }
        }
    }
}
