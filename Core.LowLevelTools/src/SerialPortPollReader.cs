/*
 * Reads a serial port by polling BytesToRead instead of blocking in SerialPort.Read, so a driver's
 * read loop never hangs in the port and never sees a TimeoutException: Read waits for data up to the
 * port's ReadTimeout (for ever when it is infinite) and returns 0 when none came or the port closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Core.LowLevelTools
{
    public class SerialPortPollReader
    {
        private const int PollIntervalInMilliseconds = 10;

        private readonly SerialPort port;

        public SerialPortPollReader(SerialPort port)
        {
            this.port = port;
        }

        /// <returns>the number of bytes read into buffer, 0 if none</returns>
        public int Read(byte[] buffer, int offset, int count)
        {
            var waiting = Stopwatch.StartNew();
            try
            {
                while (port.IsOpen)
                {
                    int available = port.BytesToRead;
                    if (available > 0)
                    {
                        return port.Read(buffer, offset, Math.Min(available, count));
                    }

                    if (port.ReadTimeout != SerialPort.InfiniteTimeout && waiting.ElapsedMilliseconds >= port.ReadTimeout)
                    {
                        break;
                    }

                    Thread.Sleep(PollIntervalInMilliseconds);
                }
            }
            catch (InvalidOperationException)
            {
                // The port was closed while waiting.
            }
            catch (IOException)
            {
                // The port was closed while waiting.
            }

            return 0;
        }
    }
}
