/*
 * Decorator that forwards every ISecurityScaleState call to the wrapped state and adds logging. A
 * failure is logged at info level with the exception and then rethrown with its original stack
 * trace. Activate and Deactivate also log at debug level before and after the call. The state
 * machine wraps each newly created state in this class, so every state's transitions are logged
 * this way.
 */
using log4net;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System;

namespace SelfCheckout.SecurityScale.States
{
    internal class LoggingSecurityScaleState: ISecurityScaleState
    {
		private readonly ISecurityScaleState decorated;

        /// <summary>
        /// The name is read from the wrapped state on each access, so the decorator never holds its
        /// own copy.
        /// </summary>
        public string Name => decorated.Name;

	    private readonly ILog logger = LogManager.GetLogger(typeof(LoggingSecurityScaleState));

        public LoggingSecurityScaleState(ISecurityScaleState decorated)
        {
            this.decorated = decorated;
        }

        public void CheckForWeightChange(ISecurityScaleContext context)
        {
            try
            {
				decorated.CheckForWeightChange(context);
			}
            catch (Exception ex)
            {
                logger.InfoFormat("LoggingSecurityScaleState.CheckForWeightChange - cannot execute - reason: {0}", ex);
                throw;
            }
        }

        public void ConfirmWeight(ISecurityScaleContext context)
        {
            try
            {
				decorated.ConfirmWeight(context);
			}
            catch (Exception ex)
            {
                logger.InfoFormat("LoggingSecurityScaleState.ConfirmWeight - cannot execute - reason: {0}", ex);
                throw;
            }
        }

        public void Activate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            try
            {
                logger.DebugFormat("Activating state {0}", Name);
				decorated.Activate(context, @event);
                // Written only when the wrapped Activate returns normally, so a missing
                // "Activated" line after "Activating" marks a failure.
                logger.DebugFormat("Activated state {0}", Name);
            }
            catch (Exception ex)
            {
                logger.InfoFormat("LoggingSecurityScaleState.Activate - cannot execute - reason: {0}", ex);
                throw;
            }
        }

        public void Deactivate(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            try
            {
                logger.DebugFormat("Deactivating state {0}", Name);
				decorated.Deactivate(context, @event);
                // As in Activate, this line appears only when the wrapped Deactivate did not
                // throw.
                logger.DebugFormat("Deactivated state {0}", Name);
            }
            catch (Exception ex)
            {
                logger.InfoFormat("LoggingSecurityScaleState.Deactivate - cannot execute - reason: {0}", ex);
                throw;
            }
        }
    }
}
