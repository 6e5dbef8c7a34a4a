/*
 * Plain scope values from zero to three; default(Scope) is User.
 */
namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    internal enum Scope
    {
        User = 0,
        Terminal = 1,
        System = 2,
        Global = 3
    }
}
