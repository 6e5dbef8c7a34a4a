/*
 * Exposes the state being processed, and is observable with itself as the pushed value.
 */
using System;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IScoStateProcessingRegistrationGuard : IObservable<IScoStateProcessingRegistrationGuard>
    {
        IScoState ProcessingState { get; }
    }
}
