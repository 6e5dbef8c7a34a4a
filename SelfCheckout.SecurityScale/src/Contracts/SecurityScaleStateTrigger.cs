/*
 * Triggers passed to the security scale state machine's Fire. The members have no explicit values,
 * so they number from zero in declaration order.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    public enum SecurityScaleStateTrigger
    {
        NoActivity,

        ReceiptFinished,

        NewReceiptItem,

        VoidReceiptItems,

        UnexpectedWeightDecrease,

        UnexpectedWeightIncrease,

        WeightReconciled,

        AssistanceRequired,

        ScalesNotEmpty,

        InitialBasketAcceptanceRequired
    }
}
