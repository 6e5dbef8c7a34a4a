/*
 * Forwards every IScoState member to a wrapped state. State-changing calls are logged at debug
 * level before they are forwarded. Any exception they throw is logged at info level and then
 * rethrown unchanged, so callers see the same failures as without the wrapper. Read-only members,
 * including the two query methods, pass straight through without logging.
 */
using log4net;
using SelfCheckout.CashRegister.Entities;

using System;
using System.Collections.Generic;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class LoggingScoState : IScoState
    {
        /// <summary>
        /// There is one logger per class, so entries from all instances share the LoggingScoState
        /// category.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof (LoggingScoState));
        /// <summary>
        /// This is the wrapped state; every member reads from it or calls into it.
        /// </summary>
        private readonly IScoState decorated;

        public LoggingScoState(IScoState decorated)
        {
            this.decorated = decorated;
        }

        public ScoStateType Type => decorated.Type;

        public ScoStateActivityPhase ActivityPhase => decorated.ActivityPhase;

        public ScoStateAttendantMode AttendantMode => decorated.AttendantMode;

        public ScoStateWorkstationMode WorkstationMode => decorated.WorkstationMode;

        public IReadOnlyList<ReceiptPosition> ProcessingPositions => decorated.ProcessingPositions;

        /// <summary>
        /// Logs the wrapped state's concrete class name rather than this wrapper's, plus the
        /// trigger type and both modes, then activates the wrapped state.
        /// </summary>
        public void Activate(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer)
        {
            try
            {
                string mode;
                IAttendedModeDescriptor descriptor;

                // Asks the wrapped state for its attended-mode descriptor only to name it in the
                // log. When attended mode is off, the "[NONE]" placeholder is logged instead.
                mode = decorated.IsAttendedModeEnabled(out descriptor) ? descriptor.Name : "[NONE]";

                logger.DebugFormat("Activating <{0}> triggered by {1}: attendent mode = {2}, workstation mode = {3}",
                    decorated.GetType().Name, transitionTrigger.Type, mode, decorated.WorkstationMode);

                decorated.Activate(transitionTrigger, observer);
            }
            catch (Exception e)
            {
                // The exception goes to log4net's exception argument, so its stack trace is
                // written with the message.
                logger.Info("LoggingScoState.OnActivate - cannot execute - reason: {0}", e);
                // A bare throw keeps the original stack trace, so the wrapper changes only what is
                // logged, not how the failure reaches the caller.
                throw;
            }
        }

        public void Deactivate(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer)
        {
            try
            {
                string mode;
                IAttendedModeDescriptor descriptor;

                // This is the same mode lookup as in Activate. It runs before delegating, so the
                // log shows the modes the state had when deactivation began.
                mode = decorated.IsAttendedModeEnabled(out descriptor) ? descriptor.Name : "[NONE]";

                logger.DebugFormat("Deactivating <{0}> triggered by {1}: attendent mode = {2}, workstation mode = {3}",
                    decorated.GetType().Name, transitionTrigger.Type, mode, decorated.WorkstationMode);

                decorated.Deactivate(transitionTrigger, observer);
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.OnDeactivate - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public void Process(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer)
        {
            try
            {
                // Process logs only the state name; the trigger is forwarded but not logged.
                logger.DebugFormat("Processing <{0}>", decorated.GetType().Name);

                decorated.Process(transitionTrigger, observer);
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.Process - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public void MoveToLockedMode()
        {
            try
            {
                logger.DebugFormat("Locking workstation <{0}>", decorated.GetType().Name);

                decorated.MoveToLockedMode();
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.MoveToLockedMode - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public void MoveToUnlockedMode()
        {
            try
            {
                logger.DebugFormat("Unlocking workstation <{0}>", decorated.GetType().Name);

                decorated.MoveToUnlockedMode();
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.MoveToUnlockedMode - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public void MoveToAttendedMode(IAttendedModeDescriptor descriptor)
        {
            try
            {
                // The descriptor is forwarded but not written to the log.
                logger.DebugFormat("Moving to attended mode <{0}>", decorated.GetType().Name);

                decorated.MoveToAttendedMode(descriptor);
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.MoveToAttendedMode - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public void MoveToUnattendedMode()
        {
            try
            {
                logger.DebugFormat("Moving to unattended mode <{0}>", decorated.GetType().Name);

                decorated.MoveToUnattendedMode();
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.MoveToUnattendedMode - cannot execute - reason: {0}", e);
                throw;
            }
        }

        public bool IsAttendedModeEnabled(out IAttendedModeDescriptor descriptor)
        {
            // Query methods are forwarded without logging or exception handling, so any exception
            // from the wrapped state passes up unlogged.
            return decorated.IsAttendedModeEnabled(out descriptor);
        }

        public bool IsInCustomerTransaction()
        {
            return decorated.IsInCustomerTransaction();
        }

        public void Cancel(ScoStateTransitionTrigger transitionTrigger)
        {
            try
            {
                // Cancel logs the trigger type as well as the state name before forwarding.
                logger.DebugFormat("Canceling <{0}> triggered by {1}", decorated.GetType().Name, transitionTrigger.Type);

                decorated.Cancel(transitionTrigger);
            }
            catch (Exception e)
            {
                logger.Info("LoggingScoState.Cancel - cannot execute - reason: {0}", e);
                throw;
            }
        }
    }
}
