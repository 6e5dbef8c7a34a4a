/*
 * Exercises two device wrappers, the ioctl-proxy IODevice and the Libc one, on a temporary file
 * holding "hello device" (12 bytes). Each runs ioctls, reads into a StringBuilder and closes.
 * Opening a file that does not exist must throw.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Programs.Tests
{
    public class PosixIOTests
    {
        /// <summary>
        /// Linux ioctl request numbers, as defined in its headers.
        /// </summary>
        const int FIONREAD = 0x541B, FIOCLEX = 0x5451, TCXONC = 0x540A;

        static string TempFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "hello device");
            return path;
        }

        [Fact]
        public void ProxyDeviceReadsAndRunsIoctls()
        {
            string path = TempFile();
            var device = Posix.IO.IODevice.Open(path, Posix.IO.OpenFlags.O_RDONLY);
            // FIOCLEX sets close-on-exec, which succeeds on any open descriptor.
            Assert.Equal(0, device.IoCtl(FIOCLEX));
            Assert.Equal(-1, device.IoCtl(TCXONC, 1)); // not a terminal
            var text = new StringBuilder(64);
            // Both read calls return the number of bytes read, 12, with the builder's capacity of
            // 64 as the limit.
            Assert.Equal(12, device.ReadString(text, text.Capacity));
            Assert.Equal("hello device", text.ToString());
            device.Close();
            device.Dispose(); // after Close, as a using block does
            // After Close and Dispose, a read throws.
            Assert.Throws<Exception>(() => device.ReadString(text, text.Capacity));
            Assert.Throws<Exception>(() => Posix.IO.IODevice.Open(path + ".none", Posix.IO.OpenFlags.O_RDONLY));
            File.Delete(path);
        }

        [Fact]
        public void LibcDeviceReadsAndReturnsIoctlData()
        {
            string path = TempFile();
            using (var device = Posix.IO.Libc.IODevice.Open(path, Posix.IO.Libc.OpenFlags.O_RDONLY))
            {
                int available = 0;
                // FIONREAD stores in available the number of bytes that can be read without
                // blocking: here the whole 12-byte file.
                Assert.Equal(0, device.IoCtl(FIONREAD, ref available));
                Assert.Equal(12, available);
                var text = new StringBuilder(64);
                Assert.Equal(12, device.ReadString(text, text.Capacity));
                Assert.Equal("hello device", text.ToString());
                device.Close(); // then disposed by the using block
            }
            Assert.Throws<Exception>(() => Posix.IO.Libc.IODevice.Open(path + ".none", Posix.IO.Libc.OpenFlags.O_RDONLY));
            File.Delete(path);
        }
    }
}
