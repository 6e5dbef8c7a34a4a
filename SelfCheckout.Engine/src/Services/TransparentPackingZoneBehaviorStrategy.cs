/*
 * Implements every packing-zone hook as an empty method, so a workstation using this strategy gets
 * no packing-zone reactions for workstation, transaction or article events. It keeps no state and
 * needs no dependencies, which is why it has a public parameterless form.
 */
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Basic strategy for packing zone.
    /// </summary>
    public class TransparentPackingZoneBehaviorStrategy : IPackingZoneBehaviorStrategy
    {
        public void OnWorkstationOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }
        public void OnTransactionOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }
        public void OnTransactionFinished(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }

        /// <summary>
        /// Unlike the default strategy, adding an article plays no message here.
        /// </summary>
        public void OnAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleAddedScoStateTransitionTrigger transitionTrigger) { }
        public void OnAbandonAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) { }
        public void OnRemoveArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) { }
    }
}
