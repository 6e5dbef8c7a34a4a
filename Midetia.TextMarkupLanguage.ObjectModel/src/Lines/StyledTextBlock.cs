using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Representation of a styled text block
  /// </summary>
  public class StyledTextBlock : ITextBlock
  {
    /// <summary>
    /// constructor
    /// </summary>
    public StyledTextBlock([NotNull][ItemNotNull] StyleCollection styles, [NotNull] string text)
    {
      this.Styles = styles ?? throw new ArgumentNullException(nameof(styles));
      this.Text = text ?? throw new ArgumentNullException(nameof(text));

      // Copied at construction, so later changes to the style collection are not reflected in
      // these values.
      this.CharWidthInRegularStyleUnits = styles.CharWidthInRegularStyleUnits;
      this.CharHeightInRegularStyleUnits = styles.CharHeightInRegularStyleUnits;
    }

    /// <summary>
    /// styles valid for the whole text block
    /// </summary>
    [NotNull, ItemNotNull]
    public StyleCollection Styles { get; }

    /// <summary>
    /// the text to be styled
    /// </summary>
    [NotNull]
    public string Text { get; }

    /// <summary>
    /// the width of the text to print in font size regular
    /// </summary>
    public int CharWidthInRegularStyleUnits { get; }

    /// <summary>
    /// the height of the text to print in font size regular
    /// </summary>
    public int CharHeightInRegularStyleUnits { get; }

    /// <summary>
    /// calculated width in regular size units
    /// </summary>
    public int TextWidthInRegularStyleUnits
    {
      // Width in regular units: 5 chars at width 2 gives 10.
      get { return this.CharWidthInRegularStyleUnits * this.Text.Length; }
    }
  }
}
