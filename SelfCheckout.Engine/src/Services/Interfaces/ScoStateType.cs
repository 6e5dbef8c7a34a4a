/*
 * Terminal states from Offline through the receipt activities to ReceiptPayment; Offline is the
 * zero default.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public enum ScoStateType
    {
        Offline = 0,
        Closed = 1,
        AwaitingCustomer = 2,
        ReceiptIdle = 3,
        ReceiptAddArticle = 4,
        ReceiptRemoveArticle = 5,
        ReceiptPayment = 6,
        Locked = 7,
        Shutdown = 8,
        None = 9
    }
}
