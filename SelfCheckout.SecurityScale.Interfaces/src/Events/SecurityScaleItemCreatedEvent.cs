/*
 * Scale event describing item data to create: quantity, weight, an optional tolerance and a
 * light-item flag, with the PLU held by the base.
 */
using Core.Types;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemCreatedEvent : SecurityScaleItemManipulatingEvent
    {
        public Decimal3 Quantity { get; }
        public int Weight { get; }
        public int? Tolerance { get; }
        public bool IsLightItem { get; }

        public SecurityScaleItemCreatedEvent(string articlePlu, Decimal3 quantity, int weight, int tolerance, bool isLightItem)
            : base(articlePlu)
        {
            Quantity = quantity;
            Weight = weight;
            // Zero or negative tolerance becomes null, so 0 and -5 both mean none while 15 stays
            // 15.
            Tolerance = tolerance > 0 ? (int?)tolerance : null;
            IsLightItem = isLightItem;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
