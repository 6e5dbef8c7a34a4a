/*
 * Error scale event that carries the cash-register Article it concerns and dispatches itself to
 * the matching visitor overload.
 */
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleErrorNoLightItemEvent : SecurityScaleErrorEvent
    {
        public Article Article { get; }

        public SecurityScaleErrorNoLightItemEvent(Article article)
        {
            Article = article;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
