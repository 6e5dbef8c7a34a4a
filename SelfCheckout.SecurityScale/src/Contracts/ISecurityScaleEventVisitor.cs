/*
 * Visitor contract over the security scale event types, with one Visit overload for each concrete
 * event class, so an implementation can handle each kind without type checks. C# picks an overload
 * from the argument's compile-time type. A caller holding an event as its base type therefore
 * cannot reach the specific overload directly; it needs a double-dispatch step that calls Visit
 * from within the concrete event. Adding an event type means adding an overload here, and every
 * implementer must then supply it.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using SelfCheckout.SecurityScale.Contracts.Events;

    public interface ISecurityScaleEventVisitor
    {
        void Visit(SecurityScaleErrorGeneralEvent @event);

        void Visit(SecurityScaleItemNotFoundEvent @event);

        void Visit(SecurityScaleItemWeightNotFoundEvent @event);

        void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event);

        void Visit(SecurityScaleItemWeightAcceptedEvent @event);
        
        void Visit(SecurityScaleItemWeightRejectedEvent @event);

        void Visit(SecurityScaleNotEmptyEvent @event);

        /// <summary>
        /// Receipt changes come in paired forms: item adding and added, items removing and item
        /// removed, clear and cleared. Each form is a separate overload, so a visitor can react to
        /// each one independently.
        /// </summary>
        void Visit(SecurityScaleReceiptItemAddingEvent @event);

        void Visit(SecurityScaleReceiptItemAddedEvent @event);

        void Visit(SecurityScaleAbandonReceiptAddItemEvent @event);

        void Visit(SecurityScaleReceiptItemsRemovingEvent @event);

        void Visit(SecurityScaleReceiptItemRemovedEvent @event);

        void Visit(SecurityScaleUnexpectedAddEvent @event);

        void Visit(SecurityScaleUnexpectedRemoveEvent @event);

        void Visit(SecurityScaleWeightOverloadedEvent @event);

        void Visit(SecurityScaleWeightReconciledEvent @event);

        void Visit(SecurityScaleErrorNoLightItemEvent @event);

        void Visit(SecurityScaleReceiptClearEvent @event);

        void Visit(SecurityScaleReceiptClearedEvent @event);

        void Visit(SecurityScaleTareEvent @event);

        void Visit(SecurityScaleCustomerOwnBagEvent @event);

        /// <summary>
        /// Own-bag handling has three overloads: the request, its confirmation and its rejection.
        /// </summary>
        void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event);

        void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event);

        void Visit(SecurityScaleItemHasLightWeightsEvent @event);

        void Visit(SecurityScaleItemHasNonLightWeightsEvent @event);

        void Visit(SecurityScaleWeightOverloadRiskEvent @event);

        void Visit(SecurityScaleTransactionStartEvent @event);

        /// <summary>
        /// Kept apart from plain transaction start, so a visitor can treat a transaction begun with
        /// an initial basket differently.
        /// </summary>
        void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event);

        void Visit(SecurityScaleTransactionEndEvent @event);

        void Visit(SecurityScaleItemWeightsRemovedEvent @event);

        void Visit(SecurityScaleItemModifyToleranceEvent @event);

        void Visit(SecurityScaleItemModifyClassificationEvent @event);

        void Visit(SecurityScaleItemCreatedEvent @event);

        void Visit(SecurityScaleItemWeightCreatedEvent @event);
    }
}
