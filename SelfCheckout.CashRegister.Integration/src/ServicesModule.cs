/*
 * Autofac module that makes ScoRestService the implementation resolved for IScoService.
 */
using Autofac;
using SelfCheckout.CashRegister.Integration.Services;
using SelfCheckout.Engine.Communication.Interfaces;

namespace SelfCheckout.CashRegister.Integration
{
    public class ServicesModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance means the container creates one ScoRestService and shares it with
            // every resolution.
            builder
                .RegisterType<ScoRestService>()
                .As<IScoService>()
                .SingleInstance();
        }
    }
}
