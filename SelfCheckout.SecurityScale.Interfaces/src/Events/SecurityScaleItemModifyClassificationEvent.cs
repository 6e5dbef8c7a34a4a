/*
 * Item-data event carrying a PLU and a light-item flag, dispatched to its own visitor overload;
 * unlike the created event it holds no weight or tolerance.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemModifyClassificationEvent : SecurityScaleItemManipulatingEvent
    {
        public bool IsLightItem { get; }

        public SecurityScaleItemModifyClassificationEvent(string articlePlu, bool isLightItem)
            : base(articlePlu)
        {
            IsLightItem = isLightItem;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
