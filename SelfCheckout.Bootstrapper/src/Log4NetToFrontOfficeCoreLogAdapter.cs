/*
 * Adapts the core libraries' ILogger to log4net by mapping each level to the matching log4net
 * format method on one logger named Core, with critical errors logged at Fatal.
 */
using Core.Tools;
using log4net;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Writes what the core libraries log (Log.Instance) to the program's log4net log.
    /// </summary>
    public class Log4NetToFrontOfficeCoreLogAdapter : ILogger
    {
        /// <summary>
        /// The logger is static, so every adapter instance writes under the same Core logger name
        /// and its configured appenders.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("Core");

        public void LogDebug(string format, params object[] args)
        {
            Logger.DebugFormat(format, args);
        }

        public void LogInfo(string format, params object[] args)
        {
            Logger.InfoFormat(format, args);
        }

        public void LogWarning(string format, params object[] args)
        {
            Logger.WarnFormat(format, args);
        }

        public void LogError(string format, params object[] args)
        {
            Logger.ErrorFormat(format, args);
        }

        public void LogCriticalError(string format, params object[] args)
        {
            Logger.FatalFormat(format, args);
        }
    }
}
