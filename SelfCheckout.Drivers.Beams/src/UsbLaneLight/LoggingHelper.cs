/*
 * Builds, on first request, a separate log4net repository with a rolling file appender and hands
 * out one logger from it. This driver's messages then go to their own file without touching the
 * application's main log4net setup. GetLogger creates the repository once under a lock and caches
 * the logger for every later caller.
 */
namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    using System;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Core;
    using log4net.Layout;

    /// <summary>
    /// A log4net custom logger that writes Self-checkouts logs to a different file
    /// than the default one. This is required to be able to load the log configuration of
    /// both the UsbDrivers and the SelfCheckout application at the same time
    /// </summary>
    internal static class LoggingHelper
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// The synchronize root.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The repository name.
        /// </summary>
        private const string RepositoryName = "UsbLaneLightDriverRepository";

        /// <summary>
        /// The logger name.
        /// </summary>
        private const string LoggerName = "UsbLaneLightDriverLogger";

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <returns></returns>
        public static ILog GetLogger()
        {
            // The lock keeps concurrent first callers from building the repository twice; once
            // set, the cached logger is returned at once.
            lock (SyncRoot)
            {
                if (logger != null)
                {
                    return logger;
                }

                try
                {
                    CreateLoggerRepository();
                }
                catch (Exception exc)
                {
                    // If building the repository fails, for example because one with this name
                    // already exists, the exception is written at debug level through the default
                    // repository and the logger is still fetched by name.
                    var defaultLog = LogManager.GetLogger(typeof(LoggingHelper));
                    defaultLog.Debug(exc);
                }

                logger = LogManager.GetLogger(RepositoryName, LoggerName) ?? LogManager.GetLogger(typeof(LoggingHelper));
            }

            return logger;
        }

        /// <summary>
        /// Creates the logger repository.
        /// </summary>
        private static void CreateLoggerRepository()
        {
            var appender = new RollingFileAppender()
            {
                File = @"logs\UsbLaneLightDriver.log",
                ImmediateFlush = true,
                AppendToFile = true,
                MaximumFileSize = "5MB",
                MaxSizeRollBackups = 100,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                Name = "UsbLaneLightEventAppender"
            };

            appender.Layout = new PatternLayout("%date{ISO8601} %message%newline");

            // log4net needs ActivateOptions after the appender's properties are set; without it
            // the file settings are not applied.
            appender.ActivateOptions();

            // Only the new named repository is configured, so loggers from other repositories
            // never write to this file.
            BasicConfigurator.Configure(LoggerManager.CreateRepository(RepositoryName), appender);
        }
    }
}
