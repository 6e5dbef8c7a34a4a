/*
 * Abstract base that adds DeltaWeight to the add request held by SecurityScaleWeighingEvent; the
 * not-found and weight-mismatch events derive from it.
 */
using JetBrains.Annotations;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public abstract class SecurityScaleInvalidWeighingEvent : SecurityScaleWeighingEvent
    {
        public int DeltaWeight { get; }

        protected SecurityScaleInvalidWeighingEvent(int deltaWeight, [NotNull] SignalItemAddRequest addRequest)
            : base(addRequest)
        {
            DeltaWeight = deltaWeight;
        }
    }
}
