/*
 * A product tree exposed both as a root group and as flat read-only lists of products, groups and
 * tabs.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTree.Entities;

namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    public interface IProductTree
    {
        ProductTreeGroup Root { get; }
        IReadOnlyList<ProductTreeItem> AllProducts { get; }
        IReadOnlyList<ProductTreeGroup> AllGroups { get; }
        IReadOnlyList<ProductTreeTab> TreeTabs { get; }
    }
}
