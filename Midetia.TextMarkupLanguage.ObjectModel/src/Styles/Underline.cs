/*
 * Underline emphasis style; it counts any other Underline as a duplicate and treats every other
 * style as independent.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class Underline : IEmphasisStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle == this || otherStyle is Underline
                ? StyleComparisonResult.Duplicate
                : StyleComparisonResult.IndependentStyle;
        }
    }
}
