/*
 * Product tree image cache that returns a WPF ImageSource by id and can be invalidated.
 */
using System.Windows.Media;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IWpfProductTreeImageCache : IProductTreeImageCacheInvalidator
    {
        ImageSource GetImage(string id);
    }
}
