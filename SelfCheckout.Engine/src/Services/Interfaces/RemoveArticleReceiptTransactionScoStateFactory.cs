/*
 * Creates the SCO state for removing articles from the receipt, taking the removed positions from
 * the trigger when it carries them. Each created state gets its own
 * GenericScoStateTransitionControllerFactory with no-op completion guards and the same
 * phase-completed event.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
	internal class RemoveArticleReceiptTransactionScoStateFactory : IScoStateFactory
	{
		private readonly IScoStateService scoStateService;

		public IScoState Create(
			ScoStateTransitionTrigger transitionTrigger,
			ScoStateAttendantMode attendantMode,
			ScoStateWorkstationMode workstationMode,
			OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
		{
			// Any other trigger type leaves this list empty, so the state is built with no
			// processing positions rather than with null.
			IEnumerable<ReceiptPosition> removedPositions = new List<ReceiptPosition>();

			if (transitionTrigger is TransactionArticleRemovedScoStateTransitionTrigger trigger)
			{
				removedPositions = trigger.RemovedPositions;
			}

			return new RemoveArticleReceiptTransactionScoState
			(
				scoStateService,
				attendantMode,
				workstationMode,
				removedPositions,
				new GenericScoStateTransitionControllerFactory(onScoStateActivityPhaseCompleted),
				onScoStateActivityPhaseCompleted
			);
		}

		public RemoveArticleReceiptTransactionScoStateFactory(IScoStateService scoStateService)
		{
			this.scoStateService = scoStateService;
		}
	}
}
