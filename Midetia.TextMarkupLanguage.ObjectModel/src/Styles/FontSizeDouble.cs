/*
 * Double font size; any other FontSizeDouble is a duplicate, any other font-size style is
 * overridden, and other styles are independent.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class FontSizeDouble : IFontSizeStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle is FontSizeDouble || otherStyle == this
                ? StyleComparisonResult.Duplicate
                : otherStyle is IFontSizeStyle
                    ? StyleComparisonResult.OverridingStyle
                    : StyleComparisonResult.IndependentStyle;
        }
    }
}
