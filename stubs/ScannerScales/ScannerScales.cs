/*
 * Stand-ins for the serial scanners and scales of SelfCheckout.Engine's device adapters (CashRegister.Devices), each on
 * the far end of a socat pty pair as the devices of stubs/DevicesSim (whose CAS scale also stands in for
 * the Medesa Basic SP scale, which speaks the same protocol).
 */
using System.Globalization;
using System.Text;
using Stubs.DevicesSim;

namespace Stubs.ScannerScales
{
    /// <summary>A serial barcode scanner: sends each scanned code followed by the terminator; records the commands it gets.</summary>
    public class SerialScanner : Device
    {
        public string Terminator { get; set; } = "\r\n";

        public void Scan(string code)
        {
            Write(code + Terminator);
        }

        protected override void Run()
        {
            while (true)
            {
                Record(((char)ReadByte()).ToString());
            }
        }
    }

    /// <summary>
    /// DS980 scale: ENQ is answered with the status byte, the weight condition byte, CR, the net-weight header '0',
    /// the weight in kg (6 characters), CR LF.
    /// </summary>
    public class Ds980Scale : Device
    {
        public const byte WeightStable = 2;

        public decimal WeightKg { get; set; }

        public byte Condition { get; set; } = WeightStable;

        protected override void Run()
        {
            while (true)
            {
                if (ReadByte() == 0x05)
                {
                    Write(new byte[] { 0, Condition, (byte)'\r', (byte)'0' });
                    Write(WeightKg.ToString("00.000", CultureInfo.InvariantCulture) + "\r\n");
                }
            }
        }
    }

    /// <summary>
    /// DataLogic scanner-scale (SASI): scanned codes go out as "S08" code CR; "S14" CR is answered with "S144" and the
    /// weight in grams (5 digits) CR, or with "S14" and the error digit CR when Error is set; "S01"/"S02" enable and
    /// disable the scanner.
    /// </summary>
    public class DataLogicScannerScale : Device
    {
        public int WeightGrams { get; set; }

        public char? Error { get; set; }

        public void Scan(string code)
        {
            Write("S08" + code + "\r");
        }

        protected override void Run()
        {
            var command = new StringBuilder();
            while (true)
            {
                int b = ReadByte();
                if (b != '\r')
                {
                    command.Append((char)b);
                    continue;
                }
                Record(command.ToString());
                if (command.ToString() == "S14")
                {
                    Write(Error.HasValue ? "S14" + Error + "\r" : "S144" + WeightGrams.ToString("00000", CultureInfo.InvariantCulture) + "\r");
                }
                command.Clear();
            }
        }
    }
}
