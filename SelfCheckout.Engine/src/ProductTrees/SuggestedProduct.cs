/*
 * The product suggestion server's contract: POST recognize with the lane's cash register number
 * and the number of predictions wanted; it answers an id, the predicted PLUs with their
 * probability, and warnings (a hand over the scale). FindSuggestionsInProductTree keeps the
 * predictions that are products of the tree, in the server's order.
 */
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    public class SuggestedProduct
    {
        public string Plu { get; set; }

        public double Probability { get; set; }
    }

    public class SuggestionRequest
    {
        public string CashRegisterNumber { get; set; }

        public int NumberOfPredictions { get; set; }
    }

    public class SuggestionResponse
    {
        public string Id { get; set; }

        public List<SuggestedProduct> Predictions { get; set; }

        public SuggestionWarnings Warnings { get; set; }

        public class SuggestionWarnings
        {
            public bool HandDetected { get; set; }
        }
    }

    public static class SuggestedProductExtensions
    {
        public static List<IProductTreeItem> FindSuggestionsInProductTree(this IList<SuggestedProduct> suggestions, List<Product> allProducts)
        {
            return suggestions
                .Select(s => allProducts.FirstOrDefault(p => p.Plu == s.Plu))
                .Where(p => p != null)
                .Cast<IProductTreeItem>()
                .ToList();
        }
    }
}
