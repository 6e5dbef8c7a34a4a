/*
 * Runs NetProfileDetector on a built assembly, on Mono.Cecil.dll with --version, and on a native
 * library. It expects the profile, the version, or the same error line with or without --version.
 */
using Xunit;

namespace Programs.Tests
{
    public class NetProfileDetectorTests
    {
        [Fact]
        public void PrintsProfileOrVersionAndNamesUnreadableFiles()
        {
            Assert.Equal("profile: NET_4_0", MonoProgram.Run("NetProfileDetector.exe", "ValvoZa.dll").Trim());
            Assert.Equal("version: 0.11.6.0", MonoProgram.Run("NetProfileDetector.exe", "--version Mono.Cecil.dll").Trim());
            Assert.Equal("error: unknow assembly libioctlproxy64.so", MonoProgram.Run("NetProfileDetector.exe", "libioctlproxy64.so").Trim());
            Assert.Equal("error: unknow assembly libioctlproxy64.so", MonoProgram.Run("NetProfileDetector.exe", "--version libioctlproxy64.so").Trim());
        }
    }
}
