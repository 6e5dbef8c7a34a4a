/*
 * Indexes product groups by Id. Add throws on a duplicate Id, and GetProductGroup throws
 * KeyNotFoundException for an Id that was never added.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Helpers
{
    internal class ProductTreeItemPool
    {
        private readonly Dictionary<string, ProductGroup> pool = new Dictionary<string, ProductGroup>();

        public ProductGroup GetProductGroup(string groupId)
        {
            return pool[groupId];
        }

        public void AddProductGroup(ProductGroup group)
        {
            pool.Add(group.Id, group);
        }
    }
}
