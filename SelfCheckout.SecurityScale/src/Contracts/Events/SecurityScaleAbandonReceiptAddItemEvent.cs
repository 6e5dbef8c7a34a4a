/*
 * Carries an item-add request as a scale event and exposes its article, PLU and quantity as
 * read-only views of that request. Accept hands the event to the visitor overload for this exact
 * type.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using Core.Types;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleAbandonReceiptAddItemEvent : SecurityScaleEvent
    {
        public SignalItemAddRequest AddRequest { get; }
        /// <summary>
        /// Each access reads through AddRequest, so a null request given to the constructor fails
        /// here rather than at construction.
        /// </summary>
        public ArticleDto Article => AddRequest.Article;
        public string Plu => AddRequest.ArticlePlu;
        public Decimal3 Quantity => AddRequest.Quantity;

        public SecurityScaleAbandonReceiptAddItemEvent(SignalItemAddRequest addRequest)
        {
            AddRequest = addRequest;
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
