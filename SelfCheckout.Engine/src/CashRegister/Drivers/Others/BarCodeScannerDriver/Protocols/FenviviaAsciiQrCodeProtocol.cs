/*
 * Barcode protocol that enables or disables the scanner by writing fixed byte commands and expands
 * hex-encoded QR code scans into ASCII text; any other scan passes through unchanged.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System;

namespace CashRegister.Drivers.Others.BarCodeScannerDriver.Protocols
{
    class FenviviaAsciiQrCodeProtocol : IBarcodeProtocol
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
            // A scan is treated as hex-encoded QR data only if it starts with "]Q" followed by a
            // digit 0–6. After those three characters, each pair of hex digits becomes one byte:
            // "]Q1414243" gives "]Q1ABC". A lone trailing digit is dropped, and a non-hex pair
            // makes Convert.ToByte throw.
            if (rawData.StartsWith("]Q") && rawData.Length > 2 && Array.IndexOf(qrCodeSymbologyNumbers, rawData[2]) > -1)
            {
                var outputBuffer = new List<byte>();
                for (int index = 3; index < rawData.Length - 1; index += 2)
                {
                    outputBuffer.Add(Convert.ToByte(rawData.Substring(index, 2), 16));
                }
                return rawData.Substring(0, 3) + Encoding.ASCII.GetString(outputBuffer.ToArray());
            }
            return rawData;
        }

        private readonly static char[] qrCodeSymbologyNumbers = {'0', '1', '2', '3', '4', '5', '6'};
        /// <summary>
        /// These are the same byte sequences FenviviaProtocol sends.
        /// </summary>
        private readonly static byte[] EnableCommand = { 0x32, 0x33, 0x03 };
        private readonly static byte[] DisableCommand = { 0x32, 0x42, 0x03 };
    }
}
