/*
 * Plugin entry point whose only work is adding the status report module while the container is
 * configured; the create and start hooks do nothing.
 */
using Autofac;
using Core.Configuration;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Plugins.StatusReport
{
    public class StatusReportScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
        }

        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterModule<StatusReportModule>();
        }

        public void OnStart(IComponentContext componentContext)
        {
        }
    }
}
