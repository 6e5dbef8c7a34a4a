/*
 * Wraps another provider and keeps up to 200 acquired image resources by id, so repeated lookups
 * return the same wrapper instead of acquiring again. Each wrapper records when it was created or
 * last had its image read, and that time picks the entry to evict when the cache is full. The
 * catalogue passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.Engine.ResourceManagement.Interfaces;

namespace SelfCheckout.Engine.ResourceManagement
{
    /// <summary>
    /// Simple cache implementation.
    /// </summary>
    internal class CachingImageResourceProvider : IMultimediaResourceProvider
    {
        private readonly IMultimediaResourceProvider decorated;
        private readonly Dictionary<string, CachedImageResource> cache = new Dictionary<string, CachedImageResource>();
        private const int MaxCacheSize = 200;

        public IEnumerable<string> ResourceCatalogue
        {
            get { return decorated.ResourceCatalogue; }
        }

        public IMultimediaResource AcquireResource(string resourceId)
        {
            CachedImageResource cachedImage;
            if (cache.TryGetValue(resourceId, out cachedImage))
            {
                // A hit returns the wrapper without touching LastAccessTime; only GetImage
                // refreshes it.
                return cachedImage;
            }

            // Eviction runs before the decorated lookup. At 200 entries, the entry with the oldest
            // access time is removed and disposed, even if the new id then resolves to null.
            if (cache.Count >= MaxCacheSize)
            {
                var obsoleteResource = cache.Values.OrderBy(v => v.LastAccessTime).First();
                cache.Remove(obsoleteResource.Id);
                obsoleteResource.Dispose();
            }

            var resource = decorated.AcquireResource(resourceId);
            if (resource != null)
            {
                // The decorated provider must return image resources, as any other type makes this
                // cast throw. A null result is not cached, and null is returned.
                cachedImage = new CachedImageResource((IImageResource)resource);
                cache.Add(resourceId, cachedImage);
            }

            return cachedImage;
        }

        public CachingImageResourceProvider([NotNull] IMultimediaResourceProvider decorated)
        {
            this.decorated = decorated;
        }

        private class CachedImageResource : IImageResource
        {
            private readonly IImageResource decorated;

            public CachedImageResource([NotNull] IImageResource decorated)
            {
                this.decorated = decorated;
                LastAccessTime = System.DateTime.Now;
            }

            public string Id
            {
                get { return decorated.Id; }
            }

            public System.DateTime LastAccessTime { get; private set; }

            public System.Windows.Media.ImageSource GetImage()
            {
                LastAccessTime = System.DateTime.Now;
                return decorated.GetImage();
            }

            public void Dispose()
            {
                decorated.Dispose();
            }
        }
    }
}
