/*
 * Serial protocol for one kind of scanner: it sends enable and disable commands over a SerialPort
 * and turns raw received data into the decoded string.
 */
using System.IO.Ports;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver
{
    interface IBarcodeProtocol
    {
        bool SupportsEnablingAndDisabling { get; }

        void SendEnableCommand(SerialPort port);

        void SendDisableCommand(SerialPort port);

        string GetDecodedString(string rawData);
    }
}
