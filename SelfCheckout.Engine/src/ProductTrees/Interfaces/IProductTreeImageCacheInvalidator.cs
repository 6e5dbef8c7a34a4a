/*
 * Single hook to invalidate the product tree image cache.
 */
namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeImageCacheInvalidator
    {
        void Invalidate();
    }
}
