/*
 * Supplies Rx schedulers for short-running work, long-running work and work that must run on the
 * dispatcher.
 */
using System.Reactive.Concurrency;

namespace SelfCheckout.Base.Interfaces
{
    public interface IConcurrencyProvider
    {
        IScheduler ShortPeriodOperationsScheduler { get; }
        IScheduler LongPeriodOperationsScheduler { get; }
        IScheduler OnDispatcherOperationsScheduler { get; }
    }
}
