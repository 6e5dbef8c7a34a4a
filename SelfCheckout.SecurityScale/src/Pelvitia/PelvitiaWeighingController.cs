/*
 * Adapts an ISecurityScaleDevice to IWeighingController, copying each device result into the
 * controller's own result type and passing its errors through Converters.Convert. A Stateless
 * state machine with two states tracks whether an item is currently being checked. Adding to the
 * basket moves it into CheckItemState; monitoring, restore, clear, removal and transaction start
 * or end move it back to DefaultState. Only CheckForNewWeight and ConfirmScalesWeight are handed
 * to the current state object, while the other operations fire their trigger, if any, and then
 * call the device directly. Soft zero, force void, interrupt and the weight reads fire no trigger
 * and leave the state as it is.
 */
using System;
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.SecurityScale.Contracts;

namespace SelfCheckout.SecurityScale.Pelvitia
{
    using SelfCheckout.SecurityScale.Pelvitia.Helpers;

    using Stateless;

    using SecurityScale.Interfaces;
    using SecurityScale.Interfaces.Controllers;
    using SecurityScale.Interfaces.Controllers.Entities;
    using SecurityScale.Interfaces.Entities;

    using ISecurityScaleDevice = SelfCheckout.Devices.SecurityScales.ISecurityScaleDevice;
    using SecurityScaleDeviceSettings = SelfCheckout.Devices.SecurityScales.SecurityScaleDeviceSettings;

    internal class PelvitiaWeighingController : IWeighingController
    {
        /// <summary>
        /// Reads the device's settings on every access; this property keeps no copy of its own.
        /// </summary>
        public SecurityScaleDeviceSettings Settings => securityScaleDevice.Settings;
        private readonly ISecurityScaleDevice securityScaleDevice;

        private readonly StateMachine<IWeighingControllerState, WeighingControllerStateTrigger> stateMachine;

        /// <summary>
        /// Holds the two state instances; the machine is started and configured with these same
        /// objects.
        /// </summary>
        private readonly Dictionary<string, IWeighingControllerState> states = new Dictionary<string, IWeighingControllerState>();

        public PelvitiaWeighingController(
            ISecurityScaleDevice securityScaleDevice,
            IWeightManagementService weightManagementService)
        {
            this.securityScaleDevice = securityScaleDevice;

            var defaultState = new DefaultState(securityScaleDevice);
            // Dictionary.Add throws if two states report the same Name. The later lookups by
            // typeof(...).Name find a state only if its Name equals its class name; otherwise the
            // indexer throws KeyNotFoundException.
            states.Add(defaultState.Name, defaultState);

            var checkItemState = new CheckItemState(securityScaleDevice,
                                                    weightManagementService);
            states.Add(checkItemState.Name, checkItemState);

            // The machine starts in DefaultState, so an item check only begins once AddToBasket is
            // fired.
            stateMachine = new StateMachine<IWeighingControllerState, WeighingControllerStateTrigger>(states[typeof(DefaultState).Name]);

            // All seven triggers are configured on both states, so Fire never meets an unhandled
            // trigger. In DefaultState every trigger except AddToBasket is ignored, so calls such
            // as EndTransaction leave the machine where it is.
            stateMachine.Configure(states[typeof(DefaultState).Name])
                        .Ignore(WeighingControllerStateTrigger.Monitor)
                        .Ignore(WeighingControllerStateTrigger.Restore)
                        .Ignore(WeighingControllerStateTrigger.Clear)
                        .Permit(WeighingControllerStateTrigger.AddToBasket, states[typeof(CheckItemState).Name])
                        .Ignore(WeighingControllerStateTrigger.RemoveFromBasket)
                        .Ignore(WeighingControllerStateTrigger.StartTransaction)
                        .Ignore(WeighingControllerStateTrigger.EndTransaction);

            // AddToBasket is ignored here, so repeated additions stay in CheckItemState; every
            // other trigger returns the machine to DefaultState.
            stateMachine.Configure(states[typeof(CheckItemState).Name])
                        .Permit(WeighingControllerStateTrigger.Monitor, states[typeof(DefaultState).Name])
                        .Permit(WeighingControllerStateTrigger.Restore, states[typeof(DefaultState).Name])
                        .Permit(WeighingControllerStateTrigger.Clear, states[typeof(DefaultState).Name])
                        .Ignore(WeighingControllerStateTrigger.AddToBasket)
                        .Permit(WeighingControllerStateTrigger.RemoveFromBasket, states[typeof(DefaultState).Name])
                        .Permit(WeighingControllerStateTrigger.StartTransaction, states[typeof(DefaultState).Name])
                        .Permit(WeighingControllerStateTrigger.EndTransaction, states[typeof(DefaultState).Name]);
        }
        /// <summary>
        /// Firing AddToBasket first ensures State is CheckItemState when its CheckForNewWeight
        /// runs, whether the machine was in DefaultState or was already checking.
        /// </summary>
        public NewWeightResult CheckForNewWeight(ISecurityScaleBasket basket, SignalItemAddRequest addRequest, int itemWeight)
        {
            stateMachine.Fire(WeighingControllerStateTrigger.AddToBasket);
            return stateMachine.State.CheckForNewWeight(basket, addRequest, itemWeight);
        }

        /// <summary>
        /// Goes straight to the device and leaves the state machine untouched.
        /// </summary>
        public ForceVoidItemResult ForceVoidItem(string itemCode, Decimal3 itemQuantity)
        {
            var operationResult = securityScaleDevice.ForceVoidItem(itemCode, itemQuantity);
            return new ForceVoidItemResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                Status = operationResult.Status
            };
        }

        public StartTransactionResult StartTransaction()
        {
            // The trigger fires before the device call, so the machine is back in DefaultState
            // even when the device reports a failure.
            stateMachine.Fire(WeighingControllerStateTrigger.StartTransaction);
            var operationResult = securityScaleDevice.StartTransaction();
            return new StartTransactionResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors)
            };
        }

        public UnexpectedWeightChangeResult CheckForUnexpectedWeightChange(ISecurityScaleBasket basket)
        {
            stateMachine.Fire(WeighingControllerStateTrigger.Monitor);
            var operationResult = securityScaleDevice.CheckForUnexpectedWeightChange();
            return new UnexpectedWeightChangeResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                Status = operationResult.Status,
                DeltaWeight = operationResult.DeltaWeight
            };
        }

        public ExpectedWeightChangeResult CheckForExpectedWeightChange(ISecurityScaleBasket basket, int originalWeight, int deltaWeight)
        {
            // Only deltaWeight is passed to the device. The Weight and OriginalWeight returned are
            // both taken from the device result.
            stateMachine.Fire(WeighingControllerStateTrigger.RemoveFromBasket);
            var operationResult = securityScaleDevice.CheckForExpectedWeightChange(deltaWeight);
            return new ExpectedWeightChangeResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                Status = operationResult.Status,
                Weight = operationResult.Weight,
                OriginalWeight = operationResult.OriginalWeight
            };
        }

        public UnexpectedWeightChangeClearedResult CheckForUnexpectedWeightChangeCleared(ISecurityScaleBasket basket)
        {
            stateMachine.Fire(WeighingControllerStateTrigger.Restore);
            var operationResult = securityScaleDevice.CheckForUnexpectedWeightChangeCleared();
            return new UnexpectedWeightChangeClearedResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                Status = operationResult.Status,
                OverloadStatus = operationResult.OverloadStatus,
                StayToOverload = operationResult.StayToOverload,
                Weight = operationResult.Weight,
                OriginalWeight = operationResult.OriginalWeight
            };
        }

        public EndTransactionResult EndTransaction()
        {
            stateMachine.Fire(WeighingControllerStateTrigger.EndTransaction);
            var operationResult = securityScaleDevice.EndTransaction();
            return new EndTransactionResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
            };
        }

        public SoftZeroResult SoftZero()
        {
            var operationResult = securityScaleDevice.SoftZero();
            return new SoftZeroResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
            };
        }

        public ZeroWeightResult CheckForZeroWeight()
        {
            // The Clear trigger returns a checking controller to DefaultState before the device is
            // asked whether the scale reads zero.
            stateMachine.Fire(WeighingControllerStateTrigger.Clear);
            var operationResult = securityScaleDevice.IsZero();
            return new ZeroWeightResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                Status = operationResult.Status,
            };
        }

        /// <summary>
        /// No trigger fires here, so the answer comes from whichever state is current:
        /// CheckItemState right after CheckForNewWeight, or DefaultState after any trigger that
        /// leaves checking.
        /// </summary>
        public ConfirmScalesWeightResult ConfirmScalesWeight()
        {
            return stateMachine.State.ConfirmScalesWeight();
        }

        public InterruptOperationResult InterruptPendingOperation()
        {
            var operationResult = securityScaleDevice.InterruptPendingOperation();
            return new InterruptOperationResult()
                       {
                           OperationState = operationResult.OperationState,
                           Errors = Converters.Convert(operationResult.Errors),
                       };
        }

        /// <summary>
        /// A plain device read with no state machine step; the bag scale read below maps its result
        /// fields the same way.
        /// </summary>
        public ReadWeightResult GetCurrentWeight()
        {
            var operationResult = securityScaleDevice.GetCurrentWeight();

            return new ReadWeightResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                OverloadStatus = operationResult.OverloadStatus,
                StayToOverload = operationResult.StayToOverload,
                Weight = operationResult.Weight
            };
        }

        public ReadWeightResult GetCurrentBagScaleWeight(ISecurityScaleBasket basket)
        {
            var operationResult = securityScaleDevice.GetCurrentBagScaleWeight();

            return new ReadWeightResult()
            {
                OperationState = operationResult.OperationState,
                Errors = Converters.Convert(operationResult.Errors),
                OverloadStatus = operationResult.OverloadStatus,
                StayToOverload = operationResult.StayToOverload,
                Weight = operationResult.Weight
            };

        }
    }
}
