using System.IO;
using SelfCheckout.Engine.ResourceManagement;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Makes the images under Resources (payment images, marketing) known to the engine's lookup.
    /// </summary>
    public static class MediaFileLocatorInitializer
    {
        private const string ResourcesPath = "Resources";

        public static void Initialize()
        {
            if (Directory.Exists(ResourcesPath))
            {
                MultimediaLookupService.Instance.RegisterResourceProvider(new FileImageResourceProvider(ResourcesPath));
            }
        }
    }
}
