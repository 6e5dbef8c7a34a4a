/*
 * WPF image lookup by id that also inherits cache invalidation.
 */
using System.Windows.Media;

namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    public interface IWpfProductTreeImageCache : IProductTreeImageCacheInvalidator
    {
        ImageSource GetImage(string id);
    }
}
