/*
 * Error event that holds the ArticleDto it concerns; Accept passes the event to the visitor's
 * Visit overload for this concrete type.
 */
using JetBrains.Annotations;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleErrorNoLightItemEvent : SecurityScaleErrorEvent
    {
        public ArticleDto Article { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleErrorNoLightItemEvent([NotNull] ArticleDto article)
        {
            Article = article;
        }
    }
}
