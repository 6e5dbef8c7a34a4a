/*
 * Plugin hooks: take a config Node, register into Autofac's ContainerBuilder, then start once a
 * component context exists.
 */
using Autofac;
using Core.Configuration;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IScoPlugin
    {
        void OnCreate(Node config);

        void OnConfigure(ContainerBuilder containerBuilder);

        void OnStart(IComponentContext componentContext);
    }
}
