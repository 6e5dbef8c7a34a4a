/*
 * Item-manipulating event that pairs an article PLU with an IsLightItem flag; it carries no weight
 * or quantity.
 */
using JetBrains.Annotations;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemModifyClassificationEvent : SecurityScaleItemManipulatingEvent
    {
        public bool IsLightItem { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemModifyClassificationEvent([NotNull] string articlePlu, bool isLightItem)
            : base(articlePlu)
        {
            IsLightItem = isLightItem;
        }
    }
}
