/*
 * Performance indicator notifier registered with the base class under the key
 * "SecurityScaleDeviceError", publishing through the given event aggregator.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.SecurityScale.Measures
{
    internal class SecurityScaleDeviceErrorPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {
        public SecurityScaleDeviceErrorPerformanceIndicatorNotifier(IEventAggregator eventAggregator)
            : base("SecurityScaleDeviceError", eventAggregator)
        {
        }
    }
}
