/*
 * Declares the logging contract: callers ask getLevel for the current LogLevel and pass a level, a
 * message and extra arguments to log, or to logException along with an exception. LogLevel is a
 * Java-style enum of six constants, built once in its static constructor with ordinals from FATAL
 * at 0 to TRACE at 5 and exposed through read-only properties. __Fields holds the interface's
 * constants as a static class: the log property name and the default level, INFO.
 */
using System;
using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	public interface ILog
	{
		LogLevel getLevel();

		void log(LogLevel level, string message, params object[] args);

		void logException(LogLevel level, Exception exception, string message, params object[] args);

		[Serializable]
		public sealed class LogLevel : java.lang.Enum
		{
			internal static LogLevel fatal;

			internal static LogLevel error;

			internal static LogLevel warning;

			internal static LogLevel info;

			internal static LogLevel debug;

			internal static LogLevel trace;

			private static LogLevel[] allValues;

			private LogLevel(string name, int ordinal) : base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Finds the constant whose name matches exactly, such as "WARNING", through
			/// java.lang.Enum.valueOf, which throws when no constant has that name.
			/// </summary>
			public static LogLevel valueOf(string name)
			{
				return (LogLevel)java.lang.Enum.valueOf(ClassLiteral<LogLevel>.Value, name);
			}

			/// <summary>
			/// Ordinals follow the order of construction, so allValues lists the levels from FATAL
			/// (0) to TRACE (5); a new level needs the same position here, in allValues and in
			/// __Enum.
			/// </summary>
			static LogLevel()
			{
				LogLevel.fatal = new LogLevel("FATAL", 0);
				LogLevel.error = new LogLevel("ERROR", 1);
				LogLevel.warning = new LogLevel("WARNING", 2);
				LogLevel.info = new LogLevel("INFO", 3);
				LogLevel.debug = new LogLevel("DEBUG", 4);
				LogLevel.trace = new LogLevel("TRACE", 5);
				LogLevel.allValues = new LogLevel[]
				{
					LogLevel.fatal,
					LogLevel.error,
					LogLevel.warning,
					LogLevel.info,
					LogLevel.debug,
					LogLevel.trace
				};
			}

			/// <summary>
			/// Returns a copy, so a caller that changes the array cannot reorder the shared
			/// allValues.
			/// </summary>
			public static LogLevel[] values()
			{
				return (LogLevel[])LogLevel.allValues.Clone();
			}

			public static LogLevel FATAL
			{
				get
				{
					return LogLevel.fatal;
				}
			}

			public static LogLevel ERROR
			{
				get
				{
					return LogLevel.error;
				}
			}

			public static LogLevel WARNING
			{
				get
				{
					return LogLevel.warning;
				}
			}

			public static LogLevel INFO
			{
				get
				{
					return LogLevel.info;
				}
			}

			public static LogLevel DEBUG
			{
				get
				{
					return LogLevel.debug;
				}
			}

			public static LogLevel TRACE
			{
				get
				{
					return LogLevel.trace;
				}
			}

			/// <summary>
			/// Repeats the constant names in the same order, so (int)__Enum.INFO is 3, the same as
			/// INFO's ordinal.
			/// </summary>
			[Serializable]
			public enum __Enum
			{
				FATAL,
				ERROR,
				WARNING,
				INFO,
				DEBUG,
				TRACE
			}
		}

		public static class __Fields
		{
			public const string LOG_PROPERTY = "lorlerel.posif.log";

			public static readonly LogLevel DEFAULT_LOG_LEVEL;

			static __Fields()
			{
				DEFAULT_LOG_LEVEL = LogLevel.INFO;
			}
		}
	}
}
