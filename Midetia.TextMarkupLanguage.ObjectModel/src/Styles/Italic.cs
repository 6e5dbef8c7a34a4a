/*
 * Italic emphasis style; it counts any other Italic as a duplicate and treats every other style as
 * independent.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class Italic : IEmphasisStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle == this || otherStyle is Italic
                ? StyleComparisonResult.Duplicate
                : StyleComparisonResult.IndependentStyle;
        }
    }
}
