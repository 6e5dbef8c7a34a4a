/*
 * Process-wide registry that maps resource ids to the providers that can supply them, wrapping
 * each provider in a caching decorator when it is registered.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.Engine.ResourceManagement.Interfaces;

namespace SelfCheckout.Engine.ResourceManagement
{
    public class MultimediaLookupService
    {
        public static MultimediaLookupService Instance { get; } = new MultimediaLookupService();

        private readonly Dictionary<string, List<IMultimediaResourceProvider>> resourceAccessMap = new Dictionary<string, List<IMultimediaResourceProvider>>();

        private MultimediaLookupService()
	    {
	    }

        public void RegisterResourceProvider([NotNull] IMultimediaResourceProvider provider)
        {
            var cachingProvider = new CachingImageResourceProvider(provider);
            // The catalogue is read once here, so ids a provider gains later are not registered.
            // An id offered by several providers lists them in registration order.
            cachingProvider.ResourceCatalogue.ToList().ForEach(resourceId => {
                List<IMultimediaResourceProvider> resource;
                if (!resourceAccessMap.TryGetValue(resourceId, out resource))
                {
                    resourceAccessMap.Add(resourceId, new List<IMultimediaResourceProvider> { cachingProvider});
                }
                else
                {
                    resource.Add(cachingProvider);   
                }
            });
        }

        [CanBeNull]
        public IMultimediaResource FindResource([NotNull] string resourceId)
        {
            List<IMultimediaResourceProvider> resourceProviders;
            // Lookup keys are lower-cased invariantly, so only ids registered in lower case can be
            // found.
            resourceId = resourceId.ToLowerInvariant();
            if (!resourceAccessMap.TryGetValue(resourceId, out resourceProviders))
            {
                return null;
            }

            // Only the first registered provider is asked; if it returns null, later providers for
            // the same id are not tried.
            var provider = resourceProviders.FirstOrDefault();
            return provider?.AcquireResource(resourceId);
        }

    }
}
