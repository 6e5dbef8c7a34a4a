/*
 * Splits a product's Name into text before the match, the match itself and text after it, so a
 * search list can bold the match. For example, Name "Milk 2%" with start 0 and length 4 gives "",
 * "Milk" and " 2%".
 */
namespace SelfCheckout.Engine.ProductTrees.Entities
{
    public class ProductTreeSearchResultItem
    {
        public ProductTreeSearchResultItem(Product item, int highlightStart, int highlightLength)
        {
            Item = item;

            var content = item.Name;
            // highlightStart plus highlightLength must not exceed Name.Length, or Substring throws
            // ArgumentOutOfRangeException.
            PreHighlightText = content.Substring(0, highlightStart);
            HighlightedText = content.Substring(highlightStart, highlightLength);

            var postHighlightStart = highlightStart + highlightLength;
            PostHighlightText = postHighlightStart < content.Length ? content.Substring(postHighlightStart) : string.Empty;
        }

        public Product Item { get; }

        public string PreHighlightText { get; }

        public string HighlightedText { get; }

        public string PostHighlightText { get; }
    }
}
