/*
 * Ends the application, optionally after starting a configured external command to shut down or
 * reboot the workstation. Each path stops the managed threads first, then shuts down the WPF
 * application and exits the process with code 0.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.Utils
{
    public static class ShutdownHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (ShutdownHelper));

        public static void ShutdownApplication()
        {
            Shutdown();
        }

        public static void ShutdownWorkstation()
        {
            Shutdown(Singleton<ApplicationConfiguration>.Instance.ExternalCommands.ShutdownWorkstation);
        }

        public static void RebootWorkstation()
        {
            Shutdown(Singleton<ApplicationConfiguration>.Instance.ExternalCommands.RebootWorkstation);
        }

        private static void Shutdown([CanBeNull] string externalCommand = null)
        {
            ThreadManager.Instance.StopAllThreads(1000);

            try
            {
                if (!string.IsNullOrEmpty(externalCommand))
                {
                    // The command is split on single spaces: the first token is the program and
                    // the rest rejoin as its arguments, so "cmd /c restart now" runs cmd with "/c
                    // restart now".
                    var tokens = externalCommand.Split(' ');
                    var processInfo = new ProcessStartInfo(tokens.First(), string.Join(" ", tokens.Skip(1).ToArray())) {CreateNoWindow = true};
                    Logger.Info($"Starting external command \"{tokens.First()}\" with arguments \"{string.Join(" ", tokens.Skip(1).ToArray())}\"");
                    Process.Start(processInfo);
                }
            }
            catch (Exception e)
            {
                // A failure to start the command is only logged; the application still shuts down.
                Logger.Error(e);
            }

            Application.Current.Shutdown();
            Environment.Exit(0);
        }
    }
}
