/*
 * Styles use double dispatch: a style's AcceptVisitor calls the Visit overload for its own type,
 * and CompareTo reports how the style relates to another style.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Styles
{
    public interface IStyle
    {
        void AcceptVisitor(IStyleVisitor visitor);

        StyleComparisonResult CompareTo(IStyle otherStyle);
    }

    public interface IEmphasisStyle : IStyle
    {
    }

    public interface IFontSizeStyle : IStyle
    {
    }

    public interface IStyleVisitor
    {
        void Visit(Bold style);
        void Visit(Italic style);
        void Visit(Underline style);
        void Visit(Negative style);
        void Visit(FontSizeRegular style);
        void Visit(FontSizeDouble style);
        void Visit(FontSizeDoubleWidth style);
        void Visit(FontSizeDoubleHeight style);
        void Visit(FontSizeCustomScale style);
    }

    /// <summary>
    /// These are the four outcomes a style comparison can report; each style's CompareTo decides
    /// which one applies to a given pair.
    /// </summary>
    public enum StyleComparisonResult
    {
        EqualTo,
        Duplicate,
        OverridingStyle,
        IndependentStyle
    }
}
