/*
 * Negative emphasis style; it counts any other Negative as a duplicate and treats every other
 * style as independent.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class Negative : IEmphasisStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle == this || otherStyle is Negative
                ? StyleComparisonResult.Duplicate
                : StyleComparisonResult.IndependentStyle;
        }
    }
}
