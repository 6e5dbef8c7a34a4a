/*
 * Reports the outcome of opening a transaction and the current receipt.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class OpenTransactionResponse : Response
    {
        public TransactionCreationStatus Status { get; set; }
        public ReceiptDto CurrentReceipt { get; set; }
    }
}
