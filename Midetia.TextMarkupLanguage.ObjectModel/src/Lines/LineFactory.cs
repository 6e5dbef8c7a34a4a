/*
 * Turns a parsed command token into a line object by switching on the command name. It reports
 * whether the name was unknown, matched and built, or matched but invalid. A pattern line consumes
 * the pending styles of the current text block, and a bitmap discards them; the other commands
 * leave those styles untouched.
 */
using System;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.ObjectModel.Internals;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  /// <summary>
  /// Low-Level factory for all ILine classes.
  /// It isn't possible to derive litereal classes from ILine.
  /// </summary>
  internal class LineFactory
  {
    [Pure]
    public static FactoryProductionResult TryCreate([NotNull] CommandToken command,
      [NotNull] StylesContextHelper currentTextBlockStyles,
      [CanBeNull] out ILine line)
    {
      switch(command.Name)
      {
        case "pattern-line":
          var styles = currentTextBlockStyles.CreateStyleCollectionAndClearNewStyles();
          line = PatternLine.Create(command, styles);
          return FactoryProductionResult.Ok;

        case "bitmap":
          // Styles are cleared before the id is checked, so a bitmap command without a usable id
          // still drops the pending styles.
          currentTextBlockStyles.Clear();
          if(command.Parameters.TryGet("id", out var id) && !String.IsNullOrEmpty(id))
          {
            line = new BitmapLine(id, command.Parameters);
            return FactoryProductionResult.Ok;
          }
          break;

        case "cut-full":
          line = new PaperCutFullLine(command.Parameters);
          return FactoryProductionResult.Ok;

        case "cut-partial":
          return PaperCutPartialLine.Create(command.Parameters, out line);

        case "barcode":
          var barcodeSuccess = BarcodeLine.TryCreate(command, out line);
          // A false result means the command was recognised but carried no usable value, which is
          // reported as an error rather than as not found.
          return barcodeSuccess ? FactoryProductionResult.Ok : FactoryProductionResult.FoundButError;

        default:
          line = null;
          return FactoryProductionResult.NotFound;
      }

      // Only the bitmap case reaches this point, when its id is missing or empty.
      line = null;
      return FactoryProductionResult.FoundButError;
    }
  }
}
