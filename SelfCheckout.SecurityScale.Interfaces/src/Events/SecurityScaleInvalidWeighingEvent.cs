/*
 * Abstract base for weighing mismatches that adds a weight difference and passes the add request
 * on to SecurityScaleWeighingEvent; subclasses supply Accept.
 */
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public abstract class SecurityScaleInvalidWeighingEvent : SecurityScaleWeighingEvent
    {
        public int DeltaWeight { get; }

        protected SecurityScaleInvalidWeighingEvent(int deltaWeight, SignalItemAddRequest addRequest)
            : base(addRequest)
        {
            DeltaWeight = deltaWeight;
        }
    }
}
