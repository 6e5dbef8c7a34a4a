/*
 * Weighing event that holds two weights alongside the add request: the scale reading passed as
 * scaleRealWeight and a separate Weight.
 */
using JetBrains.Annotations;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleReceiptItemAddingEvent : SecurityScaleWeighingEvent
    {
        /// <summary>
        /// The constructor stores both values as given and does not relate them to each other.
        /// </summary>
        public int ScaleRealWeight { get; }
        public int Weight { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleReceiptItemAddingEvent(int scaleRealWeight, [NotNull] SignalItemAddRequest addRequest,
                                                   int weight)
            : base(addRequest)
        {
            ScaleRealWeight = scaleRealWeight;
            Weight = weight;
        }
    }
}
