/*
 * Bold emphasis style; it counts any other Bold as a duplicate and never overrides other styles.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class Bold : IEmphasisStyle
    {
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);


        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            return otherStyle == this || otherStyle is Bold
                ? StyleComparisonResult.Duplicate
                : StyleComparisonResult.IndependentStyle;
        }
    }
}
