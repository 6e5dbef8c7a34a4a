/*
 * Registers the HTTP side with Autofac: the listener, the route module exposed as NancyModule, and
 * the answer store. The last two are single instances, so every request shares one stored-answer
 * history.
 */
using Autofac;
using Nancy;
using SelfCheckout.Engine.Communication.Interfaces;

namespace SelfCheckout.Engine.Communication
{
    class CommunicationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<NancyListener>();

            builder.RegisterType<CashRegisterListenerModule>()
                   .As<NancyModule>()
                   .SingleInstance();

            builder.RegisterType<SendAnswersFacade>()
                   .As<ISendAnswersFacade>()
                   .SingleInstance();
        }
    }
}
