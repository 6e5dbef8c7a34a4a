/*
 * Keeps the shared state of the security scale during a checkout: the last scale weight, the
 * transaction event history, the security level, and the devices and services the states use.
 * Every weight write goes through the private setter of ScaleRealWeight, which holds a lock while
 * it stores the value and pushes a status-builder callback to its subscribers. When the weight
 * changes or the history is updated, the context itself is pushed to context subscribers. Fire
 * always reads the scale first, so the state machine handles each trigger against a current
 * weight. Tare retries soft zero on the device, records a tare or error event, and then reads the
 * weight again.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Events;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Measures;
using SelfCheckout.Tools;

namespace SelfCheckout.SecurityScale.Contracts.Entities
{
    public class SecurityScaleContext : IObservable<SecurityScaleContext>, IObservable<SecurityScaleEvent>,
                                        IObservable<Action<IScoStatusBuilder>>
    {
        /// <summary>
        /// One lock guards scaleWeight and the notification that follows each write, so status
        /// subscribers see weight changes in the order they were written, even when several threads
        /// write.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof (SecurityScaleContext));
        private readonly object syncEventHistory = new object();

        private readonly IEventHistoryManager eventHistoryManager;
        /// <summary>
        /// Receives the whole context after a history update and after every weight change; the
        /// SecurityScaleContext overload of Subscribe hands this stream out.
        /// </summary>
        private readonly Subject<SecurityScaleContext> eventHistoryChangeObservers = new Subject<SecurityScaleContext>();

        /// <summary>
        /// Carries callbacks that fill the "SecurityScale" extension of a status builder;
        /// ScaleRealWeight's setter pushes one on each write.
        /// </summary>
        private readonly Subject<Action<IScoStatusBuilder>> stateChangeSubject
            = new Subject<Action<IScoStatusBuilder>>();

        private readonly ISecurityScaleStateMachine stateMachine;
        private int scaleWeight;
        /// <summary>
        /// These three signaler handles are only stored and handed out through the logging
        /// properties below; this class never disposes them.
        /// </summary>
        private IDisposable scoStateAddTaskCompletionSignaler;

        private IDisposable scoStateRemoveTaskCompletionSignaler;
        private IDisposable scoStateTaskCompletionSignaler;

        /// <summary>
        /// Taken from SecurityScaleConfiguration at construction; after that, only the setter
        /// changes it.
        /// </summary>
        public SecurityLevel CurrentSecurityLevel { get; set; }

        public LorleRelRegisterService CashRegisterService { get; }

        public IEventAggregator EventAggregator { get; }

        public IWeighingController WeighingController { get; set; }

        public IDisposable ScoStateAddTaskCompletionSignaler
        {
            get
            {
                logger.Debug("Accessing ScoStateAddTaskCompletionSignaler");
                return scoStateAddTaskCompletionSignaler;
            }
            set
            {
                logger.DebugFormat("Setting ScoStateAddTaskCompletionSignaler = {0}", value);
                scoStateAddTaskCompletionSignaler = value;
            }
        }

        public IDisposable ScoStateRemoveTaskCompletionSignaler
        {
            get
            {
                logger.Debug("Accessing ScoStateRemoveTaskCompletionSignaler");
                return scoStateRemoveTaskCompletionSignaler;
            }
            set
            {
                logger.DebugFormat("Setting ScoStateRemoveTaskCompletionSignaler = {0}", value);
                scoStateRemoveTaskCompletionSignaler = value;
            }
        }

        public IDisposable ScoStateTaskCompletionSignaler
        {
            get
            {
                logger.Debug("Accessing ScoStateTaskCompletionSignaler");
                return scoStateTaskCompletionSignaler;
            }
            set
            {
                logger.DebugFormat("Setting ScoStateTaskCompletionSignaler = {0}", value);
                scoStateTaskCompletionSignaler = value;
            }
        }

        public IWeightManagementService WeightManagementService { get; }
        public IUnknownWeighingUnmannedAcceptor UnknownWeighingUnmannedAcceptor { get; set; }

        /// <summary>
        /// SignalWeightReconciled resets this to false; the code shown here never sets it to true.
        /// </summary>
        public bool AbandonedAddItem { get; set; }

        /// <summary>
        ///     Real weight of the scale
        /// </summary>
        public int ScaleRealWeight
            // Diese Eigenschaft wird von verschiedenen Threads geändert. Sicherstellung,
            // dass die Eigenschaften-Änderung und der Event-Aggregator-Aufruf in der richtigen Reihenfolge
            // durchgeführt werden.
        {
            get
            {
                // The read waits while a setter on another thread is still notifying, so callers
                // do not get ahead of the status stream.
                lock (syncEventHistory)
                {
                    return scaleWeight;
                }
            }
            private set
            {
                lock (syncEventHistory)
                {
                    scaleWeight = value;
                    // Subscribers run synchronously inside the lock. PublishSecurityScale reads
                    // ScaleRealWeight again, which works because Monitor locks are re-entrant on
                    // the same thread. A slow subscriber blocks every other reader and writer of
                    // the weight.
                    stateChangeSubject.OnNext(PublishSecurityScale);
                }
            }
        }

        /// <summary>
        /// Gives callers the history manager through the narrower transaction view;
        /// PublishSecurityScale reads the own bag weight from it.
        /// </summary>
        public ISecurityScaleTransactionView Transaction => eventHistoryManager;

        public void UpdateEventHistory(SecurityScaleEvent @event)
        {
            // A null event skips the history update, but context subscribers are still notified,
            // so a null call only signals a refresh.
            if (@event != null)
            {
                eventHistoryManager.UpdateHistory(@event);
            }
            eventHistoryChangeObservers.OnNext(this);
        }

        /// <summary>
        ///     Update the SC weight and statistic
        /// </summary>
        public void UpdateWeightStatistics()
        {
            var weightResult = WeighingController.GetCurrentWeight();
            // If the read fails or the weight is unchanged, nothing is written or notified. For
            // example, with 500 g stored, a successful read of 750 g fires both streams, while a
            // read of 500 g fires neither.
            if (weightResult.OperationState == OperationResult.OperationStateType.Success
                && ScaleRealWeight != weightResult.Weight)
            {
                ScaleRealWeight = weightResult.Weight;
                eventHistoryChangeObservers.OnNext(this);
            }
        }

        /// <summary>
        ///     Update the SC weight and statistic with given value
        /// </summary>
        /// <param name="realWeight"> Real weight of the sould scale</param>
        public void UpdateWeightStatistics(int realWeight)
        {
            // Does the same as the parameterless overload with a weight the caller already has, so
            // the device is not read.
            var currentHasChanged = false;

            if (ScaleRealWeight != realWeight)
            {
                ScaleRealWeight = realWeight;
                currentHasChanged = true;
            }

            if (currentHasChanged)
            {
                eventHistoryChangeObservers.OnNext(this);
            }
        }

        public SecurityScaleContext(IEventHistoryManager eventHistoryManager, IWeighingController weighingController,
                                    IWeightManagementService weightManagementService,
                                    LorleRelRegisterService cashRegisterService, IEventAggregator eventAggregator,
                                    ISecurityScaleStateMachine stateMachine)
        {
            this.eventHistoryManager = eventHistoryManager;
            WeighingController = weighingController;
            WeightManagementService = weightManagementService;
            CashRegisterService = cashRegisterService;
            EventAggregator = eventAggregator;
            this.stateMachine = stateMachine;

            CurrentSecurityLevel = SecurityScaleConfiguration.Instance.SecurityLevel;
        }

        public void Fire(SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            // The weight is refreshed before the trigger, so the state machine, and any history it
            // records, sees the reading taken at this moment.
            UpdateWeightStatistics();
            stateMachine.Fire(this, trigger, @event);
        }

        public void FireOnUnexpectedError(IEnumerable<OperationResult.OperationError> errors)
        {
            // The indicator is started and ended at once, then AssistanceRequired is fired with
            // all errors joined into one message by GetAsString.
            var measure = new SecurityScaleDeviceErrorPerformanceIndicatorNotifier(EventAggregator);
            measure.StartMeasure();
            measure.EndMeasure();
            Fire(SecurityScaleStateTrigger.AssistanceRequired, new SecurityScaleErrorGeneralEvent(errors.GetAsString()));
        }

        public void SignalWeightReconciled()
        {
            // The flag is cleared and the UI event published before the trigger fires, so both are
            // already in place when the state machine handles WeightReconciled.
            AbandonedAddItem = false;
            EventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
            Fire(SecurityScaleStateTrigger.WeightReconciled, new SecurityScaleWeightReconciledEvent());
        }

        /// <summary>
        ///     Sends the soft tare command to the scale
        /// </summary>
        /// <param name="maximumNumberNumberOfRepeats">maximum number of repeated calls</param>
        public void Tare(int maximumNumberNumberOfRepeats)
        {
            // Any pending device operation is interrupted first, so the reads and soft zero below
            // run right away.
            WeighingController.InterruptPendingOperation();
            SoftZeroResult tareResult;
            ReadWeightResult weightResult;
            bool retry;

            var numberOfRepeats = 0;
            do
            {
                weightResult = WeighingController.GetCurrentWeight();
                tareResult = WeighingController.SoftZero();

                // A retry happens only while soft zero fails and the count is below the maximum.
                // With a maximum of 2 there are at most 3 attempts and 3 s of sleep on the calling
                // thread. With 0, or any negative value, there is a single attempt.
                retry = tareResult.OperationState != OperationResult.OperationStateType.Success
                        && numberOfRepeats < maximumNumberNumberOfRepeats;

                numberOfRepeats++;
                if (retry)
                {
                    Thread.Sleep(1500);
                }
            } while (retry);

            SecurityScaleEvent @event;
            if (tareResult.OperationState != OperationResult.OperationStateType.Success)
            {
                // When every attempt fails, the errors of the last attempt are recorded instead of
                // a tare event.
                @event = new SecurityScaleErrorGeneralEvent(tareResult.Errors.GetAsString());
            }
            else
            {
                // The tare event records the weight read just before the last soft zero attempt,
                // which is the load that was zeroed.
                @event = new SecurityScaleTareEvent(weightResult.Weight);
            }

            // The event is recorded before the weight is re-read, so history subscribers are
            // notified first and context subscribers then get the post-tare weight.
            UpdateEventHistory(@event);

            UpdateWeightStatistics();
        }

        public IDisposable Subscribe(IObserver<SecurityScaleContext> observer)
        {
            return eventHistoryChangeObservers.Subscribe(observer);
        }

        public IDisposable Subscribe(IObserver<SecurityScaleEvent> observer)
        {
            // Event subscriptions go to the history manager and not to a subject of this class, so
            // subscribers get whatever that manager emits.
            return eventHistoryManager.Subscribe(observer);
        }

        public IDisposable Subscribe(IObserver<Action<IScoStatusBuilder>> observer)
        {
            return stateChangeSubject.Subscribe(observer);
        }

        private void PublishSecurityScale(IScoStatusBuilder scoStatusBuilder)
        {
            // Publishes the current weight and the own bag weight under the key "SecurityScale" of
            // the status builder.
            scoStatusBuilder.SetExtension("SecurityScale",
                                          new SecurityScaleState
                                          {
                                              Weight = ScaleRealWeight,
                                              CustomerOwnBagWeight = Transaction.CustomerOwnBagWeight
                                          });
        }

        /// <summary>
        /// This snapshot has value equality over its two ints: any other type, or null, compares
        /// unequal, and the hash comes from the property-based helper.
        /// </summary>
        public class SecurityScaleState
        {
            public int Weight { get; set; }
            public int CustomerOwnBagWeight { get; set; }

            public override bool Equals(object obj)
            {
                var other = obj as SecurityScaleContext.SecurityScaleState;

                if (other == null)
                    return false;

                if (!Weight.Equals(other.Weight))
                {
                    return false;
                }

                if (!CustomerOwnBagWeight.Equals(other.CustomerOwnBagWeight))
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
    }
}
