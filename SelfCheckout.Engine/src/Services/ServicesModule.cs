/*
 * Autofac module that registers the engine's services, most of them as single instances, and
 * attaches start-up wiring through OnActivated callbacks. The callbacks subscribe new instances to
 * observers (the paper-ending alert and the main view model's task counter) or hand them their
 * dependencies (event and notification handlers, state-transition factories). Settings from
 * Singleton<ApplicationConfiguration> are read while Load runs and decide which product-tree
 * suggestion and price checker services are registered, so they are fixed once the container is
 * built. RegisterScoStateService maps transition triggers to state factories and forces the
 * receipt-side components to activate together with the state service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Caliburn.Micro;
using Core.Plugins;
using Core.Types;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.EventHandlers;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.ErrorHandlers;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Services.Responses;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class ServicesModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {

            // Autofac uses the later of two registrations for one service as the default, so
            // resolving IErrorHandlerAggregate runs the lambda below.
            builder.RegisterType<ErrorHandlerAggregate>().As<IErrorHandlerAggregate>().SingleInstance();
            // The lambda passes the Flow part of the application configuration, read from the
            // singleton rather than from the container, together with the resolved dialog service.
            builder.Register(c => new ErrorHandlerAggregate(Singleton<ApplicationConfiguration>.Instance.Flow, c.Resolve<IModalDialogService>())).As<IErrorHandlerAggregate>().SingleInstance();
            builder.RegisterType<AddMultipleArticlesService>().As<IAddMultipleArticlesService>().SingleInstance();
            // One ArticlesService singleton serves both as IArticlesService and as the observable
            // of ArticleProcessingEvent.
            builder.RegisterType<ArticlesService>().As<IObservable<ArticleProcessingEvent>>().As<IArticlesService>().SingleInstance();
            builder.RegisterType<VoidReceiptControllerFactory>().SingleInstance().As<IVoidReceiptControllerFactory>();
            builder.RegisterType<DefaultReceiptManipulationPolicy>().SingleInstance().As<IReceiptManipulationPolicy>();
            // Registered only as its own type, so consumers depend on PosMessageService directly.
            builder.RegisterType<PosMessageService>().SingleInstance();

            builder.RegisterType<InteractionService>().As<IInteractionService>().SingleInstance();
            builder.RegisterType<PaidBagsService>().As<IPaidBagsService>().SingleInstance();


            builder.RegisterType<PaymentContentViewModelFactoryLookup>().As<IPaymentContentViewModelFactory>().SingleInstance();

            // Registered under the CashRegister namespace's IPaymentService interface.
            builder.RegisterType<PaymentService>().As<CashRegister.IPaymentService>().SingleInstance();
            builder.RegisterType<Payments.PaymentScreenProvider>().As<IPaymentScreenProvider>().SingleInstance();
            builder.RegisterType<Payments.PaymentAvailabilityVerifier>().As<IPaymentAvailabilityVerifier>().SingleInstance();
            // Without SingleInstance, each resolution of IProvideValueService builds a new
            // ProvideValueService.
            builder.RegisterType<ProvideValueService>().As<IProvideValueService>();

            builder.RegisterType<CustomerAuditoryInformation>()
                .As<ICustomerAuditoryInformation>()
                .SingleInstance();

            // Registered per dependency as its own type; RegisterScoStateService resolves it when
            // the state service is activated.
            builder.RegisterType<PackingZoneService>();

            builder.RegisterType<DefaultPackingZoneBehaviorStrategy>().SingleInstance().As<IPackingZoneBehaviorStrategy>();

            // All three services map to one NavigationService singleton, so the navigation service
            // and the conductor are the same object and see the same active screen.
            builder.RegisterType<NavigationService>().As<INavigationService>().As<IConductor>().As<Conductor<IScreen>.Collection.OneActive>().SingleInstance();
            // OnActivated runs once for this singleton, when it is first resolved; it subscribes
            // the paper alert and builds a version guard around the new instance.
            builder.RegisterType<CashRegisterService>().OnActivated(args =>
            {
                // The component context resolved here stays usable inside the subscription, after
                // activation has finished.
                var cc = args.Context.Resolve<IComponentContext>();
                args.Instance.AsObservable()
                    .Subscribe(service =>
                    {
                        // The alert service is resolved at each notification through the captured
                        // context, not during activation.
                        var alertService = cc.Resolve<IAlertService>();

                        if (service.IsPaperEnding)
                        {
                            // An alert is raised only while no active alert of type PaperEnding
                            // exists, so repeated notifications with IsPaperEnding set add one
                            // alert, not one per update.
                            if (!alertService.ActiveAlerts.Any(a => a.Type.Equals("PaperEnding")))
                            {
                                alertService.Invoke(new Alert("PaperEnding", MultiLangStringFactory.Create("label.paperEnding"), DateTime.Now));
                            }
                        }
                    });

                // A Version registered under the name MinimalCashRegisterVersionRequirement must
                // exist in the container, or activation of the cash register service fails.
                var minimalCashRegisterVersion = cc.ResolveNamed<Version>("MinimalCashRegisterVersionRequirement");
                var taskExecutor = cc.Resolve<ITaskExecutor>();
                var modalDialogService = cc.Resolve<IModalDialogService>();

                // The guard receives the minimum version, this service instance, the task executor
                // and the dialog service.
                var cashRegisterVersionGuard = new CashRegisterVersionGuard(minimalCashRegisterVersion, args.Instance, taskExecutor, modalDialogService);

            }).As<IObservable<LorleRelRegisterService>>().As<LorleRelRegisterStateProvider>().As<LorleRelRegisterService>().SingleInstance();

            // CashRegisterStateProviderActivityMonitor is the IObservable<Receipt> that the state
            // service resolves when it is activated.
            builder.RegisterType<CashRegisterStateProviderActivityMonitor>().As<IObservable<Receipt>>().SingleInstance();

            // On first activation EventService receives every registered IEventHandler and
            // INotificationHandler, in the order Autofac returns them, and its bool stream drives
            // the main view model's task counter.
            builder.RegisterType<EventService>().OnActivated(args =>
                                                             {
                                                                 var handlers = args.Context.Resolve<IEnumerable<IEventHandler>>();

                                                                 foreach (var eventHandler in handlers)
                                                                 {
                                                                     args.Instance.AddEventHandler(eventHandler);
                                                                 }

                                                                 var notificationHandlers = args.Context.Resolve<IEnumerable<INotificationHandler>>();

                                                                 foreach (var notificationHandler in notificationHandlers)
                                                                 {
                                                                     args.Instance.RegisterNotificationHandler(notificationHandler);
                                                                 }

                                                                 var mainViewModel = args.Context.Resolve<MainViewModel>();
                                                                 // Each true adds one task to MainViewModel.TaskCount
                                                                 // and each false removes one; for example true,
                                                                 // true, false leaves one task counted.
                                                                 args.Instance
                                                                     .Subscribe(adding =>
                                                                                {
                                                                                    if (adding)
                                                                                    {
                                                                                        mainViewModel.TaskCount.AddTask();
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        mainViewModel.TaskCount.RemoveTask();
                                                                                    }
                                                                                });
                                                             })
                                               .Named<IObservable<bool>>("AddingArticle").As<IEventService>().SingleInstance();

            builder.RegisterType<ModalDialogService>().As<IModalDialogService>().SingleInstance();

            // Read once while the module loads: when suggestions are enabled, the service and its
            // REST client are registered; otherwise an empty service is registered.
            if (Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions.Enabled)
            {
                // The suggestion settings come from the application configuration singleton, not
                // the container, and the IProductTreeSuggestionRestService it needs is the one
                // registered just below.
                builder.Register(c => new ProductTreeSuggestionService(
                                          c.Resolve<ICustomerScaleMonitor>(),
                                          c.Resolve<IScoStateService>(),
                                          c.Resolve<IProductTreeSuggestionRestService>(),
                                          c.Resolve<LorleRelRegisterStateProvider>(),
                                          Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions))
                        .As<IProductTreeSuggestionService>().SingleInstance().AutoActivate();

                // The REST client gets only the configured ServerUri.
                builder.Register(c => new ProductTreeSuggestionRestService(
                                          Singleton<ApplicationConfiguration>.Instance.ProductTree.Suggestions.ServerUri))
                        .As<IProductTreeSuggestionRestService>().SingleInstance();
            }
            else
            {
                // AutoActivate in both branches means some suggestion service is created as soon
                // as the container is built.
                builder.RegisterType<EmptyProductTreeSuggestionService>().As<IProductTreeSuggestionService>().SingleInstance().AutoActivate();
            }

            // AutoActivate creates the log service when the container is built, even though no
            // consumer resolves it.
            builder.RegisterType<SelfCheckoutEventsLogService>().AsSelf().SingleInstance().AutoActivate();

            // When the price checker is disabled, this module registers no IPriceCheckerService.
            if (Singleton<ApplicationConfiguration>.Instance.PriceChecker.Enabled)
            {
                builder.Register(c => new PriceCheckerService(
                                          Singleton<ApplicationConfiguration>.Instance.PriceChecker.ServerUri))
                    .As<IPriceCheckerService>().SingleInstance();
            }

            // Registers the six state factories and the state service with its trigger map.
            RegisterScoStateService(builder);
        }

        private void RegisterScoStateService(ContainerBuilder builder)
        {
            // Factories are registered as their own types so the activation callback below can
            // resolve each one by concrete type.
            builder.RegisterType<RemoveArticleReceiptTransactionScoStateFactory>().SingleInstance();
            builder.RegisterType<AddArticleReceiptTransactionScoStateFactory>().SingleInstance();
            builder.RegisterType<PaymentScoStateFactory>().SingleInstance();
            builder.RegisterType<IdleReceiptTransactionScoStateFactory>().SingleInstance();
            builder.RegisterType<AwaitingCustomerScoStateFactory>().SingleInstance();
            builder.RegisterType<ClosedScoStateFactory>().SingleInstance();

            // Each Configure call maps one or more trigger types to a state factory, and the calls
            // chain. For example, PaymentCancelled shares the idle receipt transaction factory
            // with TransactionOpened, while TransactionVoided and TransactionClosed share the
            // awaiting-customer factory. The single instance is also exposed as the three ScoState
            // change observables.
            builder.RegisterType<ScoStateService>().OnActivated(args =>
                                                                {
                                                                    args.Instance
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionArticleRemoved
                                                                                   },
                                                                                   args.Context
                                                                                       .Resolve
                                                                                       <RemoveArticleReceiptTransactionScoStateFactory>
                                                                                       ())
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionArticleAdded
                                                                                   },
                                                                                   args.Context.Resolve
                                                                                       <AddArticleReceiptTransactionScoStateFactory>())
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .PaymentRequested
                                                                                   },
                                                                                   args.Context.Resolve
                                                                                       <PaymentScoStateFactory>())
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionOpened,
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionOpenedWithNonEmptyReceipt,
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionIdleRequested,
                                                                                       ScoStateTransitionTriggerType
                                                                                           .PaymentCancelled
                                                                                   },
                                                                                   args.Context.Resolve
                                                                                       <IdleReceiptTransactionScoStateFactory
                                                                                       >())
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .WorkstationOpened,
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionVoided,
                                                                                       ScoStateTransitionTriggerType
                                                                                           .TransactionClosed
                                                                                   },
                                                                                   args.Context
                                                                                       .Resolve
                                                                                       <AwaitingCustomerScoStateFactory>())
                                                                        .Configure(
                                                                                   new[]
                                                                                   {
                                                                                       ScoStateTransitionTriggerType
                                                                                           .WorkstationClosed
                                                                                   },
                                                                                   args.Context.Resolve
                                                                                       <ClosedScoStateFactory>());

                                                                    /* Resolving PackingZoneService and state provider of Receipt world here, 
                                                                     * b/c otherwise SCO will be stuck in communicating states because state provider was not activated.
                                                                     * It is a bit hack, because state machine is not connected with receipt world statically. But it shall be due to design.
                                                                     * Even packing zone service is subscribing ScoState, but state provider of Receipt is connecting both worlds.
                                                                     */
                                                                    args.Context.Resolve<PackingZoneService>();
                                                                    // Resolves the
                                                                    // CashRegisterStateProviderActivityMonitor singleton
                                                                    // registered in Load.
                                                                    args.Context.Resolve<IObservable<Receipt>>();
                                                                })
                         .As<IObservable<ScoStateChange>>()
                         .As<IObservable<ScoAttendantModeChange>>()
                         .As<IObservable<ScoWorkstationModeChange>>()
                         .As<IScoStateService>().SingleInstance();
        }
    }
}
