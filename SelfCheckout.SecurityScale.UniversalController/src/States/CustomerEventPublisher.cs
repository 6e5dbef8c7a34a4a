/*
 * Delays customer-facing weight-reconcile notices from the security scale. Activate hooks two
 * handlers onto the scale context: an item-adding event schedules a notice after the put-weight
 * delay, and a weight mismatch or missing weight cancels that pending notice and schedules its own
 * after the unknown-weight delay. Each notice is published by a background task that waits out its
 * delay on a cancellation token. Deactivate cancels and waits for whichever tasks were started,
 * then releases the tokens and subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Types;
using Caliburn.Micro;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.UniversalController.Configurations;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class CustomerEventPublisher
    {
        private readonly CheckItemBehaviorConfiguration configuration;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Disposed by its own handler after the first matching event, and again in Deactivate.
        /// </summary>
        private IDisposable addingEventSubscription;
        private CancellationTokenSource promiseAdd;
        private Task futureAdd;
        private IDisposable eventSubscription;
        private CancellationTokenSource promise;
        private Task future;

        public CustomerEventPublisher([NotNull] CheckItemBehaviorConfiguration configuration, [NotNull] IEventAggregator eventAggregator)
        {
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
        }

        public void Activate([NotNull] ISecurityScaleContext context)
        {
            addingEventSubscription = context.Subscribe((SecurityScaleEvent @event) =>
            {
                if (@event is SecurityScaleReceiptItemAddingEvent)
                {
                    var customerEvent = new WeightReconcileBeginEventBuilder().WithSourceDependentDefaultBehavior(@event).Build();
                    addingEventSubscription?.Dispose();
                    promiseAdd = new CancellationTokenSource();
                    futureAdd = Task.Run(async () => await PublishCustomerEventAfterPeriodOfTime(customerEvent, TimeSpan.FromMilliseconds(configuration.PutWeightOnScalesMessageDelayTime), promiseAdd.Token));

                }
            });

            eventSubscription = context.Subscribe((SecurityScaleEvent @event) =>
            {
                if (@event is SecurityScaleItemWeightGreaterOrLessEvent || @event is SecurityScaleItemWeightNotFoundEvent)
                {
                    // Cancelling the pending adding notice keeps it from being published alongside
                    // the mismatch notice.
                    promiseAdd?.Cancel();

                    // Unlike the adding notice, this one also carries the adding event found in
                    // the context as its article source.
                    var customerEvent = new WeightReconcileBeginEventBuilder().WithSourceDependentDefaultBehavior(@event).WithArticleSource(Helper.FindAddItemEvent(context)).Build();
                    eventSubscription?.Dispose();
                    promise = new CancellationTokenSource();
                    future = Task.Run(async () => await PublishCustomerEventAfterPeriodOfTime(customerEvent, TimeSpan.FromMilliseconds(configuration.UnknownWeightMessageDelayTime), promise.Token));
                }
            });
        }

        public void Deactivate([NotNull] ISecurityScaleContext context)
        {
            var tasks = new List<Task>();

            if (promiseAdd != null)
            {
                tasks.Add(futureAdd);
                promiseAdd.Cancel();
            }
            if (promise != null)
            {
                tasks.Add(future);
                promise.Cancel();
            }

            // Cancellation does not fault these tasks because the publishing method catches it, so
            // the wait returns once each delay is abandoned or its publish has finished.
            Task.WaitAll(tasks.ToArray());

            promiseAdd?.Dispose();
            promiseAdd = null;
            promise?.Dispose();
            promise = null;
            addingEventSubscription?.Dispose();
            eventSubscription?.Dispose();
        }

        /// <summary>
        /// Publishes only if the delay ends without cancellation. For example, with a 3000 ms delay
        /// cancelled at 1000 ms, nothing is published and the task ends normally.
        /// </summary>
        private async Task PublishCustomerEventAfterPeriodOfTime(WeightReconcileBeginEvent @event, TimeSpan delay, CancellationToken cancellationToken)
        {
            try
            {
                await Task.Delay(delay, cancellationToken);
                eventAggregator.PublishCustomerEvent(@event);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
