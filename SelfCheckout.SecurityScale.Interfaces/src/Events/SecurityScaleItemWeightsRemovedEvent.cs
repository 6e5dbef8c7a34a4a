/*
 * Item-data event for a PLU whose quantity and weight are both optional, dispatched to its own
 * visitor overload.
 */
using Core.Types;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemWeightsRemovedEvent : SecurityScaleItemManipulatingEvent
    {
        public Decimal3? Quantity { get; }
        public int? Weight { get; }

        public SecurityScaleItemWeightsRemovedEvent(string articlePlu, Decimal3? quantity, int? weight)
            : base(articlePlu)
        {
            Quantity = quantity;
            Weight = weight;
        }

        /// <summary>
        /// The PLU-only form leaves both Quantity and Weight null, so the event names the article
        /// with no amount.
        /// </summary>
        public SecurityScaleItemWeightsRemovedEvent(string articlePlu)
            : this(articlePlu, null, null)
        {
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
