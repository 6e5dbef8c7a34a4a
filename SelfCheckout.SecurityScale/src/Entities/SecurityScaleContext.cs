namespace SelfCheckout.SecurityScale.Entities
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using Caliburn.Micro;
    using log4net;
    using ILog = log4net.ILog;
    using LogManager = log4net.LogManager;
    using Engine.Interfaces;
    using Interactions;
    using Interfaces;
    using Interfaces.Controllers;
    using Interfaces.Controllers.Entities;
    using Interfaces.Events;
    using Measures;
    using Tools;
    #endregion

    /// <summary>
    /// Represents the SecurityScale state machine context.
    /// </summary>
    /// <seealso cref="SelfCheckout.SecurityScale.Interfaces.ISecurityScaleContext" />
    public class SecurityScaleContext : ISecurityScaleContext
    {
        private IDisposable scoStateAddTaskCompletionSignaler;
        private IDisposable scoStateRemoveTaskCompletionSignaler;
        private IDisposable scoStateTaskCompletionSignaler;

        private readonly ILog logger = LogManager.GetLogger(typeof(SecurityScaleContext));
        private readonly object syncEventHistory = new object();
        private readonly Subject<SecurityScaleContext> eventHistoryChangeObservers = new Subject<SecurityScaleContext>();
        private readonly Subject<Action<IScoStatusBuilder>> stateChangeSubject = new Subject<Action<IScoStatusBuilder>>();

        private readonly ISecurityScaleStateMachine stateMachine;

        private int scaleWeight;

        private readonly IEventHistoryManager eventHistoryManager;
        private readonly IWeighingController weighingController;
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityScaleContext"/> class.
        /// </summary>
        /// <param name="eventHistoryManager">The event history manager.</param>
        /// <param name="weighingController">The weighing controller.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="stateMachine">The state machine.</param>
        public SecurityScaleContext(
            IEventHistoryManager eventHistoryManager,
            IWeighingController weighingController,
            IEventAggregator eventAggregator,
            ISecurityScaleStateMachine stateMachine)
        {
            this.eventHistoryManager = eventHistoryManager;
            this.weighingController = weighingController;
            this.eventAggregator = eventAggregator;
            this.stateMachine = stateMachine;
            this.CurrentSecurityLevel = Configurations.SecurityScaleConfiguration.Instance.SecurityLevel;
        }

        #region Properties

        #region Interface ISecurityScaleContext

        /// <summary>
        /// Gets or sets the current security level.
        /// </summary>
        /// <value>
        /// The current security level.
        /// </value>
        public SecurityLevel CurrentSecurityLevel { get; set; }

        /// <summary>
        /// Gets or sets the SCO state add task completion signaler.
        /// </summary>
        /// <value>
        /// The SCO state add task completion signaler.
        /// </value>
        public IDisposable ScoStateAddTaskCompletionSignaler
        {
            get
            {
                this.logger.Debug("Accessing ScoStateAddTaskCompletionSignaler");
                return this.scoStateAddTaskCompletionSignaler;
            }

            set
            {
                this.logger.DebugFormat("Setting ScoStateAddTaskCompletionSignaler = {0}", value);
                this.scoStateAddTaskCompletionSignaler = value;
            }
        }

        /// <summary>
        /// Gets or sets the SCO state remove task completion signaler.
        /// </summary>
        /// <value>
        /// The SCO state remove task completion signaler.
        /// </value>
        public IDisposable ScoStateRemoveTaskCompletionSignaler
        {
            get
            {
                this.logger.Debug("Accessing ScoStateRemoveTaskCompletionSignaler");
                return this.scoStateRemoveTaskCompletionSignaler;
            }

            set
            {
                this.logger.DebugFormat("Setting ScoStateRemoveTaskCompletionSignaler = {0}", value);
                this.scoStateRemoveTaskCompletionSignaler = value;
            }
        }

        /// <summary>
        /// Gets or sets the SCO state task completion signaler.
        /// </summary>
        /// <value>
        /// The SCO state task completion signaler.
        /// </value>
        public IDisposable ScoStateTaskCompletionSignaler
        {
            get
            {
                this.logger.Debug("Accessing ScoStateTaskCompletionSignaler");
                return this.scoStateTaskCompletionSignaler;
            }

            set
            {
                this.logger.DebugFormat("Setting ScoStateTaskCompletionSignaler = {0}", value);
                this.scoStateTaskCompletionSignaler = value;
            }
        }

        /// <summary>
        /// If true indicates the add item process was abandoned.
        /// </summary>
        public bool AbandonedAddItem { get; set; }

        /// <summary>
        /// The right weight measured on the scale
        /// </summary>
        public int ScaleRealWeight
        {
            get
            {
                lock (this.syncEventHistory)
                {
                    return this.scaleWeight;
                }
            }
            private set
            {
                 lock (this.syncEventHistory)
                {
                    this.scaleWeight = value;
                    this.stateChangeSubject.OnNext(this.PublishSecurityScale);
                }
            }
        }

        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        /// <value>
        /// The transaction.
        /// </value>
        public ISecurityScaleTransactionView Transaction
        {
            get { return this.eventHistoryManager; }
        }
        #endregion

        #endregion

        #region Methods

        #region Interface ISecurityScaleContext
        /// <summary>
        /// Updates the event history.
        /// </summary>
        /// <param name="event">The event.</param>
        public void UpdateEventHistory(SecurityScaleEvent @event)
        {
            if(@event != null)
            {
                this.eventHistoryManager.UpdateHistory(@event);
            }
            this.eventHistoryChangeObservers.OnNext(this);
        }

        /// <summary>
        /// Updates the weight statistics.
        /// </summary>
        public void UpdateWeightStatistics()
        {
            var weightResult = this.weighingController.GetCurrentWeight();

            if (weightResult.OperationState == OperationResult.OperationStateType.Success && this.ScaleRealWeight != weightResult.Weight)
            {
                this.ScaleRealWeight = weightResult.Weight;
                this.eventHistoryChangeObservers.OnNext(this);
            }
        }

        /// <summary>
        /// Updates the weight statistics.
        /// </summary>
        /// <param name="realWeight">The real weight.</param>
        public void UpdateWeightStatistics(int realWeight)
        {
            var weightStatisticsUpdated = false;

            if (this.ScaleRealWeight != realWeight)
            {
                this.ScaleRealWeight = realWeight;
                weightStatisticsUpdated = true;
            }

            if (weightStatisticsUpdated)
            {
                this.eventHistoryChangeObservers.OnNext(this);
            }
        }

        /// <summary>
        /// Transition to state machine with the passed parameters
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <param name="event">The event.</param>
        public void Fire(SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            this.UpdateWeightStatistics();
            this.stateMachine.Fire(this, trigger, @event);
        }

        /// <summary>
        /// Fires the on unexpected error.
        /// </summary>
        /// <param name="errors">The errors.</param>
        public void FireOnUnexpectedError(IEnumerable<OperationResult.OperationError> errors)
        {
            // Notify the performance indicator to capture the device error.
            var errorIndicator = new SecurityScaleDeviceErrorPerformanceIndicatorNotifier(this.eventAggregator);
            errorIndicator.StartMeasure();
            errorIndicator.EndMeasure();

            this.Fire(trigger: SecurityScaleStateTrigger.AssistanceRequired, @event: new SecurityScaleErrorGeneralEvent(errors.GetAsString()));
        }

        public void SignalWeightReconciled()
        {
            this.AbandonedAddItem = false;

            this.eventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
            this.Fire(trigger: SecurityScaleStateTrigger.WeightReconciled, @event: new SecurityScaleWeightReconciledEvent());
        }

        #endregion

        #endregion

        #region Interface IObservable

        /// <summary>
        /// Notifies the provider that an observer is to receive notifications.
        /// </summary>
        /// <param name="observer">The object that is to receive notifications.</param>
        /// <returns>
        /// A reference to an interface that allows observers to stop receiving notifications before
        /// the provider has finished sending them.
        /// </returns>
        public IDisposable Subscribe(IObserver<ISecurityScaleContext> observer)
        {
            return this.eventHistoryChangeObservers.Subscribe(observer);
        }

        /// <summary>
        /// Notifies the provider that an observer is to receive notifications.
        /// </summary>
        /// <param name="observer">The object that is to receive notifications.</param>
        /// <returns>
        /// A reference to an interface that allows observers to stop receiving notifications before
        /// the provider has finished sending them.
        /// </returns>
        public IDisposable Subscribe(IObserver<SecurityScaleEvent> observer)
        {
            return this.eventHistoryManager.Subscribe(observer);
        }

        /// <summary>
        /// Notifies the provider that an observer is to receive notifications.
        /// </summary>
        /// <param name="observer">The object that is to receive notifications.</param>
        /// <returns>
        /// A reference to an interface that allows observers to stop receiving notifications before
        /// the provider has finished sending them.
        /// </returns>
        public IDisposable Subscribe(IObserver<Action<IScoStatusBuilder>> observer)
        {
            return this.stateChangeSubject.Subscribe(observer);
        }

        /// <summary>
        /// Publishes the security scale.
        /// </summary>
        /// <param name="scoStatusBuilder">The sco status builder.</param>
        private void PublishSecurityScale(IScoStatusBuilder scoStatusBuilder)
        {
            var state = new SecurityScaleState
            {
                Weight = this.ScaleRealWeight,
                CustomerOwnBagWeight = this.Transaction.CustomerOwnBagWeight
            };

            scoStatusBuilder.SetExtension("SecurityScale", state);
        }

        public class SecurityScaleState
        {
            public int Weight { get; set; }
            public int CustomerOwnBagWeight { get; set; }

            public override bool Equals(object obj)
            {
                var other = obj as SecurityScaleState;

                if (other == null)
                {
                    return false;
                }

                // ReSharper disable once SuspiciousTypeConversion.Global
                if (!this.Weight.Equals(other.Weight))
                {
                    return false;
                }

                if (!this.CustomerOwnBagWeight.Equals(other.CustomerOwnBagWeight))
                {
                    return false;
                }

                return true;
            }

            public override int GetHashCode()
            {
                return this.GetHashCodeOnProperties();
            }
        }

        #endregion
    }
}
