/*
 * Handles a receipt right after articles are added. The added positions become its processing
 * positions, and processing asks the state service for a TransactionIdleRequested transition.
 */
using SelfCheckout.CashRegister.Entities;

using System.Collections.Generic;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class AddArticleReceiptTransactionScoState : ScoState
    {
        private readonly IScoStateService scoStateService;

        public AddArticleReceiptTransactionScoState(
            IScoStateService scoStateService,
            ScoStateAttendantMode attendantMode,
            ScoStateWorkstationMode workstationMode,
            IEnumerable<ReceiptPosition> addedPositions, 
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
            : base(ScoStateType.ReceiptAddArticle, attendantMode, workstationMode, addedPositions, transitionControllerFactory, onScoStateActivityPhaseCompleted)
        {
            this.scoStateService = scoStateService;
        }

        protected override void OnProcessing()
        {
            // Processing does no work of its own on the positions beyond requesting the idle
            // transition, so the state passes straight on.
            scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionIdleRequested);
        }
    }
}
