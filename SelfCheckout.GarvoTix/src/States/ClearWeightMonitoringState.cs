/*
 * Waits for the scale to be emptied at the end of a transaction and then ends the transaction on
 * the device. The first poll shows the customer a message, a warning while weight is still
 * present, and then blocks for two seconds. A zero reading, or any status other than a timeout,
 * re-reads the weight up to five times, ends the device transaction, records a receipt-cleared
 * event and fires NoActivity. An exception while polling clears the states if that has not
 * happened yet, records a transaction-end event and is rethrown. Deactivation also clears the
 * states if no other path did.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Caliburn.Micro;

using Core.Types;

using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.GarvoTix.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;

namespace SelfCheckout.GarvoTix.States
{
    internal class ClearWeightMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Set by ClearStates. OnDeactivating and OnCriticalError read it to skip a second clear.
        /// It is accessed only through the locked property.
        /// </summary>
        private bool statesClearedOnExit;
        private readonly object syncObject = new object();

        public ClearWeightMonitoringState(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            if (context.ScaleRealWeight != 0)
            {
                EventsHelper.PublishCustomerEvent(EventAggregator, AuditoryInformationType.Warning, "SecurityScaleMessage.ClearWeightMonitoringState");
            }
            else
            {
                EventsHelper.PublishCustomerEvent(EventAggregator, "SecurityScaleMessage.ClearWeightMonitoringState");
            }
            // Blocks the calling thread for two seconds. It runs only on the first poll, because
            // the base class publishes the customer event once.
            Task.Delay(TimeSpan.FromMilliseconds(2000)).Wait();
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            try
            {
                ZeroWeightResult result;
                try
                {
                    InProgress = true;
                    result = CheckForZeroWeight();
                }
                finally
                {
                    InProgress = false;
                }

                switch (result.Status)
                {
                    case OperationResult.OperationStatusType.Success:
                        OnSuccess(context);
                        break;
                    // A timeout leaves the state unchanged, and the next poll checks again.
                    case OperationResult.OperationStatusType.FinishedByTimeout:
                        // just do nothing
                        break;
                    default:
                        OnInterruptOrError(context);
                        break;
                }
            }
            catch (Exception)
            {
                // Clearing first ends the device transaction before the exception reaches the
                // caller.
                OnCriticalError(context);
                throw;
            }
            
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Covers an exit before OnSuccess or OnCriticalError has run, so the device
            // transaction is still ended.
            if (!StatesClearedOnExit)
                ClearStates(context);
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateTaskCompletionSignaler?.Dispose();
        }

        private ZeroWeightResult CheckForZeroWeight()
        {
            var operationResult = SecurityScaleDevice.IsZero();
            return new ZeroWeightResult
                       {
                           OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                           Errors = SelfCheckout.GarvoTix.Helpers.Converters.Convert(operationResult.Errors),
                           Status = (OperationResult.OperationStatusType)operationResult.Status
                       };
        }

        private void OnSuccess(ISecurityScaleContext context)
        {
            // Trace with the weight never reaching zero: there are five reads, retryCount runs
            // from 4 down to 0, and every read is followed by a two-second sleep, including the
            // last. About ten seconds pass before clearing goes ahead.
            var retryCount = 5;

            do
            {
                context.UpdateWeightStatistics();
                retryCount--;
                if (context.ScaleRealWeight != 0)
                {
                    Thread.Sleep(2000);
                }
            } while (context.ScaleRealWeight != 0 && retryCount > 0);

            // Clearing happens whether or not the weight reached zero; the receipt-cleared event
            // carries the last weight read.
            ClearStates(context);

            EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
            context.Fire(SecurityScaleStateTrigger.NoActivity, new SecurityScaleTransactionEndEvent());
        }

        private void OnInterruptOrError(ISecurityScaleContext context)
        {
            OnSuccess(context);
        }

        private void OnCriticalError(ISecurityScaleContext context)
        {
            if (!StatesClearedOnExit)
                ClearStates(context);
            context.UpdateEventHistory(new SecurityScaleTransactionEndEvent());
        }

        private void ClearStates(ISecurityScaleContext context)
        {
            // The device transaction ends before the weight is refreshed, so the logged weight is
            // read after that call.
            SecurityScaleDevice.EndTransaction();

            context.UpdateWeightStatistics();
            context.UpdateEventHistory(new SecurityScaleReceiptClearedEvent(context.ScaleRealWeight));

            StatesClearedOnExit = true;
        }

        /// <summary>
        /// The lock serializes reads and writes of the flag.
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
