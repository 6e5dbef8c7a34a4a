/*
 * Performance indicator notifier that passes the fixed name "SecurityScaleUnexpectedDecrease" and
 * the event aggregator to its base, adding no behaviour of its own.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Interfaces.Measures
{
    public class SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleUnexpectedDecreasePerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleUnexpectedDecrease", eventAggregator)
        {
        }
    }
}
