/*
 * Success is 0, so an unset status reads as Success, not Error.
 */
namespace SelfCheckout.CashRegister.Responses
{
    public enum TransactionCreationStatus
    {
        Success,
        PrinterNotCapable,
        ReceiptAlreadyOpen,
        NoConnection,
        Cancellation,
        Error
    }
}
