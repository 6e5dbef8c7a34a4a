/*
 * Creating the monitor starts a timer that logs the process's working set, private memory, thread
 * and handle counts and processor time, first at once and then every minute.
 */
using System;
using System.Diagnostics;
using System.Threading;
using log4net;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Writes the process's memory, thread and handle counts to the log once a minute.
    /// </summary>
    public class PerformanceMonitor
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PerformanceMonitor));

        /// <summary>
        /// The field is static, so a second instance replaces this reference. The field also keeps
        /// the timer reachable so that it is not garbage collected.
        /// </summary>
        private static Timer timer;

        public PerformanceMonitor()
        {
            timer = new Timer(_ => this.LogPerformance(), null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        private void LogPerformance()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                Logger.Info($"Memory: {process.WorkingSet64 / 1024} kB, private: {process.PrivateMemorySize64 / 1024} kB, threads: {process.Threads.Count}, handles: {process.HandleCount}, processor time: {process.TotalProcessorTime}");
            }
        }
    }
}
