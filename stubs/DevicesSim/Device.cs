/*
 * Stand-ins for the serial devices of the SCO device layer (light towers, LED pole, pager, scales), each
 * answering on the far end of a socat pty pair as its driver expects. A device reads the pty with a plain
 * FileStream each way (socat sets raw mode) on its own thread until the pty closes; every line or request it gets
 * is kept in Received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs.DevicesSim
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
            // One stream each way: a read-write FileStream drops read-ahead bytes when it writes on a pty.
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
                catch (ObjectDisposedException)
                {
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

        protected string ReadLine()
        {
            var line = new StringBuilder();
            for (int b = ReadByte(); b != '\n'; b = ReadByte())
            {
                line.Append((char)b);
            }
            return line.ToString().TrimEnd('\r');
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
            Console.WriteLine(request);
        }
    }

    /// <summary>A device that only listens (Ross and Merkel towers, Solvonor pager, ComAttendant): records each line.</summary>
    public class LineLogger : Device
    {
        protected override void Run()
        {
            while (true)
            {
                Record(ReadLine());
            }
        }
    }

    /// <summary>The Wintec LED pole: acknowledges each command line with RET:OK.</summary>
    public class LedPole : Device
    {
        protected override void Run()
        {
            while (true)
            {
                Record(ReadLine());
                Write("RET:OK\r\n");
            }
        }
    }
}
