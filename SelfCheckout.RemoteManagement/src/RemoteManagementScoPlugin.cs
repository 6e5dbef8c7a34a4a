/*
 * Plugin hooks for remote management. OnCreate fills the RemoteManagementConfiguration singleton,
 * which ScoStatusPublisher reads, from the plugin's configuration node. OnConfigure registers
 * RemoteManagementModule with the container, and OnStart does nothing.
 */
using Autofac;
using Core.Configuration;
using Core.Plugins;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.RemoteManagement.Configuration;

namespace SelfCheckout.RemoteManagement
{
    public class RemoteManagementScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
            Autoconf.Assemble(RemoteManagementConfiguration.Instance, config);
        }

        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterModule<RemoteManagementModule>();
        }

        public void OnStart(IComponentContext componentContext)
        {
        }
    }
}
