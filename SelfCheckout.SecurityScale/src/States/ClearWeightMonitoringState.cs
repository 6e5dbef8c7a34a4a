/*
 * Scale state that waits for the bagging area to be emptied at the end of a transaction. A
 * blocking zero-weight check decides the outcome. Success, and any status other than Cancelled,
 * poll the weight, clear the transaction, publish the reconcile-end event and fire NoActivity.
 * Cancelled does nothing. A thrown exception clears state and records a transaction-end event
 * before rethrowing. The StatesClearedOnExit flag is shared by deactivation and the error path, so
 * ClearStates runs at most once per instance.
 */
namespace SelfCheckout.SecurityScale.States
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Caliburn.Micro;

    using Contracts;
    using Contracts.Entities;
    using Contracts.Events;

    using Engine.Services.Interfaces;

    using Events;

    using Helpers;

    using Interactions;

    using Interfaces.Controllers.Entities;

    internal class ClearWeightMonitoringState : SecurityScaleState
    {
        private readonly object syncObject = new object();

        private bool statesClearedOnExit;

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
            // Any non-zero weight left on the scale adds an alarm sound to the message. An empty
            // scale gets a plain message.
            if (context.ScaleRealWeight != 0)
            {
                EventsHelper.PublishCustomerEvent(context.EventAggregator, AuditoryInformationType.Alarm, "SecurityScaleMessage.ClearWeightMonitoringState");
            }
            else
            {
                EventsHelper.PublishCustomerEvent(context.EventAggregator, "SecurityScaleMessage.ClearWeightMonitoringState");
            }
            // Blocks the calling thread for 2 seconds after publishing.
            Task.Delay(TimeSpan.FromMilliseconds(2000)).Wait();
        }


        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            try
            {
                ZeroWeightResult zeroWeightResult;
                try
                {
                    // The flag is reset in finally, so it clears even if CheckForZeroWeight
                    // throws.
                    InProgress = true;
                    zeroWeightResult = context.WeighingController.CheckForZeroWeight();
                }
                finally
                {
                    InProgress = false;
                }

                switch (zeroWeightResult.Status)
                {
                    case OperationResult.OperationStatusType.Cancelled:
                        // A cancelled check leaves the state unchanged and fires no transition.
                        break;

                    case OperationResult.OperationStatusType.Success:
                        OnSuccess(context);
                        break;

                    default:
                        OnInterruptOrError(context);
                        break;
                }
            }
            catch (Exception)
            {
                OnCriticalError(context);
                // Rethrowing after cleanup passes the failure up to the caller with its original
                // stack.
                throw;
            }
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // This skips a second EndTransaction if OnSuccess or OnCriticalError has already
            // cleared.
            if (!StatesClearedOnExit)
            {
                ClearStates(context);
            }
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateTaskCompletionSignaler?.Dispose();
        }

        /// <summary>
        /// Reads the weight up to 5 times and sleeps 2 s after each non-zero read. For example, if
        /// the weight reads zero on the third try, there are two sleeps (4 s) and then the loop
        /// exits. If it never reaches zero, there are 5 reads and about 10 s of sleep. Clearing and
        /// the NoActivity transition happen either way.
        /// </summary>
        private void OnSuccess(SecurityScaleContext context)
        {
            int secondAttemp = 5;
            do
            {
                context.UpdateWeightStatistics();
                --secondAttemp;
                if (context.ScaleRealWeight != 0)
                {
                    Thread.Sleep(2000);
                }
            }
            while (context.ScaleRealWeight != 0 && secondAttemp > 0);

            ClearStates(context);
            context.EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
            context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleTransactionEndEvent());
        }

        private void OnInterruptOrError(SecurityScaleContext context)
        {
            // Interrupts and errors follow the same path as success, including the polling and the
            // transition.
            OnSuccess(context);
        }

        private void OnCriticalError(SecurityScaleContext context)
        {
            if (!StatesClearedOnExit)
            {
                ClearStates(context);
            }

            // Unlike OnSuccess, this only records the end event in history and fires no trigger.
            context.UpdateEventHistory(new SecurityScaleTransactionEndEvent());
        }

        private void ClearStates(SecurityScaleContext context)
        {
            context.WeighingController.EndTransaction();
            context.UpdateWeightStatistics();
            // The event carries the weight just read, so history shows what was left on the scale
            // when the receipt was cleared.
            context.UpdateEventHistory(new SecurityScaleReceiptClearedEvent(context.ScaleRealWeight));
            StatesClearedOnExit = true;
        }

        /// <summary>
        /// Every read and write takes syncObject, so the check-then-clear callers each see the
        /// latest value.
        /// </summary>
        private bool StatesClearedOnExit
        {
            get
            {
                lock (syncObject)
                {
                    return statesClearedOnExit;
                }
            }

            set
            {
                lock (syncObject)
                {
                    statesClearedOnExit = value;
                }
            }
        }
    }
}
