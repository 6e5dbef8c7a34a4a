/*
 * Wraps a subscription's IDisposable so that disposing it logs the descriptor before and after the
 * wrapped Dispose runs; if that Dispose throws, the second line is not written.
 */
using System;
using log4net;

namespace SelfCheckout.Engine.Loggers
{
    class SubscriptionLogger : IDisposable
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(SubscriptionLogger));

        private readonly String descriptor;

        private readonly IDisposable decorated;

        public SubscriptionLogger(String descriptor, IDisposable decorated)
        {
            this.descriptor = descriptor;
            this.decorated = decorated;
        }

        public void Dispose()
        {
            logger.DebugFormat("Unsubscribing {0}", descriptor);
            decorated.Dispose();
            logger.DebugFormat("Unsubscribed {0}", descriptor);
        }
    }
}
