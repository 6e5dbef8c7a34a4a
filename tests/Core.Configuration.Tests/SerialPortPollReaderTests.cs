/*
 * Checks the polling serial reader against two linked pseudo-terminals made by socat. Bytes
 * written to one end are read from the port as they arrive. A read with nothing pending returns 0
 * once the port's ReadTimeout has passed, and a read after the port is closed also returns 0.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Core.LowLevelTools;
using Xunit;

namespace Core.Configuration.Tests
{
    public class SerialPortPollReaderTests
    {
        [Fact]
        public void ReadsWhatArrivesAndReturnsZeroAfterReadTimeout()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string device = Path.Combine(dir, "scale"), peer = Path.Combine(dir, "scale.peer");
            using (var socat = Process.Start("socat", $"pty,raw,echo=0,link={device} pty,raw,echo=0,link={peer}"))
            {
                try
                {
                    // The links appear only once socat is running; this waits at most 50 × 100 ms
                    // = 5 s for the peer link.
                    for (int i = 0; i < 50 && !File.Exists(peer); i++)
                    {
                        Thread.Sleep(100);
                    }

                    using (var port = new SerialPort(device) { ReadTimeout = 300 })
                    using (var other = new FileStream(peer, FileMode.Open, FileAccess.Write))
                    {
                        port.Open();
                        var reader = new SerialPortPollReader(port);
                        var buffer = new byte[4];

                        other.Write(new byte[] { (byte)'R', (byte)'E' }, 0, 2);
                        other.Flush();
                        // Only one byte is asked for, so 'E' is left for the next read.
                        Assert.Equal(1, reader.Read(buffer, 0, 1));
                        Assert.Equal((byte)'R', buffer[0]);

                        Thread.Sleep(100);
                        // Asks for up to 3 bytes and gets the single byte that is left.
                        Assert.Equal(1, reader.Read(buffer, 1, 3));
                        Assert.Equal((byte)'E', buffer[1]);

                        var waited = Stopwatch.StartNew();
                        Assert.Equal(0, reader.Read(buffer, 0, 1));
                        // With ReadTimeout 300, an empty read must take roughly that long; the
                        // range allows for scheduling delays.
                        Assert.InRange(waited.ElapsedMilliseconds, 250, 2000);

                        port.Close();
                        Assert.Equal(0, reader.Read(buffer, 0, 1));
                    }
                }
                finally
                {
                    // Killed in finally, so a failing assertion does not leave socat running.
                    socat.Kill();
                }
            }
        }
    }
}
