namespace SelfCheckout.GarvoTix
{
    using System;
    using System.Reactive.Subjects;
    using SelfCheckout.GarvoTix.Helpers;
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Entities;
    using SelfCheckout.SecurityScale.Interfaces.Events;

    using Core.Types;

    using SelfCheckout.SecurityScale.Interfaces.Controllers;
    using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;

    using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
    using OperationResponse = SelfCheckout.Devices.SecurityScales.OperationResponse;
    using SoftZeroResult = SelfCheckout.Devices.SecurityScales.SoftZeroResult;

    /// <summary>
    /// Pelvitia weighing controller.
    /// </summary>
    internal class PelvitiaWeighingController : IWeighingController
    {
        /// <summary>
        /// Delay in milliseconds between repeated soft zero attempts.
        /// </summary>
        private const int SoftZeroDelayPostponement = 1500;

        /// <summary>
        /// The observers.
        /// </summary>
        private readonly Subject<IWeighingController> observers = new Subject<IWeighingController>();

        /// <summary>
        /// The state machine.
        /// </summary>
        private readonly ISecurityScaleStateMachine stateMachine;

        /// <summary>
        /// The security scale device.
        /// </summary>
        private readonly ISecurityScaleDevice securityScaleDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="PelvitiaWeighingController"/> class.
        /// </summary>
        /// <param name="stateMachine">State machine for managing the security scale. Must not be null.</param>
        /// <param name="securityScaleDevice">Security scale device.</param>
        public PelvitiaWeighingController(
            [NotNull] ISecurityScaleStateMachine stateMachine, 
            ISecurityScaleDevice securityScaleDevice)
        {
            this.stateMachine = stateMachine;
            this.securityScaleDevice = securityScaleDevice;
            this.stateMachine.Subscribe(data => this.observers.OnNext(this));
        }

        /// <summary>
        /// Subscribes to weighing controller storing.
        /// </summary>
        /// <param name="observer">The observer.</param>
        /// <returns>The subscription.</returns>
        public IDisposable Subscribe(IObserver<IWeighingController> observer)
        {
            return this.observers.Subscribe(observer);
        }

        /// <summary>Probes for weight events.</summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        public void ProbeForWeightChange([NotNull] ISecurityScaleContext context)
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

        /// <summary>
        /// Confirms the weighing event.
        /// </summary>
        /// <param name="context">Security scale context.</param>
        public void ConfirmWeight(ISecurityScaleContext context)
        {
            this.stateMachine.CurrentState.ConfirmWeight(context);
        }

        #region ScoController methods

        /// <summary>
        /// Starts the transaction.
        /// </summary>
        /// <returns>The start transaction result.</returns>
        public StartTransactionResult StartTransaction()
        {
            var rs = securityScaleDevice.StartTransaction();

            var result = new StartTransactionResult
            {
                OperationState = (OperationResult.OperationStateType)rs.OperationState,
                Errors = Converters.Convert(rs.Errors)
            };

            return result;
        }

        /// <summary>
        /// Ends the transaction.
        /// </summary>
        /// <returns>The end transaction result.</returns>
        public EndTransactionResult EndTransaction()
        {
            var rs = securityScaleDevice.EndTransaction();

            var result = new EndTransactionResult
            {
                OperationState = (OperationResult.OperationStateType)rs.OperationState,
                Errors = Converters.Convert(rs.Errors)
            };

            return result;
        }

        /// <summary>
        /// Tares to zero.
        /// </summary>
        /// <param name="maximumNumberNumberOfRepeats"> The maximum number number of repeats.</param>
        /// <returns>The tare result.</returns>
        public TareResult Tare(int maximumNumberNumberOfRepeats)
        {
            this.securityScaleDevice.InterruptPendingOperation();

            SoftZeroResult rs;
            ReadWeightResult weightResult;

            int currentNumberNumberOfRepeat = 0;
            bool shoudRepeat;

            do
            {
                weightResult = this.GetCurrentWeight();

                rs = securityScaleDevice.SoftZero();

                shoudRepeat = rs.OperationState != OperationResponse.OperationStateType.Success
                              && currentNumberNumberOfRepeat < maximumNumberNumberOfRepeats;

                currentNumberNumberOfRepeat++;

                if (shoudRepeat)
                {
                    System.Threading.Thread.Sleep(SoftZeroDelayPostponement);
                }
            }
            while (shoudRepeat);

            var result = new TareResult
            {
                OperationState = (OperationResult.OperationStateType)rs.OperationState,
                Errors = Converters.Convert(rs.Errors),
                Weight = weightResult.Weight
            };

            return result;
        }

        /// <summary>
        /// Confirms the scales weight.
        /// </summary>
        /// <returns>The confirm scales weight result.</returns>
        public ConfirmScalesWeightResult ConfirmScalesWeight()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the current weight.
        /// </summary>
        /// <returns>Device response.</returns>
        public ReadWeightResult GetCurrentWeight()
        {
            var rs = securityScaleDevice.GetCurrentWeight();

            var result = new ReadWeightResult
            {
                OperationState = (OperationResult.OperationStateType)rs.OperationState,
                Errors = Converters.Convert(rs.Errors),
                OverloadStatus = (OperationResult.ScalesOverloadStatus)rs.OverloadStatus,
                StayToOverload = rs.StayToOverload,
                Weight = rs.Weight
            };

            return result;
        }

        /// <summary>
        /// Gets the current bag scale weight.
        /// </summary>
        /// <param name="basket">The security scale basket.</param>
        /// <returns>The read weight result.</returns>
        public ReadWeightResult GetCurrentBagScaleWeight(ISecurityScaleBasket basket)
        {
            var rs = securityScaleDevice.GetCurrentBagScaleWeight();

            var result = new ReadWeightResult
            {
                OperationState = (OperationResult.OperationStateType)rs.OperationState,
                Errors = Converters.Convert(rs.Errors),
                OverloadStatus = (OperationResult.ScalesOverloadStatus)rs.OverloadStatus,
                StayToOverload = rs.StayToOverload,
                Weight = rs.Weight
            };

            return result;
        }

        #endregion

        /// <summary>
        /// Moves to no activity state.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        private void MoveToNoActivityState([NotNull] ISecurityScaleContext context)
        {
            this.Fire(context, SecurityScaleStateTrigger.NoActivity);
        }

        /// <summary>
        /// Fires the state transition.
        /// </summary>
        /// <param name="context">Security scale context. Must not be null.</param>
        /// <param name="trigger">Security scale state transition trigger.</param>
        /// <param name="event">Security scale event. Can be null.</param>
        private void Fire([NotNull] ISecurityScaleContext context, SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            context.Fire(trigger, @event);
        }
    }
}
