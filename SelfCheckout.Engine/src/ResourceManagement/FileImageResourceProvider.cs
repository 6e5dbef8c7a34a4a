/*
 * Indexes jpg, jpeg and png files directly under a root folder, keyed by lower-cased file name
 * without extension, and hands out file-backed image resources for those ids. The index is built
 * once in the constructor, so files added later are not seen. ImageResource loads its bitmap on
 * the first GetImage and reuses it until Dispose.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Types;
using SelfCheckout.Engine.ResourceManagement.Interfaces;

namespace SelfCheckout.Engine.ResourceManagement
{
    /// <summary>
    /// A multimedia storage resource provider.
    /// </summary>
    public class FileImageResourceProvider : IMultimediaResourceProvider
    {
        private readonly Dictionary<string, string> resourcesAccessMap = new Dictionary<string, string>();

        public FileImageResourceProvider([NotNull] string rootPath)
        {
            GetFiles(rootPath, new[] { "jpg", "jpeg", "png" })
                .ToList()
                .ForEach(filename => {
                    var resourceId = Path.GetFileNameWithoutExtension(filename);
                    // When two files share a name, the first one found wins. Files are gathered
                    // per extension in jpg, jpeg, png order, so logo.jpg is kept over logo.png.
                    if (resourceId != null && !resourcesAccessMap.ContainsKey(NormalizeResourceId(resourceId)))
                    {
                        resourcesAccessMap.Add(NormalizeResourceId(resourceId), filename);
                    }
                });
        }

        public IEnumerable<string> ResourceCatalogue
        {
            get { return resourcesAccessMap.Keys; }
        }

        public IMultimediaResource AcquireResource(string resourceId)
        {
            var normalizedResourceId = NormalizeResourceId(resourceId);
            if (!ResourceCatalogue.Contains(normalizedResourceId))
            {
                return null;
            }

            // Each call creates a new ImageResource whose Id is the id as passed in, not the
            // normalized key.
            return new ImageResource(resourceId, resourcesAccessMap[normalizedResourceId]);
        }

        private IEnumerable<string> GetFiles([NotNull] string rootPath, [NotNull] IEnumerable<string> fileExtensions)
        {
            // A missing root folder yields an empty catalogue rather than an exception.
            if (!Directory.Exists(rootPath))
            {
                return new List<string>();
            }

            // A three-letter extension pattern in Directory.GetFiles also matches longer
            // extensions such as .jpgx, so EndsWith keeps only exact matches. That check is
            // case-sensitive, so only lower-case extensions pass.
            return fileExtensions.SelectMany(ext => Directory.GetFiles(rootPath, "*." + ext).Where(f => f.EndsWith("." + ext)));
        }

        private string NormalizeResourceId([NotNull] string resourceId)
        {
            return resourceId.ToLower();
        }

    }

    /// <summary>
    /// Implementation of image resource from file.
    /// </summary>
    public class ImageResource : IImageResource
    {
        private System.Windows.Media.Imaging.BitmapImage image;
        private readonly string sourceFilePath;

        public string Id { get; }

        public System.Windows.Media.ImageSource GetImage()
        {
            if (image != null)
            {
                return image;
            }

            var bitmap = new System.Windows.Media.Imaging.BitmapImage();
            using (var stream = System.IO.File.OpenRead(sourceFilePath))
            {
                bitmap.BeginInit();
                // OnLoad reads the whole stream during EndInit, which lets the file close when the
                // using block ends. Freeze makes the bitmap immutable and usable from other
                // threads.
                bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
            }

            image = bitmap;

            return image;
        }

        public void Dispose()
        {
            // Dropping the reference makes the next GetImage reload the file from disk.
            image = null;
            System.GC.Collect();
        }

        public ImageResource([NotNull] string resourceId, [NotNull] string sourceFilePath)
        {
            this.sourceFilePath = sourceFilePath;
            this.Id = resourceId;
        }
    }
}
