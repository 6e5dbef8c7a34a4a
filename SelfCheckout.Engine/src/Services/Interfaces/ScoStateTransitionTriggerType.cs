/*
 * Kinds of event that may move the state machine, used by RequestTransition and Configure.
 * TransactionOpenedWithNonEmptyReceipt is distinct from TransactionOpened, and values run from
 * zero without gaps.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public enum ScoStateTransitionTriggerType
    {
        WorkstationInitialized = 0,
        WorkstationOpened = 1,
        WorkstationClosed = 2,
        TransactionOpened = 3,
        TransactionOpenedWithNonEmptyReceipt = 4,
        TransactionArticleAdded = 5,
        TransactionArticleRemoved = 6,
        TransactionIdleRequested = 7,
        TransactionVoided = 8,
        TransactionClosed = 9,
        PaymentRequested = 10,
        PaymentCancelled = 11,
        ChangePaymentLanguage = 12
    }
}
