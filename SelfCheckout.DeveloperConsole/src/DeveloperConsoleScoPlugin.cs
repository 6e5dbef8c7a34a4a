/*
 * Plugin entry point of the developer console: registers the console's views and view models and
 * the dummy barcode scanner it reports on, and opens the console window once the SCO has started.
 */
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using SelfCheckout.DeveloperConsole.Devices;
using SelfCheckout.DeveloperConsole.ViewModels;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.DeveloperConsole
{
    public class DeveloperConsoleScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
        }

        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            Registrations.RegisterAssemblyViews(containerBuilder, new[] { GetType().Assembly });
            Registrations.RegisterAssemblyViewModels(containerBuilder, new[] { GetType().Assembly });
            containerBuilder.RegisterType<DummyBarCodeScanner>().AsSelf().As<IBarCodeScanner>().SingleInstance();
        }

        public void OnStart(IComponentContext componentContext)
        {
            componentContext.Resolve<IWindowManager>().ShowWindow(componentContext.Resolve<DeveloperConsoleViewModel>());
        }
    }
}
