namespace SelfCheckout.Tools
{
    using System.Reactive.Concurrency;
    using Base.Interfaces;
    public class ConcurrencyProvider : IConcurrencyProvider
    {
        public IScheduler ShortPeriodOperationsScheduler { get; }

        public IScheduler LongPeriodOperationsScheduler { get; }
        
        // Taken when asked for: a provider made off the UI thread (drivers build theirs while devices are installed) has no Dispatcher yet.
        public IScheduler OnDispatcherOperationsScheduler => DispatcherScheduler.Current;

        public ConcurrencyProvider()
        {
            ShortPeriodOperationsScheduler = TaskPoolScheduler.Default;
            LongPeriodOperationsScheduler = NewThreadScheduler.Default;
        }
    }
}
