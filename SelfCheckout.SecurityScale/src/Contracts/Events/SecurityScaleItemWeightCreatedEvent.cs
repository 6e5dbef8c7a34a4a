/*
 * Item-manipulating event that carries a quantity and a weight for a PLU; unlike the
 * weights-removed event, both values are required.
 */
using Core.Types;
using JetBrains.Annotations;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemWeightCreatedEvent : SecurityScaleItemManipulatingEvent
    {
        public Decimal3 Quantity { get; }
        public int Weight { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemWeightCreatedEvent([NotNull] string articlePlu, Decimal3 quantity, int weight)
            : base(articlePlu)
        {
            Quantity = quantity;
            Weight = weight;
        }
    }
}
