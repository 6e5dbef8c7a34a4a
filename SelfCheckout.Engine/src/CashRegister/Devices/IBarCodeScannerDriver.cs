/*
 * Barcode scanner driver contract: open, read scanned codes, close, and optionally enable or
 * disable according to SupportsEnablingAndDisabling.
 */
using System;
using CashRegister.Base.Interfaces;

namespace CashRegister.Devices
{
    public interface IBarCodeScannerDriver : IDriver, IDisposable
    {
        string GetScannedCode();
        bool Open();
        bool Close();
        bool SupportsEnablingAndDisabling { get; }
        void Enable();
        void Disable();
    }
}
