/*
 * Keeps one decoded bitmap per image id so the product touch screen does not read the same file
 * twice. GetImage checks the dictionary first, then LoadImage, which uses FindImagePath to look in
 * the product tree folder and then in its Images subfolder. Only images that load successfully are
 * stored, so a missing or broken file is looked up again on every request. Invalidate, called when
 * a product tree is reloaded, drops all entries so that changed image files are read again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using Core.Types;
using log4net;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    internal class WpfProductTreeImageCache : IWpfProductTreeImageCache, IProductTreeImageCacheInvalidator
	{
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WpfProductTreeImageCache));

        /// <summary>
        /// Not readonly because Invalidate swaps in a new dictionary instead of clearing this one.
        /// </summary>
        private Dictionary<string, BitmapImage> _cachedImages = new Dictionary<string, BitmapImage>();
        /// <summary>
        /// Read once at construction, so a later change to the configured path is not seen by this
        /// cache.
        /// </summary>
        private readonly string _searchPath = Singleton<ApplicationConfiguration>.Instance.ProductTree.ProductTreePath;

        public void Invalidate()
        {
            _cachedImages = new Dictionary<string, BitmapImage>();
        }

        public System.Windows.Media.ImageSource GetImage(string id)
        {
            BitmapImage result;
            if (_cachedImages.TryGetValue(id, out result))
            {
                return result;
            }

            // A null result is returned to the caller but not cached, so the next call tries the
            // file system again.
            result = LoadImage(id);
            if (result != null)
            {
                _cachedImages[id] = result;
            }

            return result;
        }

        private BitmapImage LoadImage(string id)
        {
            string filePath = FindImagePath(id);
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            try
            {
                // http://www.codeproject.com/Tips/639777/String-to-BitmapImage-in-WPF-with-Csharp
                using (var stream = File.OpenRead(filePath))
                {
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    // OnLoad decodes the whole stream during EndInit, which lets the using block
                    // close the file straight away without leaving the bitmap unreadable or the
                    // file locked.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();
                    // Freezing makes the bitmap read-only, so the cached instance can be shared
                    // across threads and views.
                    bitmapImage.Freeze();
                    return bitmapImage;
                }
            }
            catch (Exception e)
            {
                // Any read or decode failure is logged and reported as "no image".
                Logger.ErrorFormat("Image loading failed. Path: {0}, Exception: {1}", filePath, e);
                return null;
            }
        }

        /// <summary>
        /// Returns the first existing path, trying the folder itself before its Images subfolder.
        /// For id "milk.png" it tries &lt;path&gt;\milk.png, then &lt;path&gt;\Images\milk.png, and
        /// returns null if neither exists.
        /// </summary>
        private string FindImagePath(string id)
        {
            var filePath = Path.Combine(_searchPath, id);
            if (File.Exists(filePath))
            {
                return filePath;
            }

            filePath = Path.Combine(_searchPath, "Images", id);
            if (File.Exists(filePath))
            {
                return filePath;
            }

            return null;
        }
    }
}
