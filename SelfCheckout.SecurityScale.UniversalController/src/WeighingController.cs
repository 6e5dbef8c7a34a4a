/*
 * Exposes the security scale to the checkout through IWeighingController. Weight probes and
 * confirmations go to the state machine's current state, while tare and weight reads go to the
 * scale monitor held by a WeighingContext. When no state is current, both probe and confirm first
 * fire the NoActivity trigger through the context. Every notification from the state machine is
 * republished to this controller's observers, with the controller itself as the value. Transaction
 * start, transaction end and scale-weight confirmation return fixed results without touching the
 * scale.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;
using Autofac;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using IWeighingController = SelfCheckout.SecurityScale.Interfaces.Controllers.IWeighingController;
using SelfCheckout.SecurityScale.UniversalController.Services;

namespace SelfCheckout.SecurityScale.UniversalController
{
    public class WeighingController : IWeighingController, IObservable<IWeighingController>
    {
        private readonly WeighingContext weighingContext;
        private readonly ISecurityScaleStateMachine stateMachine;
        private readonly Subject<IWeighingController> observers = new Subject<IWeighingController>();

        public WeighingController([NotNull] ISecurityScaleStateMachine stateMachine, [NotNull] ScaleMonitor monitor)
        {
            this.stateMachine = stateMachine;
            // Subscribers learn only that something changed and read the details from the
            // controller; the state machine's data is discarded.
            this.stateMachine.Subscribe(data => observers.OnNext(this));
            this.weighingContext = new WeighingContext(monitor);
        }

        public IDisposable Subscribe(IObserver<IWeighingController> observer)
        {
            return this.observers.Subscribe(observer);
        }

        public void ProbeForWeightChange(ISecurityScaleContext context)
        {
            if (this.stateMachine.CurrentState == null)
            {
                this.MoveToNoActivityState(context);
            }
            else
            {
                this.stateMachine.CurrentState.CheckForWeightChange(context);
            }
        }

        public void ConfirmWeight(ISecurityScaleContext context)
        {
            // Unlike ProbeForWeightChange, confirmation continues after the move: if firing set a
            // current state, that state also receives the confirmation, and otherwise the
            // null-conditional call skips it.
            if (this.stateMachine.CurrentState == null)
                this.MoveToNoActivityState(context);
            this.stateMachine.CurrentState?.ConfirmWeight(context);
        }

        public StartTransactionResult StartTransaction()
        {
            return new StartTransactionResult()
            {
                OperationState = OperationResult.OperationStateType.Success
            };
        }

        public EndTransactionResult EndTransaction()
        {
            return new EndTransactionResult();
        }

        private void MoveToNoActivityState([NotNull] ISecurityScaleContext context)
        {
            Fire(context, SecurityScaleStateTrigger.NoActivity, null);
        }

        private void Fire([NotNull] ISecurityScaleContext context, SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            context.Fire(trigger, @event);
        }

        /// <summary>
        /// Tries once, then up to maximumNumberOfRepeats more times 1.5 seconds apart, and returns
        /// on the first success.
        /// </summary>
        public TareResult Tare(int maximumNumberOfRepeats)
        {

            OperationResult.OperationError tareError;
            var counter = 0;
            bool hasRepeats;
            do
            {
                try
                {
                    var result = weighingContext.Monitor.Tare();
                    return new TareResult()
                    {
                        OperationState = OperationResult.OperationStateType.Success,
                        Weight = result
                    };
                }
                catch (ScaleException ex)
                {
                    tareError = new OperationResult.OperationError()
                    {
                        ErrorCode = (int)ex.ErrorCode,
                        ErrorText = string.Empty,
                        ExtendedError = string.Empty
                    };
                }
                catch (Exception)
                {
                    tareError = new OperationResult.OperationError()
                    {
                        ErrorCode = (int)ScaleErrorCode.GeneralError,
                        ErrorText = string.Empty,
                        ExtendedError = string.Empty
                    };
                }

                // With maximumNumberOfRepeats 2, the attempts at counter 0 and 1 are each followed
                // by a pause and the attempt at counter 2 is the last, giving three attempts and
                // two pauses. Zero or a negative value allows one attempt and no pause.
                hasRepeats = counter < maximumNumberOfRepeats;
                counter++;

                if (hasRepeats)
                {
                    Thread.Sleep(1500);
                }
            } while (hasRepeats);

            // Only the error from the last attempt is reported. A ScaleException keeps its device
            // code, and anything else becomes GeneralError.
            return new TareResult()
            {
                OperationState = OperationResult.OperationStateType.Failed,
                Errors = new System.Collections.Generic.List<OperationResult.OperationError>()
                {
                    tareError
                }
            };
        }

        public ConfirmScalesWeightResult ConfirmScalesWeight()
        {
            return new ConfirmScalesWeightResult();
        }

        /// <summary>
        /// Returns the weight cached from the monitor's latest event rather than reading the scale,
        /// and throws first if that event carries an error.
        /// </summary>
        public ReadWeightResult GetCurrentWeight()
        {
            ThrowDeviceErrorIfExists();
            return new ReadWeightResult()
            {
                OperationState = OperationResult.OperationStateType.Success,
                Weight = weighingContext.Scales.LastScaleStateEvent.Value.LastKnownWeight
            };
        }

        /// <summary>
        /// Uses the basket's own weight, not the scale, so basket must not be null.
        /// </summary>
        public ReadWeightResult GetCurrentBagScaleWeight(ISecurityScaleBasket basket)
        {
            return new ReadWeightResult()
            {
                OperationState = OperationResult.OperationStateType.Success,
                Weight = basket.Weight
            };
        }

        private void ThrowDeviceErrorIfExists()
        {
            var lastScaleStateEvent = weighingContext.Scales.LastScaleStateEvent.Value;
            // A null event means no state has been cached yet and is treated as no error.
            if (lastScaleStateEvent != null && lastScaleStateEvent.Error != ScaleErrorCode.NoError)
            {
                throw new SecurityScaleDeviceError(new List<OperationResult.OperationError>
                {
                    new OperationResult.OperationError()
                    {
                        ErrorCode = (int)lastScaleStateEvent.Error,
                        ErrorText = lastScaleStateEvent.Error.ToString(),
                        ExtendedError = string.Empty
                    }
                });
            }
        }
    }
}
