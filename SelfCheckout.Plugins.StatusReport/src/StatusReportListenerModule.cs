/*
 * Serves the scale status over HTTP: a GET on the module's base path builds a report from the
 * provider's current state. A static ConditionalWeakTable keeps one status provider per monitor
 * instance, so building the module again for the same monitor reuses the existing subscription.
 */
using System.Runtime.CompilerServices;
using Core.Types;
using Nancy;
using SelfCheckout.Devices.Interfaces;

namespace SelfCheckout.Plugins.StatusReport
{
    public class StatusReportListenerModule : NancyModule
    {
        private static readonly ConditionalWeakTable<ICustomerScaleMonitor, CustomerScaleStatusProvider> Providers =
            new ConditionalWeakTable<ICustomerScaleMonitor, CustomerScaleStatusProvider>();
        public StatusReportListenerModule([NotNull] ICustomerScaleMonitor monitor) : base("/sco-status-report/v1/")
        {
            // GetValue runs the factory only when the monitor has no entry yet, and the entry
            // lives as long as the monitor object does.
            var provider = Providers.GetValue(monitor, m => new CustomerScaleStatusProvider(m));
            // An empty route key maps to the base path itself.
            Get[""] = parameters =>
            {
                return new Entities.StatusReport
                {
                    CustomerScale = Converters.Convert(provider.ScaleState)
                };
            };
        }
    }
}
