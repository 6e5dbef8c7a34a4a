using Autofac;
using Core.Configuration;
using SelfCheckout.Bootstrapper;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout
{
    /// <summary>
    /// The kiosk as shipped: the engine, devices, cash-register client and the plug-ins of
    /// Config.xml, with nothing added in the hooks.
    /// </summary>
    public class KioskBootstrapper : ScoBootstrapper
    {
        protected override void OnCreate(Node config)
        {
        }

        protected override void OnConfigure(ContainerBuilder containerBuilder, IViewCatalogPopulator viewCatalogPopulator)
        {
        }

        protected override void OnStart(IViewCreatorRegistrator viewCreatorRegistrator)
        {
        }
    }
}
