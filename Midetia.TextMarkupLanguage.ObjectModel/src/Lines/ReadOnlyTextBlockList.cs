/*
 * Wraps a read-only list of text blocks and records once, at construction, whether every item is a
 * StyledTextBlock. Each constructor fills the base list before its body runs, so the check sees
 * the finished contents. An empty list counts as containing only styled blocks.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Midetia.TextMarkupLanguage.Collections;

namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
  public class ReadOnlyTextBlockList : ReadOnlyList<ITextBlock>
  {
    public ReadOnlyTextBlockList(
      [NotNull][ItemNotNull]ReadOnlyList<ITextBlock> readOnlyList) : base(readOnlyList)
    {
      this.ContainsOnlyStyledTextBlocks = this.ContainsOnlyStyledTextBlockElements();
    }

    public ReadOnlyTextBlockList(
      [NotNull][ItemNotNull]ICollection<ITextBlock> collection) : base(collection)
    {
      this.ContainsOnlyStyledTextBlocks = this.ContainsOnlyStyledTextBlockElements();
    }

    public ReadOnlyTextBlockList(
      [NotNull][ItemNotNull]ITextBlock[] array) : base(array)
    {
      this.ContainsOnlyStyledTextBlocks = this.ContainsOnlyStyledTextBlockElements();
    }

    public ReadOnlyTextBlockList(
      [NotNull][ItemNotNull]IEnumerable<ITextBlock> enumerable) : base(enumerable)
    {
      this.ContainsOnlyStyledTextBlocks = this.ContainsOnlyStyledTextBlockElements();
    }

    public bool ContainsOnlyStyledTextBlocks { get; }

    /// <summary>
    /// Skips blocks of any other type and casts the rest. The query is lazy, so it runs again on
    /// each enumeration.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public IEnumerable<StyledTextBlock> AsStyledTextBlocks()
    {
      // ReSharper disable PossibleNullReferenceException
      return this.Where(x => x is StyledTextBlock).Cast<StyledTextBlock>();
      // ReSharper restore PossibleNullReferenceException
    }

    /// <summary>
    /// Stops at the first block of another type; a null item also makes the result false.
    /// </summary>
    private bool ContainsOnlyStyledTextBlockElements()
    {
      foreach(var item in this)
      {
        if(!(item is StyledTextBlock))
        {
          return false;
        }
      }

      return true;
    }
  }
}
