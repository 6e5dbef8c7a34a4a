/*
 * Lists NFC card types a reader can report; NoCard and Unrecognized reuse the values of None and
 * Undefined, so each pair compares equal.
 */
using System;
namespace SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums
{
    [Flags]
    public enum CardType
    {
        None = 0x0000,
        NoCard = None,
        MifareClassic1k = 0x0001,
        MifareClassic4k = 0x0002,
        MifareUltralight = 0x0003,
        MifareMini = 0x26,
        TopazJewel = 0xF004,
        FeliCa212K = 0xF011,
        FeliCa424K = 0xF012,
        Undefined = 0xFFFF,
        Unrecognized = Undefined
    }
}
