/*
 * Searches a given list of products by a term, returning read-only ProductTreeSearchResultItem
 * results rather than the products themselves.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeSearchHandler
    {
        IReadOnlyList<ProductTreeSearchResultItem> Search(IReadOnlyList<Product> items, string term);
    }
}
