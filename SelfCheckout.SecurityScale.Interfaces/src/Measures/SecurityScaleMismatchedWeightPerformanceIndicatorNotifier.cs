/*
 * Performance indicator notifier that passes the fixed name "SecurityScaleMismatchedWeight" and
 * the event aggregator to its base, adding no behaviour of its own.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Interfaces.Measures
{
    public class SecurityScaleMismatchedWeightPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleMismatchedWeightPerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleMismatchedWeight", eventAggregator)
        {
        }
    }
}
