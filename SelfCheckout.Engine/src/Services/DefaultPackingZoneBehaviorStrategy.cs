using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Plays the place-in-bag message when one sale position is added. The other hooks do nothing.
    /// </summary>
    internal class DefaultPackingZoneBehaviorStrategy : IPackingZoneBehaviorStrategy
    {
        private readonly ITaskExecutor taskExecutor;
        private readonly VoiceMessagePlayer voiceMessagePlayer;
        /// <summary>
        /// The message player wraps the given auditory information service.
        /// </summary>
        public DefaultPackingZoneBehaviorStrategy(ITaskExecutor taskExecutor, ICustomerAuditoryInformation auditoryInformation)
        {
            this.taskExecutor = taskExecutor;
            voiceMessagePlayer = new VoiceMessagePlayer(auditoryInformation);
        }

        public void OnWorkstationOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }
        public void OnTransactionOpened(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }
        public void OnTransactionFinished(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) { }

        public void OnAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleAddedScoStateTransitionTrigger transitionTrigger)
        {
            // Additions with several positions at once, or with none, produce no message.
            if (transitionTrigger.AddedPositions.Count == 1)
            {
                taskExecutor.ExecuteAsync(() => { voiceMessagePlayer.Play(VoiceMessage(transitionTrigger.AddedPositions[0])); }); //We should not play file in main thread.
            }
        }
        public void OnAbandonAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) { }
        public void OnRemoveArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) { }

        /// <summary>
        /// Only sale positions map to a message; every other position type yields null.
        /// </summary>
        private AuditoryInformationType? VoiceMessage(CashRegister.Entities.ReceiptPosition position)
        {
            if (position.Type != CashRegister.Entities.ReceiptPositionType.Sale) //In other circumstances user did not buy product
            {
                return null;
            }
            return AuditoryInformationType.PlaceInBag;
        }
    }
}
