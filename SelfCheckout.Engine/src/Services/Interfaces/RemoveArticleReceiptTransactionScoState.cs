/*
 * Handles a receipt right after articles are removed. The removed positions become its processing
 * positions, and processing only asks the state service for a TransactionIdleRequested transition,
 * mirroring the add-article state.
 */
using SelfCheckout.CashRegister.Entities;

using System.Collections.Generic;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class RemoveArticleReceiptTransactionScoState : ScoState
    {
        private readonly IScoStateService scoStateService;

        public RemoveArticleReceiptTransactionScoState(
            IScoStateService scoStateService,
            ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode, 
            IEnumerable<ReceiptPosition> removedPositions, 
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
            : base(ScoStateType.ReceiptRemoveArticle, attendantMode, workstationMode, removedPositions, 
                transitionControllerFactory, onScoStateActivityPhaseCompleted)
        {
            this.scoStateService = scoStateService;
        }

        protected override void OnProcessing()
        {
            // This request is the only way this class moves on; processing does no work on the
            // positions itself.
            scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionIdleRequested);
        }
    }
}
