using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using System;

namespace SelfCheckout.Drivers.Scales.Wintec.Helpers
{
    /// <summary>
    /// Logging helper class.
    /// It is responsible for creating repositories and loggers for logging messages.
    /// </summary>
    internal static class LoggingHelper
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// Keeps synchronization primitive
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Repository name.
        /// </summary>
        private const string RepositoryName = "WintecScale373DriverRepository";

        /// <summary>
        /// Logger name.
        /// </summary>
        private const string LoggerName = "WintecScale373DriverLogger";

        /// <summary>
        /// Gets a logger instance.
        /// </summary>
        /// <returns>a logger instance</returns>
        public static ILog GetLogger()
        {
            lock (SyncRoot)
            {
                if (logger == null)
                {
                    try
                    {
                        CreateLoggerRepository();
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger(typeof(LoggingHelper)).Error(ex);
                        logger = LogManager.GetLogger(typeof(LoggingHelper));
                        return logger;
                    }
                    logger = LogManager.GetLogger(RepositoryName, LoggerName) ?? LogManager.GetLogger(typeof(LoggingHelper));
                }
            }
            return logger;
        }

        /// <summary>
        /// Creates a logger repository.
        /// </summary>
        private static void CreateLoggerRepository()
        {
            var appender = new RollingFileAppender
            {
                File = "logs\\WintecScale373Driver.log",
                ImmediateFlush = true,
                AppendToFile = true,
                MaximumFileSize = "5MB",
                MaxSizeRollBackups = 100,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                Name = "WintecScale373EventAppender",
                Layout = new PatternLayout("%date{ISO8601} %message%newline")
            };

            appender.ActivateOptions();
            BasicConfigurator.Configure(LoggerManager.CreateRepository(RepositoryName), appender);
        }
    }
}
