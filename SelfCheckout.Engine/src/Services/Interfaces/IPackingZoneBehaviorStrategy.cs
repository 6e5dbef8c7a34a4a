/*
 * Reacts to workstation and transaction events for the packing zone: each hook gets the
 * registration guard of the state being processed and the trigger that caused it. Opening and
 * finishing hooks take a generic trigger, article hooks take typed triggers.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IPackingZoneBehaviorStrategy
    {
        void OnWorkstationOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger);

        void OnTransactionOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger);

        void OnTransactionFinished(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger);

        void OnAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleAddedScoStateTransitionTrigger transitionTrigger);

        /// <summary>
        /// Abandoning an add uses the removed-article trigger type, not the added-article one.
        /// </summary>
        void OnAbandonAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger);

        void OnRemoveArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger);
    }
}
