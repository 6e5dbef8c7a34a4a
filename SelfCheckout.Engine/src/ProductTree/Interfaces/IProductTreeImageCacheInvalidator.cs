namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    /// <summary>
    /// Defines a responsibility of removing outdated images from <see cref="IWpfProductTreeImageCache"/> .
    /// </summary>
    public interface IProductTreeImageCacheInvalidator
    {
        /// <summary>
        /// Invalidates the cache.
        /// </summary>
        void Invalidate();
    }
}
