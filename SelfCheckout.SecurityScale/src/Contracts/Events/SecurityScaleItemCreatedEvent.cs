/*
 * Item event that carries the quantity, weight, optional tolerance and light flag for a PLU.
 */
using Core.Types;
using JetBrains.Annotations;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemCreatedEvent : SecurityScaleItemManipulatingEvent
    {
        public Decimal3 Quantity { get; }
        public int Weight { get; }
        public int? Tolerance { get; }
        public bool IsLightItem { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemCreatedEvent([NotNull] string articlePlu, Decimal3 quantity, int weight,
                                             int tolerance, bool isLightItem)
            : base(articlePlu)
        {
            Quantity = quantity;
            Weight = weight;
            // A tolerance of zero or below is stored as null. For example, 0 or -5 becomes null
            // and 25 stays 25. The tolerance-modify event keeps whatever int? it is given.
            Tolerance = tolerance > 0 ? tolerance : (int?) null;
            IsLightItem = isLightItem;
        }
    }
}
