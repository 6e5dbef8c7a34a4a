/*
 * Disposable resource identified by a non-null Id.
 */
using System;
using Core.Types;

namespace SelfCheckout.Engine.ResourceManagement.Interfaces
{
    public interface IMultimediaResource : IDisposable
    {
        [NotNull]
        string Id { get; }
    }
}
