/*
 * Visitor with one Visit overload per product tree item kind: Product, ProductGroup and
 * ProductGroupLink.
 */
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeItemVisitor
    {
        void Visit(Product product);

        void Visit(ProductGroup group);

        void Visit(ProductGroupLink groupLink);
    }
}
