/*
 * Builds a one-line rule of repeated pattern characters, framed by optional fixed left and right
 * margin strings and sized to the available width. Format turns a width in regular-size units into
 * a character count for the line's style. CreateFixedLengthString then fills exactly that many
 * positions, and the result is wrapped as a single formatted line holding one styled block. Create
 * falls back to a dash pattern when the command gives none.
 */
using System;
using System.Text;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a pattern-line styled text line
  /// </summary>
  public class PatternLine : IFormattableTextLine
  {
    /// <summary>
    /// internal constructor, blocking outside use
    /// </summary>
    internal PatternLine([NotNull] string pattern,
                                    [CanBeNull] string leftMargin, [CanBeNull] string rightMargin,
                                    [NotNull] StyleCollection styleCollection,
                                    [NotNull] ParameterCollection orgParameters)
    {
      this.Pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
      this.LeftMargin = leftMargin;
      this.RightMargin = rightMargin;
      this.Styles = styleCollection ?? throw new ArgumentNullException(nameof(styleCollection));
      this.OrgParameters = orgParameters ?? throw new ArgumentNullException(nameof(orgParameters));
    }

    /// <summary>
    /// pattern to repeat
    /// </summary>
    [NotNull]
    public string Pattern { get; }

    /// <summary>
    /// left margin - unchangable
    /// </summary>
    [CanBeNull]
    public string LeftMargin { get; }

    /// <summary>
    /// right margin - unchangable
    /// </summary>
    [CanBeNull]
    public string RightMargin { get; }

    /// <summary>
    /// styles to apply
    /// </summary>
    [NotNull]
    public StyleCollection Styles { get; }

    /// <summary>
    /// fill the complete visible line
    /// </summary>
    /// <param name="width">line width in fixed char width</param>
    [NotNull]
    public string CreateFixedLengthString(int width)
    {
      if(width <= 0)
      {
        throw new ArgumentException("width must be a positive value");
      }

      var str = new StringBuilder(width);

      // add left margin
      if(!String.IsNullOrEmpty(this.LeftMargin))
      {
        // The left margin has priority and is cut to the width. Width is decremented per character
        // so the remaining count is what later parts may use; for example, width 10 with left
        // margin "[" leaves 9.
        for(int i = 0, len = Math.Min(width, this.LeftMargin.Length); i < len; i++)
        {
          width--;
          str.Append(this.LeftMargin[i]);
        }
      }

      // add text
      var innerWidth = width - (this.RightMargin?.Length ?? 0);
      // innerWidth reserves room for the whole right margin. If the margins together fill or
      // exceed the width, it is zero or negative and no pattern characters are added.
      int innerPosition = 0;
      // The pattern repeats cyclically as the index wraps back to 0. With 9 left, right margin "]"
      // and pattern "-=", innerWidth is 8 and yields "-=-=-=-=".
      for(int i = 0; i < innerWidth; i++)
      {
        width--;
        str.Append(this.Pattern[innerPosition++]);
        if(innerPosition >= this.Pattern.Length)
        {
          innerPosition = 0;
        }
      }

      // add right
      if(!string.IsNullOrEmpty(this.RightMargin))
      {
        // The right margin is truncated to whatever width remains, so it disappears entirely when
        // the left margin already fills the line.
        for(int i = 0, len = Math.Min(width, this.RightMargin.Length); i < len; i++)
        {
          width--;
          str.Append(this.RightMargin[i]);
        }
      }

      return str.ToString();
    }

    /// <summary>
    /// the command making this line
    /// </summary>
    [NotNull]
    public ParameterCollection OrgParameters { get; }

    public FormattedStyledTextBlockLines Format(int lineWidthInRegularSizeUnits)
    {
      var length = lineWidthInRegularSizeUnits;

      // in case of XL/L/s
      if(this.Styles.CharWidthInRegularStyleUnits != 1)
      {
        // This is integer division: 42 units with a character width of 2 gives 21 characters.
        length /= this.Styles.CharWidthInRegularStyleUnits;
      }

      // A width of one character or less produces no output at all. This also keeps
      // CreateFixedLengthString from receiving a non-positive width.
      if(length <= 1)
      {
        return FormattedStyledTextBlockLines.Empty;
      }

      var str = CreateFixedLengthString(length);

      return new FormattedStyledTextBlockLines(new ReadOnlyList<FormattedStyledTextBlockLine>(
        new[] { new FormattedStyledTextBlockLine(new ReadOnlyList<StyledTextBlock>(
          new[] { new StyledTextBlock(this.Styles, str) })) }));
    }

    void ILine.AcceptVisitor(ILineVisitor lineVisitor)
    {
      lineVisitor.Visit(this);
    }

    [NotNull]
    internal static PatternLine Create([NotNull] CommandToken command, [NotNull] StyleCollection styleCollection)
    {
      return new PatternLine(
        command.Parameters.GetOrDefault("pattern", "-"),
        command.Parameters.GetOrNull("left-margin"),
        command.Parameters.GetOrNull("right-margin"),
        styleCollection,
        command.Parameters);
    }
  }
}
