/*
 * Describes what caused an SCO state transition. Every trigger carries a type fixed at
 * construction, and subclasses add the data that type needs. The article-removed trigger carries
 * the removed positions, which the remove-article state factory reads. The article-added trigger
 * carries the added positions, the PLU input mode and optional weighing data, and
 * GenericScoStateTransitionTrigger covers types that need no extra data.
 */
using System.Collections.Generic;
using CashRegister.Entities;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public abstract class ScoStateTransitionTrigger
	{
		public ScoStateTransitionTriggerType Type { get; }

		public bool IsTransactionOpenedTrigger()
		{
			// Opening with an already filled receipt counts as an opening too.
			return Type == ScoStateTransitionTriggerType.TransactionOpened ||
				   Type == ScoStateTransitionTriggerType.TransactionOpenedWithNonEmptyReceipt;
		}

		public bool IsTransactionClosedTrigger()
		{
			// Voided counts as closed; the alert revokers test this same pair of types inline.
			return Type == ScoStateTransitionTriggerType.TransactionVoided ||
				   Type == ScoStateTransitionTriggerType.TransactionClosed;
		}

		protected ScoStateTransitionTrigger(ScoStateTransitionTriggerType type)
		{
			Type = type;
		}
	}

	public class GenericScoStateTransitionTrigger : ScoStateTransitionTrigger
	{
		public GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType type) : base(type) { }
	}

	/// <summary>
	/// Holds two weights for a weighed article, stored as given with no checks or conversion.
	/// </summary>
	public class WeighedArticleData
	{
		public int EmbeddedWeight { get; }
		public int CollectedWeight { get; }

		public WeighedArticleData(int embeddedWeight, int collectedWeight)
		{
			EmbeddedWeight = embeddedWeight;
			CollectedWeight = collectedWeight;
		}
	}

	public class TransactionArticleAddedScoStateTransitionTrigger : ScoStateTransitionTrigger
	{
		public IReadOnlyList<ReceiptPosition> AddedPositions { get; }
		public PluInputMode PluInputMode { get; }
		/// <summary>
		/// Null unless the creator passed weighing data, because the constructor defaults it to
		/// null, so readers must check it first.
		/// </summary>
		[CanBeNull] public WeighedArticleData WeighedArticleData { get; }

		public TransactionArticleAddedScoStateTransitionTrigger(
			IReadOnlyList<ReceiptPosition> addedPositions,
			PluInputMode pluInputMode,
			[CanBeNull] WeighedArticleData weighedArticleData = null)
			: base(ScoStateTransitionTriggerType.TransactionArticleAdded)
		{
			AddedPositions = addedPositions;
			PluInputMode = pluInputMode;
			WeighedArticleData = weighedArticleData;
		}
	}

	public class TransactionArticleRemovedScoStateTransitionTrigger : ScoStateTransitionTrigger
	{
		public IReadOnlyList<ReceiptPosition> RemovedPositions { get; }

		public TransactionArticleRemovedScoStateTransitionTrigger(IReadOnlyList<ReceiptPosition> removedPositions)
			: base(ScoStateTransitionTriggerType.TransactionArticleRemoved)
		{
			RemovedPositions = removedPositions;
		}
	}
}
