/*
 * Barcode protocol that enables and disables the scanner by writing fixed byte sequences to the
 * serial port and returns scan text unchanged. Its commands are the same bytes
 * FenviviaAsciiQrCodeProtocol sends; only the decoding of scans differs.
 */
using System.IO.Ports;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver.Protocols
{
    class FenviviaProtocol : IBarcodeProtocol
    {
        public bool SupportsEnablingAndDisabling
        {
            get { return true; }
        }

        public void SendEnableCommand(SerialPort port)
        {
            port.Write(EnableCommand, 0, EnableCommand.Length);
        }

        public void SendDisableCommand(SerialPort port)
        {
            port.Write(DisableCommand, 0, DisableCommand.Length);
        }

        public string GetDecodedString(string rawData)
        {
            return rawData;
        }

        private readonly static byte[] EnableCommand = { 0x32, 0x33, 0x03 };
        private readonly static byte[] DisableCommand = { 0x32, 0x42, 0x03 };
    }
}
