/*
 * Result codes of the smart-card calls that the driver tells apart: zero is success, and Cancelled
 * is what a wait stopped by CancelOperation returns.
 */
namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    internal enum CardReaderError : uint
    {
        Success = 0,
        Cancelled = 0x80100002
    }
}
