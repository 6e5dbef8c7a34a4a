/*
 * Regular font size; any other FontSizeRegular is a duplicate, other font-size styles are
 * overridden, and other styles are independent.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class FontSizeRegular : IFontSizeStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle is FontSizeRegular || otherStyle == this
                ? StyleComparisonResult.Duplicate
                : otherStyle is IFontSizeStyle
                    ? StyleComparisonResult.OverridingStyle
                    : StyleComparisonResult.IndependentStyle;
        }
    }
}
