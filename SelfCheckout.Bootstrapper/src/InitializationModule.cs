using System;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Bootstrapper.ViewModels;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// What the start-up window needs before the full container exists: the progress publisher,
    /// its view model and the window manager that shows it.
    /// </summary>
    internal class InitializationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<InitializationStatePublisher>()
                .AsSelf()
                .As<IObservable<ApplicationStartupMessage>>()
                .As<IApplicationStartupStatusNotifier>()
                .SingleInstance();

            builder.RegisterType<InitializingViewModel>();

            builder.Register<IWindowManager>(c => new WindowManager()).SingleInstance();
        }
    }
}
