/*
 * Message recipients; Sco aliases Customer at 0, and UTC is 3.
 */
namespace SelfCheckout.CashRegister.Messages
{
    public enum Recipient
    {
        Customer = 0,
        Attendant = 1,
        CashRegister,
        UTC,
        Sco = Customer
    }
}
