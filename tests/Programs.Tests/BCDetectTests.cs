/*
 * Runs the barcode-detection program against a pair of linked pseudo-terminals made by socat. The
 * program opens one end, the test writes a scanned code into the other, and the program's report
 * is checked. The report covers the bytes received, the prefix, the suffix and the stop byte.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Programs.Tests
{
    public class BCDetectTests
    {
        [Fact]
        public void ReportsTheScannersPrefixSuffixAndStopByte()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string port = Path.Combine(dir, "ttyA"), scanner = Path.Combine(dir, "ttyB");
            using (var socat = Process.Start("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={scanner}"))
            {
                try
                {
                    // socat creates the links itself, so this waits up to 5 s (50 × 100 ms) for
                    // them to appear.
                    for (int i = 0; i < 50 && !File.Exists(scanner); i++) Thread.Sleep(100);
                    using (var bcdetect = MonoProgram.Start("Test123.exe", "", preload: "libserialpty.so"))
                    {
                        // Sends the port path and five further answers, one per line; closing
                        // input afterwards marks its end.
                        bcdetect.StandardInput.Write(port + "\n9600\n8\n0\n1\n0\n");
                        bcdetect.StandardInput.Close();
                        var output = new StringBuilder();
                        // Reads one character at a time until the "Skanuj kod" prompt appears, so
                        // the code is written only once the program is waiting for it.
                        while (!output.ToString().Contains("Skanuj kod") && bcdetect.StandardOutput.Peek() >= 0)
                            output.Append((char)bcdetect.StandardOutput.Read());
                        // the stand-in scanner: STX prefix, CR LF suffix
                        File.WriteAllBytes(scanner, Encoding.ASCII.GetBytes("\x02" + "5901234123457\r\n"));
                        output.Append(bcdetect.StandardOutput.ReadToEnd());
                        // With STX (2) before the digits and CR (13) LF (10) after them, there is
                        // one prefix byte and two suffix bytes. LF, as the last byte, is the stop
                        // byte.
                        Assert.Contains("<2>5901234123457<13><10>", output.ToString());
                        Assert.Contains("Prefix count: 1", output.ToString());
                        Assert.Contains("Suffix count: 2", output.ToString());
                        Assert.Contains("Stop byte:    10", output.ToString());
                    }
                }
                finally
                {
                    socat.Kill();
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
