/*
 * Finds products whose names contain a search term, ignoring case, diacritics and symbols, and
 * ranks the hits. Each hit gets a priority from where the term starts in the name, results are
 * ordered by priority and then by position in the input list, and a cap of ten applies only to the
 * weaker priorities. Each hit also gets a highlight length, because a match that ignores symbols
 * can span more characters of the name than the term has.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using System.Collections;

namespace SelfCheckout.Engine.ProductTrees
{
    class ProductTreeSearchHandler : IProductTreeSearchHandler
    {
        private struct SearchResult
        {
            // ReSharper disable InconsistentNaming
            internal readonly Product Item;
            internal readonly int ItemIndex;
            internal readonly int TermIndex;
            /// <summary>
            /// Lower is better: 0 for a match at the start of the name, 1 at the start of a later
            /// word, 2 inside a word.
            /// </summary>
            internal readonly int Priority;
            // ReSharper restore InconsistentNaming

            internal SearchResult(Product item, int itemIndex, int termIndex, int priority)
            {
                Item = item;
                ItemIndex = itemIndex;
                TermIndex = termIndex;
                Priority = priority;
            }
        }

        private class SearchResultComparer : IComparer<SearchResult>
        {
            internal static readonly SearchResultComparer Instance = new SearchResultComparer();

            private SearchResultComparer()
            {
            }

            public int Compare(SearchResult x, SearchResult y)
            {
                // Ties in priority keep the order of the input list.
                int result = x.Priority.CompareTo(y.Priority);
                if (result == 0)
                {
                    return x.ItemIndex.CompareTo(y.ItemIndex);
                }
                return result;
            }
        }

        public IReadOnlyList<ProductTreeSearchResultItem> Search(IReadOnlyList<Product> items, string term)
        {
            // Returns null, not an empty list, for a null or empty term unless configuration
            // allows empty queries.
            if (string.IsNullOrEmpty(term) && !IsEmptyQueryAllowed())
            {
                return null;
            }

            CompareInfo comparer = CultureInfo.InvariantCulture.CompareInfo;

            var results = items.Select((item, index) => FindTerm(item, index, term, comparer, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols))
                                .Where(searchResult => searchResult.TermIndex != -1)
                                .OrderBy(elem => elem, SearchResultComparer.Instance);

            // Priorities below this value are never cut. Example: for "ap", 3 name-start hits, 4
            // word-start hits and 20 inside-word hits give 3 + 4 + 3 = 10 results; for "a", 15
            // name-start hits are all returned and nothing else.
            int prioritiesNumber = (term?.Length ?? 0) > 1 ? 2 : 1;
            List<ProductTreeSearchResultItem> resultList = new List<ProductTreeSearchResultItem>();
            foreach (SearchResult resultItem in results)
            {
                if (resultItem.Priority >= prioritiesNumber && resultList.Count >= 10)
                {
                    break;
                }

                resultList.Add(new ProductTreeSearchResultItem(resultItem.Item, resultItem.TermIndex, GetSelectionLength(resultItem.Item.Name, term, resultItem.TermIndex)));
            }
            return resultList;
        }

        private static SearchResult FindTerm(Product item, int itemIndex, string term, CompareInfo compareInfo, CompareOptions compareOptions)
        {
            // A blank term matches every product at index 0 with top priority, so an allowed empty
            // or whitespace query returns all products.
            if (string.IsNullOrWhiteSpace(term))
            {
                return new SearchResult(item, itemIndex, 0, 0);
            }

            int termIndex = compareInfo.IndexOf(item.Name, term, compareOptions);
            // The character before the match is read only when termIndex is at least 1.
            int priority = termIndex == -1
                               ? int.MaxValue
                               : termIndex == 0
                                     ? 0
                                     : char.IsWhiteSpace(item.Name[termIndex - 1])
                                           ? 1
                                           : 2;

            return new SearchResult(item, itemIndex, termIndex, priority);
        }

        /// <summary>
        /// Walks name and term together from the match start, comparing only whether each character
        /// is a letter or digit, and skips a symbol found on one side only. Example: for the name
        /// "T-Shirt" and the term "tshirt" at 0, the hyphen is skipped in the name, so the walk
        /// ends after 7 name characters and the highlight covers "T-Shirt".
        /// </summary>
        private static int GetSelectionLength(string source, string searchTerm, int selectionStart)
        {
            int sourceIndex = selectionStart;
            int searchTermIndex = 0;
            if (!string.IsNullOrWhiteSpace(searchTerm))
            {
                while (searchTermIndex < searchTerm.Length && sourceIndex < source.Length)
                {
                    bool isSourceCharSpecial = IsCharSpecial(source[sourceIndex]);
                    bool isSearchCharSpecial = IsCharSpecial(searchTerm[searchTermIndex]);

                    if (isSourceCharSpecial == isSearchCharSpecial)
                    {
                        sourceIndex++;
                        searchTermIndex++;
                    }
                    else if (isSourceCharSpecial)
                    {
                        sourceIndex++;
                    }
                    else
                    {
                        searchTermIndex++;
                    }
                }

                return sourceIndex - selectionStart;
            }

            return 0;
        }

        private static bool IsCharSpecial(char c)
        {
            return !char.IsLetterOrDigit(c);
        }

        /// <summary>
        /// True only when the "ProductTreeAllowEmptyQuery" node exists and parses as true; a
        /// missing or unparsable value counts as false.
        /// </summary>
        private static bool IsEmptyQueryAllowed()
        {
            bool emptyQueryAllowed;

            return Core.Configuration.Config.Root.HasNode("ProductTreeAllowEmptyQuery") &&
                   bool.TryParse(Core.Configuration.Config.Root["ProductTreeAllowEmptyQuery"].GetString(),
                                 out emptyQueryAllowed) &&
                   emptyQueryAllowed;
        }
    }
}
