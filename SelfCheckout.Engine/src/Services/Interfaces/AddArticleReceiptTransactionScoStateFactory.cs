/*
 * Builds add-article states. It takes the added positions from the trigger when the trigger
 * carries them and otherwise gives the state an empty list.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class AddArticleReceiptTransactionScoStateFactory : IScoStateFactory
    {
        private readonly IScoStateService scoStateService;

        public IScoState Create(ScoStateTransitionTrigger transitionTrigger,
            ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
        {
            // This is the default for any other trigger type, which then gets an empty list.
            IEnumerable<ReceiptPosition> addedPositions = new List<ReceiptPosition>();

            // Only a TransactionArticleAddedScoStateTransitionTrigger supplies positions. The cast
            // below cannot fail because this type test comes first.
            if (transitionTrigger is TransactionArticleAddedScoStateTransitionTrigger)
            {
                addedPositions = ((TransactionArticleAddedScoStateTransitionTrigger)transitionTrigger).AddedPositions;
            }

            return new AddArticleReceiptTransactionScoState(scoStateService, attendantMode, workstationMode, addedPositions, new GenericScoStateTransitionControllerFactory(onScoStateActivityPhaseCompleted), onScoStateActivityPhaseCompleted);
        }

        public AddArticleReceiptTransactionScoStateFactory(IScoStateService scoStateService)
        {
            this.scoStateService = scoStateService;
        }
    }
}
