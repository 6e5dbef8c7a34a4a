/*
 * Performance indicator notifier that passes the fixed name "SecurityScaleUnexpectedIncrease" and
 * the event aggregator to its base, adding no behaviour of its own.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Interfaces.Measures
{
    public class SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleUnexpectedIncreasePerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleUnexpectedIncrease", eventAggregator)
        {
        }
    }
}
