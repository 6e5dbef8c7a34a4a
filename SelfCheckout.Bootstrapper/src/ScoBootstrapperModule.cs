/*
 * Registers the POS communication startup item and the Nancy bootstrapper with Autofac under their
 * interfaces.
 */
using Autofac;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Bootstrapper
{
    internal class ScoBootstrapperModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<PosCommunicationApplicationStartupItem>()
                .As<IApplicationStartupItem>();

            builder
                .RegisterType<ScoBootstrapper.NancyBootstrapper>()
                .As<Nancy.Bootstrapper.INancyBootstrapper>();
        }
    }
}
