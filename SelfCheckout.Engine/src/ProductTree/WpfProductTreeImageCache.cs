/*
 * Loads product tree images from disk as frozen WPF bitmaps and caches them by id until
 * invalidated. GetImage looks in the product tree folder, then in its Images subfolder. A found
 * image is cached; a missing or unreadable one returns null, is not cached, and is looked up again
 * on the next request. Invalidate swaps in a fresh dictionary, so every image is read from disk
 * again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using log4net;
using SelfCheckout.Engine.ProductTree.Interfaces;


namespace SelfCheckout.Engine.ProductTree
{
    internal class WpfProductTreeImageCache : IWpfProductTreeImageCache, IProductTreeImageCacheInvalidator
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WpfProductTreeImageCache));
        private readonly string _searchPath = ProductTreeHelpers.GetProductTreePath();
        private Dictionary<string, BitmapImage> _cachedImages = new Dictionary<string, BitmapImage>();

        public void Invalidate()
        {
            _cachedImages = new Dictionary<string, BitmapImage>();
        }

        public System.Windows.Media.ImageSource GetImage(string id)
        {
            if (_cachedImages.TryGetValue(id, out var coder)) return coder;
            coder = LoadImage(id);
            if (coder != null) _cachedImages[id] = coder;
            return coder;
        }

        private BitmapImage LoadImage(string id)
        {
            var path = FindImagePath(id);
            if (string.IsNullOrEmpty(path)) return null;

            try
            {
                using (var str = File.OpenRead(path))
                {
                    var bmi = new BitmapImage();
                    bmi.BeginInit();
                    // OnLoad decodes the whole image during EndInit, so the using block can close
                    // the file stream without losing the picture.
                    bmi.CacheOption = BitmapCacheOption.OnLoad;
                    bmi.StreamSource = str;
                    bmi.EndInit();
                    // Freezing makes the bitmap read-only, so it can be used from threads other
                    // than the one that created it.
                    bmi.Freeze();

                    return bmi;
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Image loading failed. Path: {0}, Exception: {1}", path, e);
                return null;
            }
        }

        private string FindImagePath(string id)
        {
            var path = Path.Combine(_searchPath, id);
            if (File.Exists(path)) return path;
            path = Path.Combine(_searchPath, "Images", id);
            if (File.Exists(path)) return path;
            return null;
        }
    }
}
