/*
 * Share modes start at one, so default(ShareMode) is zero and matches no named member.
 */
namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    internal enum ShareMode
    {
        Exclusive = 1,
        Shared = 2,
        Direct = 3
    }
}
