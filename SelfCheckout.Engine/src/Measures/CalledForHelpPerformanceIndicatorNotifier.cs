/*
 * Fixes the indicator name "CalledForHelp" on the base notifier, so its measurements are published
 * and summed under that name.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.Measures
{
    internal class CalledForHelpPerformanceIndicatorNotifier : PerformanceIndicatorNotifier
    {  
        public CalledForHelpPerformanceIndicatorNotifier(IEventAggregator eventAggregator) : base("CalledForHelp", eventAggregator) {}
    }
}
