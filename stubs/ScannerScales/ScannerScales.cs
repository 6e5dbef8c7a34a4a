/*
 * Stand-ins for the serial scanners and scales of 047's device adapters (CashRegister.Devices), each
 * answering on the far end of a socat pty pair (socat sets raw mode) as its driver expects. A device reads
 * the pty on its own thread until it closes, and writes through a second stream, so that what it read is
 * never written back; every request it gets is kept in Received.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs.ScannerScales
{
    public abstract class Device
    {
        private readonly List<string> received = new List<string>();
        private Stream input;
        private Stream output;

        public string[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        public Device Start(string ptyPath)
        {
            input = new FileStream(ptyPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            output = new FileStream(ptyPath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(() =>
            {
                try
                {
                    Run();
                }
                catch (IOException)
                {
                    // The pty closed.
                }
            }) { IsBackground = true, Name = GetType().Name }.Start();
            return this;
        }

        protected abstract void Run();

        protected int ReadByte()
        {
            int b = input.ReadByte();
            if (b < 0)
            {
                throw new IOException("pty closed");
            }
            return b;
        }

        protected void Write(string text)
        {
            Write(Encoding.ASCII.GetBytes(text));
        }

        protected void Write(byte[] bytes)
        {
            lock (output)
            {
                output.Write(bytes, 0, bytes.Length);
                output.Flush();
            }
        }

        protected void Record(string request)
        {
            lock (received) received.Add(request);
        }
    }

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
    /// Medesa Basic SP scale: ENQ is answered with ACK, DC1 with the frame SOH STX, 'S' (stable), ' ' (or 'F' when
    /// overloaded), the weight in kg (6 characters), "kg", the XOR of those 10 bytes, ETX EOT.
    /// </summary>
    public class MedesaScale : Device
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
                    byte[] body = Encoding.ASCII.GetBytes("S" + (Overload ? "F" : " ") + WeightKg.ToString("00.000", CultureInfo.InvariantCulture) + "kg");
                    byte bcc = 0;
                    foreach (byte b in body)
                    {
                        bcc ^= b;
                    }
                    var frame = new List<byte> { 0x01, 0x02 };
                    frame.AddRange(body);
                    frame.AddRange(new byte[] { bcc, 0x03, 0x04 });
                    Write(frame.ToArray());
                }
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
