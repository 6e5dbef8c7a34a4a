/*
 * Polls the security scale for weight changes the device reports as unexpected and turns each one
 * into a state-machine trigger. OnCheckForWeightChange asks the device through
 * CheckForUnexpectedWeightChange, which copies the device result into the interface entity. An
 * added weight is then routed to UnexpectedWeightIncrease and a removed weight to
 * UnexpectedWeightDecrease, each event carrying the measured delta. A Success status leaves the
 * state as it is, and any other status is raised as a device error. The inherited InProgress flag
 * is set only while the device call runs.
 */
using Autofac;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Configurations;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SCO = SelfCheckout.CashRegister;
using UnexpectedWeightChangeResult = SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.UnexpectedWeightChangeResult;

namespace SelfCheckout.GarvoTix.States
{
    internal class UnexpectedWeightChangeMonitoringState : SecurityScaleState
    {
        public UnexpectedWeightChangeMonitoringState([NotNull] ISecurityScaleDevice securityScaleDevice, [NotNull] IEventAggregator eventAggregator, [NotNull] LorleRelRegisterService cashRegisterService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
        }

        protected override void OnCheckForWeightChange([NotNull] ISecurityScaleContext context)
        {
            UnexpectedWeightChangeResult result;
            try
            {
                // InProgress stays true only for the device call, and the finally block clears it
                // even when the call throws, so a device failure cannot leave the flag set.
                InProgress = true;
                result = CheckForUnexpectedWeightChange();
            }
            finally
            {
                InProgress = false;
            }

            // Success means no unexpected change and does nothing. The default branch sits before
            // it, but C# matches cases by value, so only statuses other than the three named ones
            // reach the throw.
            switch (result.Status)
            {
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedRemove:
                    OnUnexpectedRemove(context, result);
                    break;
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedAdd:
                    OnUnexpectedAdd(context, result);
                    break;
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Success:
                    break;
            }
        }

        protected override void PublishCustomerEvent([NotNull] ISecurityScaleContext context)
        {
        }

        protected override void OnActivating([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
            // Disposes the add-task signaler kept on the context. The null-conditional call makes
            // a missing signaler a no-op.
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }

        protected override void OnDeactivating([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
        }

        private UnexpectedWeightChangeResult CheckForUnexpectedWeightChange()
        {
            var operationResult = SecurityScaleDevice.CheckForUnexpectedWeightChange();

            // The casts map device enum values to interface enum values by their numbers, so both
            // enums must keep the same underlying values. Errors go through the shared converter.
            return new UnexpectedWeightChangeResult
            {
                OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                Errors = Helpers.Converters.Convert(operationResult.Errors),
                Status = (UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus)operationResult.Status,
                DeltaWeight = operationResult.DeltaWeight
            };
        }

        private void OnUnexpectedRemove([NotNull] ISecurityScaleContext context, [NotNull] UnexpectedWeightChangeResult result)
        {
            // The event carries the device's delta unchanged, and the context decides what follows
            // the decrease trigger.
            context.Fire(SecurityScaleStateTrigger.UnexpectedWeightDecrease, new SecurityScaleUnexpectedRemoveEvent(result.DeltaWeight));
        }

        private void OnUnexpectedAdd([NotNull] ISecurityScaleContext context, [NotNull] UnexpectedWeightChangeResult result)
        {
            context.Fire(SecurityScaleStateTrigger.UnexpectedWeightIncrease, new SecurityScaleUnexpectedAddEvent(result.DeltaWeight));
        }
    }
}
