/*
 * Node of a product tree with name, image, WPF visibility, parent group and children; being
 * visitable by IProductTreeItemVisitor lets code branch on Product, ProductGroup or
 * ProductGroupLink without casts.
 */
using System.Collections.Generic;
using System.Windows;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeItem : IVisitable<IProductTreeItemVisitor>
    {
        string Name { get; }

        string Image { get; }

        Visibility Visible { get; }

        ProductGroup Parent { get; }

        IReadOnlyList<IProductTreeItem> Children { get; }
    }
}
