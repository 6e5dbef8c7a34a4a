/*
 * Gives the whole module one log4net logger, kept in its own repository and writing to a rolling
 * file. GetLogger sets it up lazily under a lock, so concurrent first callers do not create the
 * repository twice. Setup errors are written to the default log4net logger rather than thrown.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;

namespace DeviceCommunication.Helpers
{
    internal static class DeviceCommunicationLoggingHelper
    {
        private static ILog logger;
        private static readonly object SyncRoot = new Object();

        private const string RepositoryName = "DeviceCommunicationRepository";

        private const string LoggerName = "DeviceCommunicationLogger";

        /// <summary>
        /// Zwraca loggera lub jeśli nie da się stworzyć loggera zwraca domyślny logger.
        /// </summary>
        public static ILog GetLogger()
        {
            lock (SyncRoot)
            {
                // Once logger is set, later calls return it without repeating setup.
                if (logger == null)
                {
                    try
                    {
                        CreateLoggerRepository();
                    }
                    catch (Exception exception)
                    {
                        LogManager.GetLogger(typeof(DeviceCommunicationLoggingHelper)).Error(exception);
                        logger = LogManager.GetLogger(typeof(DeviceCommunicationLoggingHelper));
                        return logger;
                    }


                    logger = LogManager.GetLogger(RepositoryName, LoggerName) ??
                             LogManager.GetLogger(typeof(DeviceCommunicationLoggingHelper));
                }
            }
            return logger;
        }

        private static void CreateLoggerRepository()
        {
            // Each entry is a timestamp plus the message with no level, and ImmediateFlush writes
            // each entry at once; the file rolls by size.
            var appender = new RollingFileAppender()
            {
                File = @"logs\DeviceCommunication.log",
                ImmediateFlush = true,
                AppendToFile = true,
                MaximumFileSize = "5MB",
                MaxSizeRollBackups = 100,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                Name = "DeviceCommunicationEventAppender",
                Layout = new PatternLayout("%date{ISO8601} %message%newline")
            };

            // log4net applies the appender's settings only after ActivateOptions, so it must
            // follow the property assignments.
            appender.ActivateOptions();

            var repository = LoggerManager.CreateRepository(RepositoryName);

            // The appender is attached only to this repository, so these messages stay out of
            // other logs.
            BasicConfigurator.Configure(repository, appender);
        }
    }
}
