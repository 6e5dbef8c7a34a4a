/*
 * Input kinds with explicit values 0 to 4, so reordering keeps their numbers.
 */
namespace SelfCheckout.CashRegister.Entities.PosAction
{
    public enum InputType
    {
        Amount = 0,
        Numeric = 1,
        Alphanumeric = 2,
        All = 3,
        BarcodeOnly = 4
    }
}
