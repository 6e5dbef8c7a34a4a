/*
 * Serves as the base for controllers that announce a state change and wait for everyone who joined
 * it. A transition broadcasts a message carrying the controller itself, and receivers call
 * Subscribe to register work and get back a handle. Disposing a signaler pushes it into a replayed
 * pipe. A monitor counts these signals down from the number of subscriptions and calls OnCompleted
 * when the count reaches zero. Subclasses supply the broadcast and the hooks.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using log4net;

using SelfCheckout.Engine.Loggers;

// ReSharper disable InconsistentlySynchronizedField
namespace SelfCheckout.Engine.Services.Interfaces
{
    public abstract class ScoStateTransitionController : IScoStateProcessingRegistrationGuard, IObservable<IScoStateProcessingRegistrationGuard>
    {
        /// <summary>
        /// Holds one signaler per Subscribe call, kept so a subclass can push them all into the
        /// pipe on cancel.
        /// </summary>
        protected List<TaskCompletionSignaler> Activators = new List<TaskCompletionSignaler>();
        private readonly object syncNumberOfSubscriptions = new object();
        /// <summary>
        /// Because this is a ReplaySubject, signals sent before the monitor subscribes are replayed
        /// to it and still count.
        /// </summary>
        protected readonly ReplaySubject<TaskCompletionSignaler> TaskCompletionPipe;

        private readonly ILog logger = LogManager.GetLogger(typeof(ScoStateTransitionController));
        private IObservable<PendingTaskCounter> taskCompletionMonitor;
        private IDisposable taskCompletionMonitorObserver;
        private int numberOfActivateSubscriptions;

        protected ScoStateTransitionController(IScoState processingState)
        {
            ProcessingState = processingState;
            TaskCompletionPipe = new ReplaySubject<TaskCompletionSignaler>();
        }

        public IScoState ProcessingState { get; private set; }

        public void StartStageProcessingCompletionMonitor(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer)
        {
            // The order matters: the pre-broadcast hook runs first, then the broadcast, then the
            // monitor. Receivers that call Subscribe while handling OnNext are already counted
            // when the monitor reads the subscription count.
            OnBeforeTransitionBroadcasting();

            observer.OnNext(CreateBroadcast(transitionTrigger));

            StartStageProcessingCompletionMonitor(transitionTrigger);
        }

        public void Cancel()
        {
            OnCancel();
        }

        public IDisposable Subscribe(IObserver<IScoStateProcessingRegistrationGuard> o)
        {
            ++NumberOfSubscriptions;

            var name = $"<subscription nr: {NumberOfSubscriptions} for state: {ProcessingState.Type} in phase {ProcessingState.ActivityPhase}>";

            logger.DebugFormat("Subscribing {0}", name);

            var result = new TaskCompletionSignaler(TaskCompletionPipe.AsObserver());
      
            Activators.Add(result);

            return new SubscriptionLogger(name, result);
        }

        private void StartStageProcessingCompletionMonitor(ScoStateTransitionTrigger transitionTrigger)
        {
            // Worked example: two subscriptions give an initial count of 2, the first signal
            // yields 2-1=1, and the second yields 2-2=0, which calls OnCompleted. With no
            // subscriptions, the initial 0 calls OnCompleted at once, during this call. The
            // projection reads NumberOfSubscriptions when each signal arrives, so later
            // subscriptions raise the count for later signals.
            taskCompletionMonitor = Observable.Return(new PendingTaskCounter(NumberOfSubscriptions))
                .Concat(TaskCompletionPipe
                    .Select((tcs, index) => new PendingTaskCounter(NumberOfSubscriptions - (index + 1))));

            taskCompletionMonitorObserver = taskCompletionMonitor.Subscribe(ptc =>
            {
                // Each signal counts as one finished task, whichever signaler sent it.
                if (ptc.Counter == 0)
                {
                    OnCompleted(transitionTrigger);
                }
            });
        }

        protected abstract void OnBeforeTransitionBroadcasting();

        protected abstract ScoStateChange CreateBroadcast(ScoStateTransitionTrigger transitionTrigger);

        protected abstract void OnCancel();

        protected abstract void OnCompleted(ScoStateTransitionTrigger transitionTrigger);

        private int NumberOfSubscriptions
        {
            get
            {
                lock (syncNumberOfSubscriptions)
                {
                    return numberOfActivateSubscriptions;
                }
            }
            set
            {
                lock (syncNumberOfSubscriptions)
                {
                    numberOfActivateSubscriptions = value;
                }
            }
        }

        protected class TaskCompletionSignaler : IDisposable
        {
            private readonly IObserver<TaskCompletionSignaler> taskCompletionObserver;

            public TaskCompletionSignaler(IObserver<TaskCompletionSignaler> taskCompletionObserver)
            {
                this.taskCompletionObserver = taskCompletionObserver;
            }

            public void Dispose()
            {
                taskCompletionObserver.OnNext(this);
            }
        }

        private class PendingTaskCounter
        {
            public PendingTaskCounter(int counter)
            {
                Counter = counter;
            }

            public int Counter { get; private set; }
        }
    }
}
