/*
 * Searches a flat list of products by name and returns the matches, each with its matched span
 * marked for highlighting. Matching ignores case, accents and symbols. Results are ranked by where
 * the term falls (at the name start, after whitespace, or inside a word) and then by input order.
 * The highlight length is then recomputed against the raw name, so symbols skipped during matching
 * stay inside the span. An empty term returns null unless the ProductTreeAllowEmptyQuery setting
 * is true, in which case every item is returned with an empty highlight.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Configuration;
using SelfCheckout.Engine.ProductTree.Entities;
using SelfCheckout.Engine.ProductTree.Interfaces;


namespace SelfCheckout.Engine.ProductTree
{
    internal class ProductTreeSearchHandler : IProductTreeSearchHandler
    {
        public IReadOnlyList<ProductTreeSearchResultItem> Search(IReadOnlyList<ProductTreeItem> items, string term)
        {
            if (string.IsNullOrEmpty(term) && !IsEmptyQueryAllowed()) return null;
            var compareInfo = CultureInfo.InvariantCulture.CompareInfo;
            // With IgnoreSymbols, punctuation and spaces are skipped while matching, so the term
            // "cocacola" is found in "Coca-Cola".
            var searchResults = items.Select((item, index) => FindTerm(item, index, term, compareInfo, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols));
            // Items with no match are dropped; the rest sort by priority and then by their
            // position in the input list.
            var itemsToHighlight = searchResults.Where(searchResult => searchResult.TermIndex != -1)
                .Select(elem => elem).OrderBy(SearchResult => SearchResult, SearchResultComparer.Instance);
            // A one-character term lets only name-start matches (priority 0) past the limit; a
            // longer term also lets word-start matches (priority 1) through.
            var maxPriority = term?.Length > 1 ? 2 : 1;
            var unused = itemsToHighlight.ToList();
            var result = new List<ProductTreeSearchResultItem>();
            foreach (var itemToHighlight in itemsToHighlight)
            {
                // Because results are sorted by priority, the first break ends all lower-ranked
                // matches. For "ap" with 3 name-start, 12 word-start and 20 mid-word matches, all
                // 15 of the first two kinds are kept and no mid-word match is added, since the
                // count is already past 10.
                if (itemToHighlight.Priority >= maxPriority && result.Count >= 10) break;
                result.Add(new ProductTreeSearchResultItem(itemToHighlight.Item, itemToHighlight.TermIndex, GetSelectionLength(itemToHighlight.Item.Name, term, itemToHighlight.TermIndex)));
            }
            return result;
        }

        /// <summary>
        /// Priority 0 means the term starts the name or the term is blank, 1 that it follows a
        /// whitespace character, 2 that it starts mid-word, and int.MaxValue that there is no
        /// match. For "Red Apple" and "app" the index is 4 and the character before it is a space,
        /// so the priority is 1.
        /// </summary>
        private static SearchResult FindTerm(ProductTreeItem item, int itemIndex, string term, CompareInfo compareInfo, CompareOptions compareOptions)
        {
            if (string.IsNullOrWhiteSpace(term)) return new SearchResult(item, itemIndex, 0, 0);

            var index = compareInfo.IndexOf(item.Name, term, compareOptions);

            if (index == 0) return new SearchResult(item, itemIndex, index, 0);
            if (index == -1) return new SearchResult(item, itemIndex, index, int.MaxValue);
            return new SearchResult(item, itemIndex, index, char.IsWhiteSpace(item.Name[index - 1]) ? 1 : 2);
        }

  
       
        /// <summary>
        /// Walks the name and the term together from the match start, treating any character that
        /// is not a letter or digit as special. A special character only in the name is absorbed
        /// into the span, and one only in the term is skipped. For "Coca-Cola", term "cacola" and
        /// start 2, the '-' is absorbed and the walk ends at index 9, giving length 7 ("ca-Cola").
        /// </summary>
        private static int GetSelectionLength(string source, string searchTerm, int selectionStart)
        {
            int sourceIndex = selectionStart, searchTermIndex = 0;
            if (!string.IsNullOrWhiteSpace(searchTerm))
            {
                while (searchTermIndex < searchTerm.Length && sourceIndex < source.Length)
                {
                    var sourceSpecial = IsCharSpecial(source[sourceIndex]);
                    var termSpecial = IsCharSpecial(searchTerm[searchTermIndex]);
                    if (sourceSpecial == termSpecial)
                    {
                        sourceIndex++;
                        searchTermIndex++;
                    }
                    else if (sourceSpecial)
                    {
                        sourceIndex++;
                    }
                    else
                    {
                        searchTermIndex++;
                    }
                }
            }
            return sourceIndex - selectionStart;
        }

        private static bool IsCharSpecial(char c)
        {
            return !char.IsLetterOrDigit(c);
        }

        private static bool IsEmptyQueryAllowed()
        {
            // The setting is read again on every call; a missing node, or text that does not parse
            // as a boolean, counts as false.
            return Config.Root.HasNode("ProductTreeAllowEmptyQuery") &&
                   bool.TryParse(((ValueNode) Config.Root["ProductTreeAllowEmptyQuery"]).GetString(), out var bvalue) && bvalue;
        }


        /// <summary>
        /// ItemIndex keeps the input position, so matches of equal priority keep their list order.
        /// </summary>
        private struct SearchResult
        {
            internal readonly ProductTreeItem Item;
            internal readonly int ItemIndex;
            internal readonly int TermIndex;
            internal readonly int Priority;

            internal SearchResult(ProductTreeItem item, int itemIndex, int termIndex, int priority)
            {
                Item = item;
                ItemIndex = itemIndex;
                TermIndex = termIndex;
                Priority = priority;
            }
        }
        private class SearchResultComparer : IComparer<SearchResult>
        {
            private SearchResultComparer() { }

            public int Compare(SearchResult x, SearchResult y)
            {
                var result = x.Priority.CompareTo(y.Priority);
                return result != 0 ? result : x.ItemIndex.CompareTo(y.ItemIndex);
            }

            internal static readonly SearchResultComparer Instance = new SearchResultComparer();
        }
    }
}
