/*
 * Normal is 0, so an unset TransactionType means Normal, not Invoice.
 */
namespace SelfCheckout.CashRegister.Requests
{
    public enum TransactionType
    {
        Normal,
        Invoice
    }
}
