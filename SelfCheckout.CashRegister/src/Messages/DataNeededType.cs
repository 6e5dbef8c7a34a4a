/*
 * Kinds of data that can be needed, with explicit values 0 to 5.
 */
namespace SelfCheckout.CashRegister.Messages
{
    public enum DataNeededType
    {
        Barcode = 0,
        String = 1,
        ListSelection = 2,
        PriceSelection = 3,
        AttendantString = 4,
        CustomerMoneyAmount = 5
    }
}
