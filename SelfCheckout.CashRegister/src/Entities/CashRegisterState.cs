namespace SelfCheckout.CashRegister.Entities
{
    public enum CashRegisterState
    {
        Unknown,

        Closed,

        Opened,

        Receipt,

        Payment,

        WaitingForInitialization,

        WaitingForLogin,

        Ready,

        // The lane's vocabulary: no connection, no cashier logged in, ready for a transaction.
        Disconnected = WaitingForInitialization,
        Idle = WaitingForLogin,
        IdleTransaction = Ready,
        OpenTransaction = Receipt
    }
}
