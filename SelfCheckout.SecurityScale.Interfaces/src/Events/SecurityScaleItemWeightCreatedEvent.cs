/*
 * Item-data event carrying a PLU, quantity and weight, without the tolerance and light flag of the
 * created event; dispatched to its own visitor overload.
 */
using Core.Types;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemWeightCreatedEvent : SecurityScaleItemManipulatingEvent
    {
        public Decimal3 Quantity { get; }
        public int Weight { get; }

        public SecurityScaleItemWeightCreatedEvent(string articlePlu, Decimal3 quantity, int weight)
            : base(articlePlu)
        {
            Quantity = quantity;
            Weight = weight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
