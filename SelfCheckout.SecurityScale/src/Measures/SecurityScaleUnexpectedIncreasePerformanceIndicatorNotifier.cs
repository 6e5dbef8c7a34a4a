/*
 * Performance indicator notifier bound to the fixed name SecurityScaleUnexpectedIncrease; it
 * passes the event aggregator to its base unchanged.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Measures
{
    internal class SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleUnexpectedIncrease", eventAggregator)
        {
        }
    }
}
