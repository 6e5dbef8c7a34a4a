/*
 * Custom font scale with separate height and width factors. Another custom scale with equal
 * factors counts as a duplicate, while any other font-size style, including a custom scale with
 * different factors, is overridden. For example, width 2 height 3 against width 2 height 1 gives
 * OverridingStyle.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public class FontSizeCustomScale : IFontSizeStyle
    {
        internal FontSizeCustomScale(int heightScale, int widthScale)
        {
            HeightScale = heightScale;
            WidthScale = widthScale;
        }

        public int HeightScale { get; }

        public int WidthScale { get; }

        /// <summary>
        /// Double dispatch: the visitor's overload for this concrete type is chosen.
        /// </summary>
        void IStyle.AcceptVisitor(IStyleVisitor visitor) => visitor.Visit(this);

        StyleComparisonResult IStyle.CompareTo(IStyle otherStyle)
        {
            if (otherStyle == this)
            {
                return StyleComparisonResult.Duplicate;
            }

            if (otherStyle is FontSizeCustomScale customScale
                && customScale.WidthScale == WidthScale
                && customScale.HeightScale == HeightScale)
            {
                return StyleComparisonResult.Duplicate;
            }
            else
            {
                return otherStyle is IFontSizeStyle
                    ? StyleComparisonResult.OverridingStyle
                    : StyleComparisonResult.IndependentStyle;
            }
        }
    }
}
