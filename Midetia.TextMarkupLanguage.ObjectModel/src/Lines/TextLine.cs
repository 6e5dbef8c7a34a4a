using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Internals;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a text line: I may contain 'left', 'center' and 'right' StyledTextBlocks
  /// </summary>
  public class TextLine : IFormattableTextLine
  {
    /// <summary>
    /// constructor
    /// </summary>
    public TextLine([NotNull] ReadOnlyTextBlockList left,
      [NotNull] ReadOnlyTextBlockList center,
      [NotNull] ReadOnlyTextBlockList right)
    {
      this.Left = left ?? throw new ArgumentNullException(nameof(left));
      this.Center = center ?? throw new ArgumentNullException(nameof(center));
      this.Right = right ?? throw new ArgumentNullException(nameof(right));
    }

    /// <summary>
    /// block or character sequence of text on left side
    /// </summary>
    [NotNull]
    public ReadOnlyTextBlockList Left { get; }

    /// <summary>
    /// block or character sequence of text in the center
    /// </summary>
    [NotNull]
    public ReadOnlyTextBlockList Center { get; }

    /// <summary>
    /// block or character sequence of text on the right side
    /// </summary>
    [NotNull]
    public ReadOnlyTextBlockList Right { get; }

    /// <summary>
    /// is there any text in this text line?
    /// </summary>
    public bool IsEmpty
    {
      // Counts blocks, not characters, so a line holding one empty-text block is not empty.
      get { return Left.Count + Center.Count + Right.Count == 0; }
    }

    public FormattedStyledTextBlockLines Format(int lineWidthInRegularSizeUnits)
    {
      return TextLineFormattingHelper.Format(this, lineWidthInRegularSizeUnits);
    }

    void ILine.AcceptVisitor(ILineVisitor lineVisitor)
    {
      lineVisitor.Visit(this);
    }
  }
}
