/*
 * Bit flags for a card reader's state; every value is a distinct power of two so states combine,
 * and Unaware is zero, so HasFlag(Unaware) is always true.
 */
using System;

namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums
{
    [Flags]
    internal enum CardReaderEvent
    {
        Unaware = 0,
        Ignore = 1,
        Changed = 2,
        Unknown = 4,
        Unavailable = 8,
        Empty = 16,
        Present = 32,
        Airmatch = 64,
        Exclusive = 128,
        Inuse = 256,
        Mute = 512,
        Unpowered = 1024
    }
}
