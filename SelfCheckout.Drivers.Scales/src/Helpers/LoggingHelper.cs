/*
 * Gives each instance's name its own log4net repository and rolling file, built on the first
 * GetLogger call and cached per instance. The lock is static, so all instances serialise their
 * first creation, and every repository, logger, appender and file name derives from name.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace SelfCheckout.Drivers.Scales.Helpers
{
	/// <summary>
	/// Gives a driver its own log4net repository writing to logs\{name}.log, created on first request.
	/// </summary>
	public class LoggingHelper
	{
		private static readonly object SyncRoot = new object();

		private readonly string name;

		private ILog logger;

		public LoggingHelper(string name)
		{
			this.name = name;
		}

		public ILog GetLogger()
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
						// A creation failure, such as a repository name already in use, is logged
						// at debug level, and the logger is still fetched by name.
						LogManager.GetLogger(typeof(LoggingHelper)).Debug(ex);
					}
					logger = LogManager.GetLogger(name + "Repository", name + "Logger");
				}
			}
			return logger;
		}

		private void CreateLoggerRepository()
		{
			var appender = new RollingFileAppender
			{
				File = "logs\\" + name + ".log",
				ImmediateFlush = true,
				AppendToFile = true,
				MaximumFileSize = "5MB",
				MaxSizeRollBackups = 100,
				RollingStyle = RollingFileAppender.RollingMode.Size,
				Name = name + "EventAppender",
				Layout = new PatternLayout("%date{ISO8601} %message%newline")
			};

			appender.ActivateOptions();
			BasicConfigurator.Configure(LogManager.CreateRepository(name + "Repository"), appender);
		}
	}
}
