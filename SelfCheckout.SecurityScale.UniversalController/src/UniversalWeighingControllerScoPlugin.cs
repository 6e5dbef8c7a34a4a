/*
 * Plugs the universal weighing controller into the checkout engine. OnCreate fills the shared
 * configuration from the config node, and OnConfigure registers the module whose factories read
 * that configuration, so OnCreate must run before anything is resolved.
 */
using Autofac;
using Core.Configuration;
using Core.Plugins;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.UniversalController.Configurations;

namespace SelfCheckout.SecurityScale.UniversalController
{
    public class UniversalWeighingControllerScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
            Autoconf.Assemble(UniversalWeighingControllerConfiguration.Instance, config);
        }

        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterModule<WeighingControllerModule>();
        }

        public void OnStart(IComponentContext componentContext)
        {
        }
    }
}
