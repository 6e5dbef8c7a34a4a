/*
 * Stand-in for the package Caliburn.Micro.Logging.log4net (not served): Caliburn.Micro's log
 * written to the log4net logger of the type that asks for it.
 */
using System;

namespace Caliburn.Micro.Logging.log4net
{
    public class log4netLogger : ILog
    {
        private readonly global::log4net.ILog log;

        public log4netLogger(Type type)
        {
            this.log = global::log4net.LogManager.GetLogger(type);
        }

        public void Info(string format, params object[] args)
        {
            this.log.InfoFormat(format, args);
        }

        public void Warn(string format, params object[] args)
        {
            this.log.WarnFormat(format, args);
        }

        public void Error(Exception exception)
        {
            this.log.Error(exception.Message, exception);
        }
    }
}
