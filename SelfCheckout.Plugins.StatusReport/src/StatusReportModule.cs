/*
 * Registers the status endpoint with Autofac as a NancyModule, shared as a single instance per
 * container.
 */
using Autofac;

namespace SelfCheckout.Plugins.StatusReport
{
    internal class StatusReportModule:Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<StatusReportListenerModule>().As<Nancy.NancyModule>().SingleInstance();
        }
    }
}
