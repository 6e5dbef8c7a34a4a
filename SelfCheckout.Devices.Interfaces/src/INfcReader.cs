using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;
using System;

namespace SelfCheckout.Devices.Interfaces
{
    public enum MifareKeyType
    {
        TypeA = 0x60,
        TypeB = 0x61
    }

    /// <summary>
    /// Nfc Reader.
    /// </summary>
    public interface INfcReader : IDevice
    {
        /// <summary>
        /// Begin UID read.
        /// </summary>
        IAsyncResult BeginUidRead(int timeout, AsyncCallback callback, object state);

        IAsyncResult BeginCommandExecute(int timeout, AsyncCallback callback, object state, byte[] sendBuffer);

        /// <summary>
        /// End the read.
        /// </summary>
        /// <returns>The UID.</returns>
        string EndRead(IAsyncResult iar);

        /// <summary>
        /// Reads the UID
        /// </summary>
        string ReadUid(int timeout);

        /// <summary>
        /// Current card type
        /// </summary>
        CardType CardType { get;}

        void AbortRead();
    }
}
