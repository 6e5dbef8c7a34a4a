/*
 * Kinds of fiscal receipt; StandardReceipt is zero and so the default value.
 */
namespace SelfCheckout.Engine.External.CashRegister.Receipt.Interfaces
{
    public enum FiscalReceiptType
    {
        StandardReceipt = 0,
        StandardWithNip = 1,
        FullInvoice = 2,
        SimplifiedInvoice = 3
    }
}
