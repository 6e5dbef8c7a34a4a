/*
 * Item-data event carrying a PLU and a nullable tolerance, dispatched to its own visitor overload.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemModifyToleranceEvent : SecurityScaleItemManipulatingEvent
    {
        public int? Tolerance { get; }

        public SecurityScaleItemModifyToleranceEvent(string articlePlu, int? tolerance)
            : base(articlePlu)
        {
            Tolerance = tolerance;
        }

        /// <summary>
        /// The PLU-only form leaves Tolerance null; unlike the created event, a zero passed to the
        /// other constructor stays zero.
        /// </summary>
        public SecurityScaleItemModifyToleranceEvent(string articlePlu)
            : this(articlePlu, null)
        {
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
