/*
 * Wraps a read-only style list and measures it once, in the constructor, by sending each style to
 * the nested StyleMetrics visitor. Emphasis styles only mark the block as emphasized, while font
 * size styles overwrite the size, so the last size style in list order wins. The results become
 * the fixed width, height and regular-only properties. IsEqualTo compares two collections through
 * each style's CompareTo.
 */
using System.Linq;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;

namespace Midetia.TextMarkupLanguage.Collections
{
    /// <summary>
    /// The styles of a text block, with the character size they give in regular-size units.
    /// </summary>
    public class StyleCollection : ReadOnlyList<IStyle>
    {
        /// <summary>
        /// With no styles the size stays 1 by 1 and nothing is emphasized, so Empty counts as
        /// regular only.
        /// </summary>
        [NotNull] public static readonly StyleCollection Empty = new StyleCollection(new ReadOnlyList<IStyle>(new IStyle[0]));

        public StyleCollection([NotNull] [ItemNotNull] ReadOnlyList<IStyle> styles) : base(styles)
        {
            var metrics = new StyleMetrics();
            foreach (IStyle style in this)
            {
                style.AcceptVisitor(metrics);
            }

            CharWidthInRegularStyleUnits = metrics.Width;
            CharHeightInRegularStyleUnits = metrics.Height;
            // Bold alone gives 1 by 1 but is not regular; FontSizeDouble followed by
            // FontSizeRegular ends at 1 by 1 and is regular.
            IsRegularStyleOnly = !metrics.HasEmphasis && metrics.Width == 1 && metrics.Height == 1;
        }

        public int CharWidthInRegularStyleUnits { get; }

        public int CharHeightInRegularStyleUnits { get; }

        public bool IsRegularStyleOnly { get; }

        public bool IsEqualTo([NotNull] StyleCollection other)
            => Count == other.Count && this.All(style => other.Any(o => IsSame(style.CompareTo(o))));

        static bool IsSame(StyleComparisonResult result)
            => result == StyleComparisonResult.EqualTo || result == StyleComparisonResult.Duplicate;

        /// <summary>
        /// The last font size style sets the size; any emphasis makes the block styled.
        /// </summary>
        class StyleMetrics : IStyleVisitor
        {
            public int Width = 1;
            public int Height = 1;
            public bool HasEmphasis;

            public void Visit(Bold style) => HasEmphasis = true;
            public void Visit(Italic style) => HasEmphasis = true;
            public void Visit(Underline style) => HasEmphasis = true;
            public void Visit(Negative style) => HasEmphasis = true;
            public void Visit(FontSizeRegular style) => SetSize(1, 1);
            public void Visit(FontSizeDouble style) => SetSize(2, 2);
            public void Visit(FontSizeDoubleWidth style) => SetSize(2, 1);
            public void Visit(FontSizeDoubleHeight style) => SetSize(1, 2);
            public void Visit(FontSizeCustomScale style) => SetSize(style.WidthScale, style.HeightScale);

            void SetSize(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }
    }
}
