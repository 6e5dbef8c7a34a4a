namespace SelfCheckout.CashRegister
{
    public enum ReceiptProcessingState
    {
        /// <summary>
        /// General state when composing the receipt.
        /// </summary>
        Composing,

        /// <summary>
        /// State in which a payment is added and waiting for completion.
        /// </summary>
        EnteringPayments,

        /// <summary>
        /// The receipt is being closed.
        /// </summary>
        Close,
        SCO = Composing,
        Payment = EnteringPayments
    }
}
