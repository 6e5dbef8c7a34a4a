/*
 * Starts a mismatched-weight performance measure when an item weight is not found and four seconds
 * pass without the runner being deactivated, and ends it on deactivation. Activate must come
 * first: it creates the notifier and the event subscription that Deactivate later cancels, waits
 * on and disposes.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using System;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using Interfaces;
using Interfaces.Events;
using Interfaces.Measures;

internal class PerformanceMeasureRunner
{
    private SecurityScaleMismatchedWeightPerformanceIndicatorNotifier performanceNotifier;
    private IDisposable eventSubscription;
    /// <summary>
    /// Cancels the pending delay; null until a not-found event arrives and again after Deactivate.
    /// </summary>
    private CancellationTokenSource promise;
    private Task future;

    private readonly IEventAggregator eventAggregator;

    public PerformanceMeasureRunner([NotNull] IEventAggregator eventAggregator)
    {
        this.eventAggregator = eventAggregator;
    }

    public void Activate([NotNull] ISecurityScaleContext context)
    {
        this.performanceNotifier = new SecurityScaleMismatchedWeightPerformanceIndicatorNotifier(this.eventAggregator);
        this.eventSubscription = context.Subscribe((SecurityScaleEvent @event) =>
            {
                if (@event is SecurityScaleItemWeightNotFoundEvent)
                {
                    // Only the first not-found event arms the timer; the null check covers an
                    // event raised before Subscribe has returned.
                    this.eventSubscription?.Dispose();
                    this.promise = new CancellationTokenSource();

                    this.future = Task.Run(
                                            async () =>
                                                {
                                                    await this.StartMeasureAfterPeriodOfTime(
                                                                                            TimeSpan.FromMilliseconds(4000),
                                                                                            this.promise.Token);
                                                });
                }
            });
    }

    public void Deactivate([NotNull] ISecurityScaleContext context)
    {
        if (this.promise != null)
        {
            this.promise.Cancel();
            // Waiting before the notifier check ensures a measure started by the timer just before
            // cancel is still ended below.
            Task.WaitAll(new[] { this.future });
            this.promise.Dispose();
            this.promise = null;
        }

        if (this.performanceNotifier != null && this.performanceNotifier.IsMeasureStarted())
        {
            this.performanceNotifier.EndMeasure();
        }

        this.eventSubscription?.Dispose();
    }

    private async Task StartMeasureAfterPeriodOfTime(TimeSpan delay, CancellationToken cancellationToken)
    {
        try
        {
            // Cancellation makes Task.Delay throw TaskCanceledException, a subclass of
            // OperationCanceledException, which is caught so the task ends normally and WaitAll
            // does not throw.
            await Task.Delay(delay, cancellationToken);

            if (!this.performanceNotifier.IsMeasureStarted())
            {
                this.performanceNotifier.StartMeasure();
            }
        }
           catch (OperationCanceledException)
        { }
    }
}
}
