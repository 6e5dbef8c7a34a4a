namespace SelfCheckout.CashRegister.Entities
{
    public enum CashRegisterState
    {
        Unknown,

        Closed,

        Opened,

        Receipt,

        Payment
    }
}
