/*
 * Supplies Rx schedulers: the task pool for short work, new threads for long operations, and the
 * dispatcher scheduler for UI-thread work.
 */
namespace SelfCheckout.Tools
{
    using System.Reactive.Concurrency;
    using Base.Interfaces;
    public class ConcurrencyProvider : IConcurrencyProvider
    {
        public IScheduler ShortPeriodOperationsScheduler { get; }

        public IScheduler LongPeriodOperationsScheduler { get; }
        
        /// <summary>
        /// Read on each access rather than captured at construction.
        /// </summary>
        public IScheduler OnDispatcherOperationsScheduler => DispatcherScheduler.Current;

        public ConcurrencyProvider()
        {
            ShortPeriodOperationsScheduler = TaskPoolScheduler.Default;
            LongPeriodOperationsScheduler = NewThreadScheduler.Default;
        }
    }
}
