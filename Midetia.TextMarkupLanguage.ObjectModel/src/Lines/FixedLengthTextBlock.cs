/*
 * An empty internal class with no members or behaviour.
 */
namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  internal class FixedLengthTextBlock
  {
  }
}
