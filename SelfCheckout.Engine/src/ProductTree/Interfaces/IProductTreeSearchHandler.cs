/*
 * Searches a given list of product tree items by a term, returning read-only result items.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTree.Entities;

namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    public interface IProductTreeSearchHandler
    {
        IReadOnlyList<ProductTreeSearchResultItem> Search(IReadOnlyList<ProductTreeItem> items, string term);
    }
}
