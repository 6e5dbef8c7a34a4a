/*
 * Splits a product name into the text before, inside and after a match, so a view can draw the
 * matched part differently. For "Green Apple" with start 6 and length 5, the parts are "Green ",
 * "Apple" and an empty tail.
 */
namespace SelfCheckout.Engine.ProductTree.Entities
{
    public class ProductTreeSearchResultItem
    {
        private readonly ProductTreeItem _item;
        private readonly string _pre;
        private readonly string _highlight;
        private readonly string _post;

        public ProductTreeSearchResultItem(ProductTreeItem item, int highlightStart, int highlightLength)
        {
            _item = item;
            var fullText = item.Name;

            // Start and length must lie within the name; otherwise Substring throws
            // ArgumentOutOfRangeException.
            _pre = fullText.Substring(0, highlightStart);
            _highlight = fullText.Substring(highlightStart, highlightLength);

            var postHighlight = (highlightStart + highlightLength);
            _post = postHighlight < fullText.Length ? fullText.Substring(postHighlight) : string.Empty;
        }

        public ProductTreeItem Item => _item;
        public string PreHighlightText => _pre;
        public string HighlightedText => _highlight;
        public string PostHighlightText => _post;
    }
}
