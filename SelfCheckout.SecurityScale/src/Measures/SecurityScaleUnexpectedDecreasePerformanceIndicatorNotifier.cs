/*
 * Performance indicator notifier bound to the fixed name SecurityScaleUnexpectedDecrease; it
 * passes the event aggregator to its base unchanged.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Measures
{
    internal class SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleUnexpectedDecrease", eventAggregator)
        {
        }
    }
}
