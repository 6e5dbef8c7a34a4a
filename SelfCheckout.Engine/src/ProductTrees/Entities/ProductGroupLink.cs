/*
 * Button that points at another ProductGroup by reference, not by id, and sits under its own
 * parent. It is not a child of the target, so the target's Parent is unaffected. It has no
 * children of its own and sends visitors to their ProductGroupLink overload.
 */
using System.Collections.Generic;
using System.Windows;
using Core.Types;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees.Entities
{
    public sealed class ProductGroupLink : ProductTreeItem
    {
        private List<IProductTreeItem> children = new List<IProductTreeItem>();

        public ProductGroupLink([NotNull]ProductGroup parent, [NotNull]ProductGroup groupLink, [NotNull]string name, [CanBeNull]string image, Visibility visibility = Visibility.Visible)
            : base(name, image, visibility, parent)
        {
            GroupLink = groupLink;
        }

        public override IReadOnlyList<IProductTreeItem> Children => children ?? (children = new List<IProductTreeItem>());

        [NotNull]
        public ProductGroup GroupLink { get; }

        public override void Accept(IProductTreeItemVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
