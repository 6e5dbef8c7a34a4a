/*
 * Flag set of protocols; Raw sits at bit 16, so it combines with T0 and T1.
 */
using System;

namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    [Flags]
    internal enum Protocol
    {
        Undefined = 0,
        T0 = 1,
        T1 = 2,
        Raw = 65536
    }
}
