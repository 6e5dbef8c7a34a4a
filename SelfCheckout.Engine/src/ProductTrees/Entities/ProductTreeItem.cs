/*
 * Immutable base for every menu tree node. It holds the display name, image name, visibility and
 * parent group set at construction. Subclasses supply Children and Accept, so a visitor can tell
 * node kinds apart without type checks.
 */
using System.Collections.Generic;
using System.Windows;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees.Entities
{
    public abstract class ProductTreeItem : IProductTreeItem, IVisitable<IProductTreeItemVisitor>
    {
        protected ProductTreeItem(string name, string image, Visibility visibility, ProductGroup parent)
        {
            Name = name;
            Image = image;
            Visible = visibility;
            Parent = parent;
        }

        public abstract IReadOnlyList<IProductTreeItem> Children { get; }

        public abstract void Accept(IProductTreeItemVisitor visitor);

        public string Name { get; }
        public string Image { get; }
        public Visibility Visible { get; }

        /// <summary>
        /// Navigation goes upward through this reference. It is typed as ProductGroup because only
        /// groups contain other items.
        /// </summary>
        public ProductGroup Parent { get; }
    }
}
