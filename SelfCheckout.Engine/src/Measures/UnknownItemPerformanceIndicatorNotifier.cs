/*
 * Fixes the indicator name "UnknownItem" on the base notifier, so its measurements are published
 * and summed under that name.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.Measures
{
    internal class UnknownItemPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public UnknownItemPerformanceIndicatorNotifier(IEventAggregator eventAggregator): base("UnknownItem", eventAggregator) {}
    }
}
