/*
 * NFC reader driver contract in which reading a card's UID, ATR and type, and exchanging a
 * command, each take a timeout. ExecuteCommand takes its send buffer by ref.
 */
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;
using CashRegister.Base.Interfaces;
using System;

namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver
{
    public interface INfcDriver : IDriver, IDisposable
    {
        void Init();
        string GetUid(int timeout);
        byte[] GetAtr(int timeout);
        CardType GetCardType(int timeout);
        string ExecuteCommand(int timeout, ref byte[] sendBuffer);
        void CancelOperation();
    }
}
