/*
 * Checks that restartByPid waits for a given process to exit and then starts a given program. The
 * watched process is a 2-second sleep, and the program is a copy of restartByPid itself. Both run
 * in a scratch folder whose tools subfolders receive each instance's RestartByPid.log.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Programs.Tests
{
    public class RestartByPidTests
    {
        [Fact]
        public void RestartsTheProgramOnlyAfterItsProcessHasExited()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string app = Path.Combine(dir, "app");
            Directory.CreateDirectory(Path.Combine(dir, "tools"));
            Directory.CreateDirectory(Path.Combine(app, "tools"));
            // the program restarted is a copy of restartByPid itself: started without arguments, it logs an error in its own folder
            File.Copy(MonoProgram.Bin("restartByPid.exe"), Path.Combine(app, "restartByPid.exe"));
            try
            {
                var watch = Stopwatch.StartNew();
                using (var victim = Process.Start("sleep", "2"))
                {
                    MonoProgram.Run("restartByPid.exe", victim.Id + " \"" + Path.Combine(app, "restartByPid.exe") + "\"", dir);
                    // Run returns only when restartByPid exits, so at least the victim's 2 seconds
                    // must have passed.
                    Assert.True(watch.ElapsedMilliseconds >= 2000);
                }
                string log = File.ReadAllText(Path.Combine(dir, "tools", "RestartByPid.log"));
                Assert.Contains("Process exited [True]", log);
                string restartedLog = Path.Combine(app, "tools", "RestartByPid.log");
                // The restarted copy runs on its own, so this waits up to 10 s (100 × 100 ms) for
                // its log.
                for (int i = 0; i < 100 && !File.Exists(restartedLog); i++) Thread.Sleep(100);
                Assert.True(File.Exists(restartedLog));
            }
            finally
            {
                Thread.Sleep(500);
                Directory.Delete(dir, true);
            }
        }
    }
}
