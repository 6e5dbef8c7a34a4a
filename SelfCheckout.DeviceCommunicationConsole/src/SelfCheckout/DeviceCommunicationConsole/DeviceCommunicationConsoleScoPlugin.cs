/*
 * Plugin entry point for the self-checkout engine, where only the configure step does work. It
 * registers DeviceCommunicationModule and this assembly's views, view models and attendant
 * notification patterns with the container. OnCreate and OnStart do nothing.
 */
using Autofac;
using Core.Configuration;
using DeviceCommunication;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.DeviceCommunicationConsole
{
    public class DeviceCommunicationConsoleScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
        }

        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterModule<DeviceCommunicationModule>();
            Registrations.RegisterAssemblyViews(containerBuilder, new[] { GetType().Assembly });
            Registrations.RegisterAssemblyViewModels(containerBuilder, new[] { GetType().Assembly });
            Registrations.RegisterAssemblyAttendantNotificationPatterns(containerBuilder, new[] { GetType().Assembly });
        }

        public void OnStart(IComponentContext componentContext)
        {
        }
    }
}
