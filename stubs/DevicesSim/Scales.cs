/*
 * Stand-ins for the scales the SelfCheckout.Drivers.Scales and .Scales.Wintec drivers talk to, each reporting the weight a test or the command line
 * gives it in its own serial protocol.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Stubs.DevicesSim
{
    /// <summary>CAS standard serial interface: ENQ is answered with ACK, DC1 with the weight frame.</summary>
    public class CasScale : Device
    {
        public decimal WeightKg { get; set; }

        public bool Overload { get; set; }

        protected override void Run()
        {
            while (true)
            {
                int request = ReadByte();
                if (request == 0x05)
                {
                    Write(new byte[] { 0x06 });
                }
                else if (request == 0x11)
                {
                    string body = "S" + (Overload ? "F" : WeightKg < 0 ? "-" : " ") + Math.Abs(WeightKg).ToString("00.000", CultureInfo.InvariantCulture) + "kg";
                    byte bcc = 0;
                    foreach (byte b in Encoding.ASCII.GetBytes(body))
                    {
                        bcc ^= b;
                    }
                    Write(new byte[] { 0x01, 0x02 });
                    Write(body);
                    Write(new byte[] { bcc, 0x03, 0x04 });
                }
            }
        }
    }

    /// <summary>Cat7 scale: ENQ is answered with STX, six weight digits in grams (ones first), decimal point info, ETX.</summary>
    public class Cat7Scale : Device
    {
        public int WeightGrams { get; set; }

        protected override void Run()
        {
            while (true)
            {
                if (ReadByte() != 0x05)
                {
                    continue;
                }
                char[] digits = WeightGrams.ToString("000000", CultureInfo.InvariantCulture).ToCharArray();
                Array.Reverse(digits);
                Write("\x02" + new string(digits) + "3 \x03");
            }
        }
    }

    /// <summary>
    /// Bizerba CSB/DE: EOT-led messages; checksum and price messages are acknowledged (ACK), the status request
    /// is answered "00" (no error), the data request with a record carrying the weight in grams at bytes 6-10.
    /// </summary>
    public class BizerbaScale : Device
    {
        public int WeightGrams { get; set; }

        protected override void Run()
        {
            while (true)
            {
                if (ReadByte() != 0x04)
                {
                    continue;
                }
                if (ReadByte() == 0x05)
                {
                    Record("data");
                    Write("\x02" + "02\x1B" + "0\x1B" + WeightGrams.ToString("00000", CultureInfo.InvariantCulture) + "\x03");
                    continue;
                }
                var message = new StringBuilder();
                for (int b = ReadByte(); b != 0x03; b = ReadByte())
                {
                    message.Append((char)b);
                }
                string text = message.ToString();
                Record(text.Substring(0, 2));
                Write(text.StartsWith("08") ? "\x02" + "08\x1B" + "00\x03" : "\x06");
            }
        }
    }

    /// <summary>
    /// Shekel security scale: W is answered with STX, the weight as ddd.dd and CR (or with a "?" status when
    /// Status is not 0), Q with the status (center of zero after Z), ESC commands with their echo.
    /// </summary>
    public class ShekelScale : Device
    {
        public decimal WeightKg { get; set; }

        public byte Status { get; set; }

        protected override void Run()
        {
            while (true)
            {
                int request = ReadByte();
                if (request == 0x1B)
                {
                    int command = ReadByte();
                    if (command == '3')
                    {
                        ReadByte();
                    }
                    Record("ESC " + (char)command);
                    Write(command == 'V' ? "\x1B" + "V1.07\r" : command == 'X' ? "\x02" + WeightKg.ToString("000.00", CultureInfo.InvariantCulture) + " 51\r" : "\x1B" + (char)command + "\r");
                    continue;
                }
                Record(((char)request).ToString());
                if (request == 'W')
                {
                    Write(Status != 0 ? "\x02?" + (char)Status + "\r" : "\x02" + WeightKg.ToString("000.00", CultureInfo.InvariantCulture) + "\r");
                }
                else if (request == 'Z')
                {
                    WeightKg = 0;
                    Status = 0;
                }
                else if (request == 'Q')
                {
                    Write("\x02?" + (char)(WeightKg == 0 ? 8 : Status) + "\r");
                }
            }
        }
    }

    /// <summary>
    /// Wintec S373: streams "WGT:" lines (condition flags, net weight, P, tare, in kg) every 100 ms and answers
    /// command lines with RET:OK (YTARE moves the given weight from net to tare; unknown commands get RET:NG).
    /// </summary>
    public class S373Scale : Device
    {
        public decimal NetKg { get; set; }

        public decimal TareKg { get; set; }

        public bool Stable { get; set; } = true;

        protected override void Run()
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Write("WGT:" + (Stable ? "1" : "0") + NetKg.ToString("0.000", CultureInfo.InvariantCulture).PadLeft(8) + "P" + TareKg.ToString("0.000", CultureInfo.InvariantCulture).PadLeft(7) + "\r\n");
                        Thread.Sleep(100);
                    }
                }
                catch (Exception)
                {
                    // The pty closed.
                }
            }) { IsBackground = true }.Start();

            while (true)
            {
                string command = ReadLine();
                Record(command);
                if (command.StartsWith("YTARE "))
                {
                    decimal tare = decimal.Parse(command.Substring(6), CultureInfo.InvariantCulture);
                    NetKg -= tare - TareKg;
                    TareKg = tare;
                }
                Write(command.StartsWith("YTARE") || command.StartsWith("RESUME") || command.StartsWith("SETALL") ? "RET:OK\r\n" : "RET:NG\r\n");
            }
        }
    }

    /// <summary>
    /// Fawag ZOT8 weighing unit as a Modbus RTU slave (address 1): holding register 0 holds the state (bit 7 stable,
    /// bit 5 overload), registers 6-7 the net weight in grams; writing 1 to register 0xB0 tares.
    /// </summary>
    public class Zot8Scale : Device
    {
        public int WeightGrams { get; set; }

        public bool Stable { get; set; } = true;

        public bool Overload { get; set; }

        protected override void Run()
        {
            var request = new byte[8];
            while (true)
            {
                for (int i = 0; i < 8; i++)
                {
                    request[i] = (byte)ReadByte();
                }
                int address = request[2] << 8 | request[3], value = request[4] << 8 | request[5];
                if (request[1] == 3)
                {
                    var reply = new byte[3 + 2 * value];
                    reply[0] = request[0];
                    reply[1] = 3;
                    reply[2] = (byte)(2 * value);
                    for (int i = 0; i < value; i++)
                    {
                        int register = Register(address + i);
                        reply[3 + 2 * i] = (byte)(register >> 8);
                        reply[4 + 2 * i] = (byte)register;
                    }
                    Write(Crc(reply));
                }
                else if (request[1] == 6)
                {
                    Record($"write {address:X3}={value}");
                    if (address == 0x0B0 && value == 1)
                    {
                        WeightGrams = 0;
                    }
                    Write(request);
                }
            }
        }

        private int Register(int address)
        {
            switch (address)
            {
                case 0:
                    return (Stable ? 1 << 7 : 0) | (Overload ? 1 << 5 : 0);
                case 6:
                    return WeightGrams >> 16 & 0xFFFF;
                case 7:
                    return WeightGrams & 0xFFFF;
                default:
                    return 0;
            }
        }

        private static byte[] Crc(byte[] frame)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            var result = new byte[frame.Length + 2];
            frame.CopyTo(result, 0);
            result[frame.Length] = (byte)crc;
            result[frame.Length + 1] = (byte)(crc >> 8);
            return result;
        }
    }
}
