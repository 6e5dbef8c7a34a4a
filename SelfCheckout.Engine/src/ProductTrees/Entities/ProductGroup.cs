/*
 * Tree node that holds child buttons in the order AddChild was called. Its Id is the key that
 * ProductGroupLink targets refer to. It dispatches visitors to their ProductGroup overload.
 */
using System.Collections.Generic;
using System.Windows;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees.Entities
{
    public sealed class ProductGroup : ProductTreeItem
    {
        private readonly List<IProductTreeItem> children = new List<IProductTreeItem>();

        public ProductGroup(ProductGroup parent, string id, string name, string image, Visibility visibility)
            : base(name, image, visibility, parent)
        {
            Id = id;
        }

        public override IReadOnlyList<IProductTreeItem> Children => children;

        public string Id { get; }

        public override void Accept(IProductTreeItemVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Appends without duplicate checks. The same child added twice appears twice.
        /// </summary>
        public void AddChild(IProductTreeItem child)
        {
            children.Add(child);
        }
    }
}
