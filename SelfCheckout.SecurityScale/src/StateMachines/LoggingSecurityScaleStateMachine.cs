/*
 * Wraps another security scale state machine, passing every call through to it and writing an info
 * log entry after each fired transition. The current state and the subscriptions come straight
 * from the wrapped instance, so the wrapper keeps no state of its own.
 */
using System;
using Core.Multithreading;
using log4net;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.SecurityScale.StateMachines
{
    /// <summary>
    /// Logs the state transitions of the security scale state machine.
    /// </summary>
    internal class LoggingSecurityScaleStateMachine : ISecurityScaleStateMachine
    {
        #region Fields

        private readonly ISecurityScaleStateMachine decorated;
        private readonly ILog logger = LogManager.GetLogger(typeof(LoggingSecurityScaleStateMachine));

        #endregion

        #region Constructors

        public LoggingSecurityScaleStateMachine(ISecurityScaleStateMachine decorated)
        {
            this.decorated = decorated;
        }

        #endregion

        #region ISecurityScaleStateMachine members

        public ISecurityScaleState CurrentState => this.decorated.CurrentState;

        public void Fire(
            ISecurityScaleContext context,
            SecurityScaleStateTrigger trigger,
            SecurityScaleEvent @event)
        {
            // Takes the name before firing, because afterwards CurrentState already shows the new
            // state; an empty string stands in when no state is set yet.
            var previousStateName = this.CurrentState != null ? this.CurrentState.Name : string.Empty;
            this.decorated.Fire(context, trigger, @event);

            // Runs only after the wrapped Fire returns, so a transition that throws leaves no log
            // entry.
            this.logger.InfoFormat(
                "SecurityScaleStateMachine moved from state <{0}> to state <{1}> triggered by <{2}> event",
                previousStateName,
                this.CurrentState.Name,
                trigger);
        }

        #endregion

        #region IObservable<ISecurityScaleStateMachine> members

        public IDisposable Subscribe(IObserver<ISecurityScaleStateMachine> observer)
        {
            // Subscriptions go straight to the wrapped machine; this wrapper sends no
            // notifications itself.
            return this.decorated.Subscribe(observer);
        }

        #endregion
    }
}
