/*
 * Lists available resource ids and acquires a resource by id; acquisition may return null, and
 * acquired resources are disposable.
 */
using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.Engine.ResourceManagement.Interfaces
{
    public interface IMultimediaResourceProvider
    {
        [NotNull]
        IEnumerable<string> ResourceCatalogue { get; }

        [CanBeNull]
        IMultimediaResource AcquireResource([NotNull] string resourceId);
    }
}
