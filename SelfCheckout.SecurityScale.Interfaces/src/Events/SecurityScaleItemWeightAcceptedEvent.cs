/*
 * Scale event pairing a SignalItemAddRequest with a weight value, dispatched to its own visitor
 * overload; the reconcile builder maps it to the weight-accepted message key.
 */
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.CashRegister.Entities;
using Core.Types;

namespace SelfCheckout.SecurityScale.Interfaces.Events
{
    public class SecurityScaleItemWeightAcceptedEvent : SecurityScaleEvent
    {
        public SignalItemAddRequest AddRequest { get; }
        public Article Article => AddRequest.Article;
        public string Plu => AddRequest.ArticlePlu;
        public Decimal3 Quantity => AddRequest.Quantity;

        /// <summary>
        /// Stored apart from the request; article, PLU and quantity come from AddRequest on each
        /// access.
        /// </summary>
        public int Weight { get; }

        public SecurityScaleItemWeightAcceptedEvent(SignalItemAddRequest addRequest, int weight)
        {
            AddRequest = addRequest;
            Weight = weight;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
