/*
 * Performance indicator notifier registered with the base class under the key "WithdrawnItem",
 * publishing through the given aggregator.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Measures
{
    internal class WithdrawnItemPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public WithdrawnItemPerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("WithdrawnItem", eventAggregator)
        {
        }
    }
}
