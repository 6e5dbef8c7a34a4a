/*
 * Performance indicator notifier bound to the fixed name SecurityScaleMismatchedWeight; it passes
 * the event aggregator to its base unchanged.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Measures
{
    internal class SecurityScaleMismatchedWeightPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleMismatchedWeightPerformanceIndicatorNotifier(IEventAggregator eventAggregator) 
            : base("SecurityScaleMismatchedWeight", eventAggregator)
        {
        }
    }
}
