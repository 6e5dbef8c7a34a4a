/*
 * The application log: Log.Instance is a composite that hands every message to the loggers added
 * to it (the host adds its own, e.g. a log4net adapter). SimpleFormattedLogger writes the kinds it
 * is given as formatted lines into a MemoryFormattedLogger, which keeps them for later reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Core.Types;

namespace Core.Tools
{
    [Flags]
    public enum MessageKinds
    {
        None = 0,
        Debug = 1,
        Info = 2,
        Warning = 4,
        Error = 8,
        CriticalError = 16,
        All = Debug | Info | Warning | Error | CriticalError
    }

    public interface ILogger
    {
        [StringFormatMethod("format")]
        void LogDebug(string format, params object[] args);

        [StringFormatMethod("format")]
        void LogInfo(string format, params object[] args);

        [StringFormatMethod("format")]
        void LogWarning(string format, params object[] args);

        [StringFormatMethod("format")]
        void LogError(string format, params object[] args);

        [StringFormatMethod("format")]
        void LogCriticalError(string format, params object[] args);
    }

    public static class Log
    {
        public static ILogger Instance { get; } = new LoggersComposite();
    }

    /// <summary>
    /// Hands each message to every logger added, in the order they were added.
    /// </summary>
    public class LoggersComposite : ILogger
    {
        private readonly object _syncRoot = new object();
        private ILogger[] _loggers = new ILogger[0];

        public void AddLogger([NotNull] ILogger logger)
        {
            lock (_syncRoot)
            {
                var loggers = new List<ILogger>(_loggers) { logger };
                _loggers = loggers.ToArray();
            }
        }

        public void LogDebug(string format, params object[] args)
        {
            foreach (var logger in _loggers) logger.LogDebug(format, args);
        }

        public void LogInfo(string format, params object[] args)
        {
            foreach (var logger in _loggers) logger.LogInfo(format, args);
        }

        public void LogWarning(string format, params object[] args)
        {
            foreach (var logger in _loggers) logger.LogWarning(format, args);
        }

        public void LogError(string format, params object[] args)
        {
            foreach (var logger in _loggers) logger.LogError(format, args);
        }

        public void LogCriticalError(string format, params object[] args)
        {
            foreach (var logger in _loggers) logger.LogCriticalError(format, args);
        }
    }

    /// <summary>
    /// Keeps the lines written to it, one per message.
    /// </summary>
    public class MemoryFormattedLogger
    {
        private readonly StringBuilder _messages = new StringBuilder();
        private int _messageCount;

        public void Write(string line)
        {
            lock (_messages)
            {
                _messages.AppendLine(line);
                _messageCount++;
            }
        }

        public string LoggedMessages
        {
            get { lock (_messages) return _messages.ToString(); }
        }

        public int MessageCount
        {
            get { lock (_messages) return _messageCount; }
        }
    }

    /// <summary>
    /// Writes the messages of the given kinds as "time kind: text" lines to the target.
    /// </summary>
    public class SimpleFormattedLogger : ILogger
    {
        private readonly MemoryFormattedLogger _target;
        private readonly MessageKinds _kinds;

        public SimpleFormattedLogger([NotNull] MemoryFormattedLogger target, MessageKinds kinds)
        {
            _target = target;
            _kinds = kinds;
        }

        public void LogDebug(string format, params object[] args) => Write(MessageKinds.Debug, format, args);

        public void LogInfo(string format, params object[] args) => Write(MessageKinds.Info, format, args);

        public void LogWarning(string format, params object[] args) => Write(MessageKinds.Warning, format, args);

        public void LogError(string format, params object[] args) => Write(MessageKinds.Error, format, args);

        public void LogCriticalError(string format, params object[] args) => Write(MessageKinds.CriticalError, format, args);

        private void Write(MessageKinds kind, string format, object[] args)
        {
            if ((_kinds & kind) == 0)
                return;
            var text = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            _target.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + kind + ": " + text);
        }
    }
}
