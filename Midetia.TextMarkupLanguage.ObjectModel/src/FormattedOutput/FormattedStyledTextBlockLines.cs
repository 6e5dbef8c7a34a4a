using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;

namespace Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput
{
    /// <summary>
    /// The printable lines a line of the document gives at a paper width.
    /// </summary>
    public class FormattedStyledTextBlockLines
    {
        [NotNull] public static readonly FormattedStyledTextBlockLines Empty =
            new FormattedStyledTextBlockLines(new ReadOnlyList<FormattedStyledTextBlockLine>(new FormattedStyledTextBlockLine[0]));

        public FormattedStyledTextBlockLines([NotNull] [ItemNotNull] ReadOnlyList<FormattedStyledTextBlockLine> lines)
            => Lines = lines ?? throw new ArgumentNullException(nameof(lines));

        [NotNull] [ItemNotNull] public ReadOnlyList<FormattedStyledTextBlockLine> Lines { get; }
    }

    /// <summary>
    /// One printable line: its styled blocks from left to right.
    /// </summary>
    public class FormattedStyledTextBlockLine
    {
        public FormattedStyledTextBlockLine([NotNull] [ItemNotNull] ReadOnlyList<StyledTextBlock> styledTextBlocks)
            => StyledTextBlocks = styledTextBlocks ?? throw new ArgumentNullException(nameof(styledTextBlocks));

        [NotNull] [ItemNotNull] public ReadOnlyList<StyledTextBlock> StyledTextBlocks { get; }
    }

    /// <summary>
    /// A line whose text is wrapped and aligned to a paper width.
    /// </summary>
    public interface IFormattableTextLine : ILine
    {
        [NotNull]
        FormattedStyledTextBlockLines Format(int lineWidthInRegularSizeUnits);
    }
}
