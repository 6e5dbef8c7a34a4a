using Core.Types;
using Nancy;
using SelfCheckout.Devices.Interfaces;

namespace SelfCheckout.Plugins.StatusReport
{
    public class StatusReportListenerModule : NancyModule
    {
        public StatusReportListenerModule([NotNull] ICustomerScaleMonitor monitor) : base("/sco-status-report/v1/")
        {
            var provider = new CustomerScaleStatusProvider(monitor);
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
