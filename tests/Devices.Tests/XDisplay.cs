using System;
using System.Diagnostics;

namespace Devices.Tests
{
    // WinForms under Mono needs an X display: start Xvfb once when none is set, ended when this process ends.
    static class XDisplay
    {
        private static Process xvfb;

        public static void Ensure()
        {
            lock (typeof(XDisplay))
            {
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp & while kill -0 $PPID; do sleep 1; done; kill $!\"") { UseShellExecute = false, RedirectStandardOutput = true });
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            }
        }
    }
}
