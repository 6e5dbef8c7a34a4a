/*
 * Leaf product button in the menu tree, identified by its PLU. It has no children, and it
 * dispatches visitors to their Product overload. Price is kept as the raw text from the XML, so
 * formatting is up to the display.
 */
using System.Collections.Generic;
using System.Windows;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees.Entities
{
    public sealed class Product : ProductTreeItem
    {
        private List<IProductTreeItem> children = new List<IProductTreeItem>();

        public Product(ProductGroup parent, string plu, string name, string image, string price, bool quantityRequired, Visibility visibility = Visibility.Visible)
            : base(name, image, visibility, parent)
        {
            Plu = plu;
            Price = price;
            QuantityRequired = quantityRequired;
        }

        /// <summary>
        /// Always an empty list, because products never get children.
        /// </summary>
        public override IReadOnlyList<IProductTreeItem> Children => children ?? (children = new List<IProductTreeItem>());

        public string Plu { get; }
        public string Price { get; }
        public bool QuantityRequired { get; }

        public override void Accept(IProductTreeItemVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            // For example, Plu "123" and Name "Milk" give "123 Milk".
            return Plu + " " + Name;
        }
    }
}
