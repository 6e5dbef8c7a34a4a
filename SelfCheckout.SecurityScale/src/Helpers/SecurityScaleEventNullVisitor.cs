/*
 * Gives a do-nothing implementation of ISecurityScaleEventVisitor, with one empty Visit overload
 * for each security scale event type. A visitor that cares about only a few events can derive from
 * it and override just those overloads. Every other event that reaches it is ignored without error
 * instead of needing a stub in each visitor. SourceBasedBuilder and ArticleCollector in
 * WeightReconcileBeginEventBuilder are built this way: each overrides a handful of overloads and
 * inherits empty handling for the rest.
 */
namespace SelfCheckout.SecurityScale.Helpers
{
    using SecurityScale.Contracts;
    using SecurityScale.Contracts.Events;


    internal class SecurityScaleEventNullVisitor : ISecurityScaleEventVisitor
    {
        /// <summary>
        /// Each virtual overload does nothing on purpose. Overriding one is how a derived visitor
        /// reacts to that one event type, while the overloads it does not override keep returning
        /// at once without reading the event.
        /// </summary>
        public virtual void Visit(SecurityScaleErrorGeneralEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemNotFoundEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemWeightNotFoundEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
        {
        }
     
        public virtual void Visit(SecurityScaleItemWeightAcceptedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemWeightRejectedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleNotEmptyEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleReceiptItemAddingEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleReceiptItemAddedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
        {
        }
        
        public virtual void Visit(SecurityScaleReceiptItemsRemovingEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleReceiptItemRemovedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleUnexpectedAddEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleUnexpectedRemoveEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleWeightOverloadedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleWeightReconciledEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleErrorNoLightItemEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleReceiptClearEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleReceiptClearedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleTareEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleCustomerOwnBagEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemHasLightWeightsEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleItemHasNonLightWeightsEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleWeightOverloadRiskEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleTransactionStartEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
        {
        }

        public virtual void Visit(SecurityScaleTransactionEndEvent @event)
        {
        }
        /// <summary>
        /// Unlike the overloads above, these five are not declared virtual, so a derived class
        /// cannot override them. They stay empty for every visitor built on this class, including
        /// SourceBasedBuilder and ArticleCollector.
        /// </summary>
        public void Visit(SecurityScaleItemWeightsRemovedEvent @event)
        {
        }

        public void Visit(SecurityScaleItemModifyToleranceEvent @event)
        {
        }

        public void Visit(SecurityScaleItemModifyClassificationEvent @event)
        {
        }

        public void Visit(SecurityScaleItemCreatedEvent @event)
        {
        }

        public void Visit(SecurityScaleItemWeightCreatedEvent @event)
        {
        }

    }
}
