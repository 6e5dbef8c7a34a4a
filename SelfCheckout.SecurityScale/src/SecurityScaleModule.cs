/*
 * Registers the security-scale components with Autofac and wires them together when the shared
 * scale service is first created. Most services are single instances, so the context, service,
 * event history and own-bag behavior are shared. Activation hooks connect the context's security
 * level to attendant mode changes and connect the service to the idleness detector, the event
 * aggregator, the weight handlers and the two processing behaviors. Configuration is read while
 * the container is built, so the own-bag customer command exists only if enabled then.
 */
using System;
using Autofac;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.SecurityScale.BeamDiscriminators;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Entities;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces.Events;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.SecurityScale.ViewModels;
using SelfCheckout.SecurityScale.ViewModels.CustomerCommands;
using SelfCheckout.SecurityScale.ViewModels.Commands;
using Module = Autofac.Module;
using SelfCheckout.SecurityScale.StateMachines;
using SelfCheckout.RemoteManagement.Services;

namespace SelfCheckout.SecurityScale
{
    internal class SecurityScaleModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Four factories share one service; resolving a collection yields all of them, while a
            // single resolve gets the last one registered.
            builder.RegisterType<AttendantAssistanceRequiredStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AttendantAssistancePossiblyRequiredStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<SecurityScaleCustomerOwnBagTooHeavyStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            builder.RegisterType<AssistModeStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();
            // One history instance serves both the reader and the updater interface.
            builder.RegisterType<EventHistoryManager>().As<IEventHistoryManager>().As<IEventHistoryUpdater>().SingleInstance();
            builder.Register(c => SecurityScaleStateMachineFacade.Create(c.Resolve<ISecurityScaleStateFactory>())).As<ISecurityScaleStateMachine>().SingleInstance();
            builder.Register(c => new SecurityScaleContext(
                                                           c.Resolve<IEventHistoryManager>(),
                                                           c.Resolve<IWeighingController>(),
                                                           c.Resolve<IEventAggregator>(),
                                                           c.Resolve<ISecurityScaleStateMachine>()))
                .OnActivated(args => args.Context.Resolve<IComponentContext>().Resolve<IObservable<ScoAttendantModeChange>>().Subscribe(change =>
                    {
                        IAttendedModeDescriptor attendedModeDescriptor;
                        // Attended mode forces Assisted; leaving it restores the configured level,
                        // not any level set in between.
                        args.Instance.CurrentSecurityLevel = change.NewMode.IsAttendedModeEnabled(out attendedModeDescriptor)
                                                            ? SecurityLevel.Assisted
                                                            : SecurityScaleConfiguration.Instance.SecurityLevel;
                    }
                ))
                .As<ISecurityScaleContext>().SingleInstance();
            builder.Register(c => new SecurityScaleService(
                                                           c.Resolve<IWeighingController>(),
                                                           c.Resolve<ISecurityScaleContext>(),
                                                           c.Resolve<LorleRelRegisterService>(),
                                                           c.Resolve<IEventService>(),
                                                           c.Resolve<ITaskExecutor>()))
                .OnActivated(args =>
                {
                    var idlenessDetector = args.Context.Resolve<IdlenessDetector>();
                    ((IObservable<ISecurityScaleService>)args.Instance).Subscribe(c => idlenessDetector.NotifyAboutActivity());

                    var eventAggregator = args.Context.Resolve<IEventAggregator>();
                    eventAggregator.Subscribe(args.Instance);
                    var alertService = args.Context.Resolve<IAlertService>();

                    // Handlers are created and not stored; they are given the service, alert
                    // service and, where needed, the event aggregator.
                    new MismatchedWeightHandler(args.Instance, alertService);
                    // Resolving the own-bag behavior here builds its singleton, whose constructor
                    // subscribes to this service's scale events.
                    new UnexpectedWeightChangeHandler(args.Instance, alertService, args.Context.Resolve<CustomerOwnBagProcessingBehavior>(), eventAggregator);
                    new CustomerOwnBagHandler(args.Instance, alertService, eventAggregator);
                    // Resolved only so the single instance gets constructed; the result is not
                    // kept.
                    args.Context.Resolve<CustomerInitialBasketProcessingBehavior>();
                })
                .As<ISecurityScaleService>().As<IObservable<SecurityScaleEvent>>().As<IObservable<Action<IScoStatusBuilder>>>().SingleInstance();
            // Single instance so the handler above and any other consumer share the same
            // processing state.
            builder.RegisterType<CustomerOwnBagProcessingBehavior>().SingleInstance();
            builder.RegisterType<CustomerInitialBasketProcessingBehavior>().SingleInstance();
            builder.RegisterType<WeightReconcileBeginEventHandler>().As<IEventHandler>().SingleInstance();
            builder.RegisterType<WeightReconcileEndEventHandler>().As<IEventHandler>().SingleInstance();
            // Registered only as itself, unlike the two handlers above exposed as IEventHandler.
            builder.RegisterType<WeightReconcilingEventHandler>().SingleInstance();
            // No lifetime given, so each resolve creates a new factory.
            builder.RegisterType<SecurityScaleCommandFactory>();

            builder.RegisterType<SecurityScaleAttendantPanelPluginViewModel>().InstancePerDependency().AsSelf().As<IAttendantPanelPluginViewModel>();
            builder.RegisterType<AttendantSecurityScaleEventViewModelFactory>().SingleInstance();

            if (SecurityScaleConfiguration.Instance.CustomerOwnBag.Enabled)
            {
                // Registered only when own bags are enabled at build time; the attendant-side
                // provider below is registered regardless.
                builder.RegisterType<CustomerOwnBagCustomerCommand>().SingleInstance().As<CustomerCommand>();
            }
            builder.RegisterType<ConfirmCustomerOwnBagRemotelyExecutableCommandProvider>().As<AttendantCommandProvider>().SingleInstance();
            builder.RegisterType<SecurityScalePackingZoneBehaviorStrategy>().As<IPackingZoneBehaviorStrategy>().SingleInstance();
        }
    }
}
