/*
 * Visitor that does nothing; subclasses override only the kinds they handle.
 */
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public class NullProductTreeItemVisitor : IProductTreeItemVisitor
    {
        public virtual void Visit(Product product)
        {
        }

        public virtual void Visit(ProductGroup group)
        {
        }

        public virtual void Visit(ProductGroupLink groupLink)
        {
        }
    }
}
