using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace restartByPid
{
    class Program
    {
        // maximum numnber of log lines to keep
        static uint maxLines = 30;
        // log file to write to
        static string logFile = "tools/RestartByPid.log";

        static void Main(string[] args)
        {
            try
            {
                // restart application with process id in argument 1 and application name in argument 2
                RestartApp(int.Parse(args[0]), args[1]);
            }
            catch (Exception ex)
            {
                LogMessage(ex);
            }

            TrimLog();
        }

        // Restart the designated application after the current process has terminated
        private static void RestartApp(int pid, string applicationName)
        {
            LogMessage($"RestartApp [Start] [{pid}] [{applicationName}]");

            try
            {
                // wait for the parent process to terminate
                try
                {
                    Process process = Process.GetProcessById(pid);
                    // wait up to 50s; polled, as Mono's WaitForExit returns at once for a process that is not a child
                    for (int waited = 0; !process.HasExited && waited < 50000; waited += 100)
                    {
                        Thread.Sleep(100);
                    }
                    LogMessage($"Process exited [{process.HasExited}]");

                    // If still not ended abort
                    if (!process.HasExited)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    LogMessage(ex);
                }

                // wait for 1s to allow resources to be freed
                Thread.Sleep(1000);

                // restart the application
                LogMessage("Restarting [" + applicationName + "]");
                string workingDirectory = Path.GetDirectoryName(applicationName);

                if (!string.IsNullOrWhiteSpace(applicationName) && !string.IsNullOrWhiteSpace(workingDirectory))
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = applicationName,
                        WorkingDirectory = workingDirectory
                    });
                }
                else
                {
                    LogMessage("Restarted [" + applicationName + "]");
                }
                
                LogMessage("Restarted [" + applicationName + "]");
            }
            catch (Exception ex)
            {
                LogMessage(ex);
            }

            LogMessage($"RestartApp [End] [{pid}] [{applicationName}]");
        }

        // Log message to log file
        private static void LogMessage(object message)
        {
            if (message != null)
            {
                string messageTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string messageType = (message is Exception) ? "ERROR" : "INFO";
                string messageText = message.ToString();

                using (StreamWriter sw = File.AppendText(logFile))
                {
                    sw.WriteLine($"{messageTime} {messageType} {messageText}");
                }
            }
        }

        // Remove old entries from the log file
        private static void TrimLog()
        {
            List<string> lines = File.ReadAllLines(logFile).ToList();

            if (lines.Count > maxLines)
            {
                // remove lines from the top of the file
                long linesToRemove = lines.Count - maxLines;
                for (int i = 0; i < linesToRemove; i++)
                {
                    lines.RemoveAt(0);
                }
            }

            File.WriteAllLines(logFile, lines.ToArray());
        }
    }
}
