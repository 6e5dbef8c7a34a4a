/*
 * Wraps another state-processing completion guard and logs a debug line before and after passing
 * Complete on to it, naming the wrapped type and the trigger type.
 */
using System;
using log4net;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Loggers
{
    class LoggingStateFinalizer : IScoStateProcessingCompletionGuard
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(LoggingStateFinalizer));

        private readonly IScoStateProcessingCompletionGuard decorated;

        public LoggingStateFinalizer(IScoStateProcessingCompletionGuard decorated)
        {
            this.decorated = decorated;
        }

        public void Complete(ScoStateTransitionTrigger transitionTrigger)
        {
            logger.DebugFormat("{0}: state processing is about to completed for {1}", decorated.GetType().Name, transitionTrigger.Type);
            decorated.Complete(transitionTrigger);
            // This line is skipped if the wrapped Complete throws, so a missing second line marks
            // a failed completion; it logs the full type name, where the first line uses the short
            // name.
            logger.DebugFormat("{0}: state processing has completed for {1}", decorated.GetType().FullName, transitionTrigger.Type);
        }
    }
}
