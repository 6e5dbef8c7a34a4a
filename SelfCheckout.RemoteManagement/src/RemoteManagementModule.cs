/*
 * Autofac module that wires up remote management: a startup item, the status REST service, the
 * command execution service, two attendant command providers, the Nancy listener module and a
 * command availability filter. Every registration except the startup item is a single instance.
 */
using System.Linq;
using Autofac;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Services;
using SelfCheckout.RemoteManagement.Services.Commands;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.RemoteManagement  {
    internal class RemoteManagementModule : Module {
        protected override void Load(ContainerBuilder builder) {
            builder.RegisterType<PosCommunicationApplicationStartupItem>().As<IApplicationStartupItem>();
            // On activation, every registered IObservable<Action<IScoStatusBuilder>> is resolved
            // and passed to RegisterUpdater. Because the service is a single instance, each
            // updater source is attached to that one instance.
            builder.RegisterType<ScoRemoteManagementRestService>().As<IScoRemoteManagementService>().SingleInstance().OnActivated(args => args.Context.Resolve<System.Collections.Generic.IEnumerable<System.IObservable<System.Action<IScoStatusBuilder>>>>().ToList().ForEach(s => args.Instance.RegisterUpdater(s)));
            builder.RegisterType<CommandExecutionService>().As<ICommandExecutionService>().SingleInstance();
            // Both providers are registered as AttendantCommandProvider, so resolving an
            // IEnumerable of that type yields both.
            builder.RegisterType<AgeVerificationRemotelyExecutableCommandProvider>().As<AttendantCommandProvider>().SingleInstance();
            builder.RegisterType<VoidTransactionRemotelyExecutableCommandProvider>().As<AttendantCommandProvider>().SingleInstance();
            builder.RegisterType<RemoteCommandExecutionListenerModule>().As<Nancy.NancyModule>().SingleInstance();
            builder.RegisterType<SecurityScaleRemotelyExecutableCommandAvailabilityFilter>().As<IRemotelyExecutableAttendantCommandAvailabilityFilter>().SingleInstance();
        }
    }
}
