/*
 * Four plain, non-flag disposition values numbered zero to three; default(Disposition) is Leave.
 */
namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    internal enum Disposition
    {
        Leave = 0,
        Reset = 1,
        Unpower = 2,
        Eject = 3
    }
}
