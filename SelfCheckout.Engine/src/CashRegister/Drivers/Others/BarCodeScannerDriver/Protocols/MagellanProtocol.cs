/*
 * Barcode protocol chosen for the names "magellan" and "datalogic": it enables and disables the
 * scanner by writing single characters to the port and leaves scan text unchanged.
 */
using System.IO.Ports;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver.Protocols
{
    class MagellanProtocol : IBarcodeProtocol
    {
        public bool SupportsEnablingAndDisabling
        {
            get { return true; }
        }

        public void SendEnableCommand(SerialPort port)
        {
            // SerialPort.Write(string) encodes the text with the port's Encoding before sending.
            port.Write("E");
        }

        public void SendDisableCommand(SerialPort port)
        {
            port.Write("D");
        }

        public string GetDecodedString(string rawData)
        {
            return rawData;
        }
    }
}
