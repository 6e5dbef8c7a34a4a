/*
 * Calls UTFChecker's non-public static Main through reflection with a temporary file and takes its
 * return value as the exit code.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Programs.Tests
{
    public class UTFCheckerTests
    {
        static int Check(byte[] content)
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, content);
            var main = Assembly.Load("UTFChecker").GetType("UTFChecker.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            try { return (int)main.Invoke(null, new object[] { new[] { path } }); }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ValidUtf8ExitsZeroAndMalformedExitsOne()
        {
            // "h", é and € are well-formed. In the second array, 0x28 after the lead byte 0xC3 is
            // not a continuation byte (10xxxxxx), so the input is malformed.
            Assert.Equal(0, Check(new byte[] { 0x68, 0xC3, 0xA9, 0xE2, 0x82, 0xAC }));
            Assert.Equal(1, Check(new byte[] { 0x68, 0xC3, 0x28 }));
        }
    }
}
