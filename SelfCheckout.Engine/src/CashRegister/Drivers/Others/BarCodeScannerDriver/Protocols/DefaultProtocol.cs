/*
 * Pass-through barcode protocol: it reports that it cannot enable or disable, sends no commands
 * and returns the scan text unchanged. The driver uses it by default and for unknown protocol
 * names.
 */
using System.IO.Ports;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver.Protocols
{
    internal class DefaultProtocol : IBarcodeProtocol
    {
        public bool SupportsEnablingAndDisabling
        {
            get { return false; }
        }

        public void SendEnableCommand(SerialPort port)
        {
        }

        public void SendDisableCommand(SerialPort port)
        {
        }

        public string GetDecodedString(string rawData)
        {
            return rawData;
        }
    }
}
