/*
 * Registers the engine's components with the Autofac container: view models, views, attendant
 * commands and notification patterns found in this assembly, a few shared view models and
 * commands, the engine's sub-modules, and two chains of flow actions. Each chain helper is a
 * single instance. On its first activation it resolves every registered action of its interface
 * and adds them in registration order, so the order of the RegisterType calls below is the order
 * the actions are handed over. The flow configuration must already be loaded into its singleton
 * before Load runs, because it decides which before-payment actions exist.
 */
using Autofac;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Commands;
using SelfCheckout.Engine.Communication;
using SelfCheckout.Engine.EventHandlers;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Measures;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.Services;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.Engine.Services.Alerts;

namespace SelfCheckout.Engine
{
    public class EngineModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Read once, when the container is built, so changing these flow flags later does not
            // add or remove the before-payment actions registered below.
            var flowConfiguration = Core.Types.Singleton<ApplicationConfiguration>.Instance.Flow;

            Registrations.RegisterAssemblyViewModels(builder, ThisAssembly);
            Registrations.RegisterAssemblyViews(builder, ThisAssembly);
            Registrations.RegisterAssemblyAttendantCommands(builder, ThisAssembly);
            Registrations.RegisterAssemblyAttendantNotificationPatterns(builder, ThisAssembly);

            builder.RegisterType<ShellViewModel>().As<IShellViewModel>().SingleInstance();
            builder.RegisterType<MainViewModel>().As<MainViewModel>().SingleInstance();

            // A new instance is created for every resolve, unlike the shell and main view models
            // above, which are shared.
            builder.RegisterType<ReceiptButtonsViewModel>().InstancePerDependency();

            // Built by an explicit factory lambda, so its constructor gets exactly these five
            // resolved services, and one instance is shared.
            builder.Register(c => new VoidTransactionCustomerCommand(c.Resolve<IScoStateService>(), c.Resolve<IPaymentService>(), c.Resolve<IArticlesService>(), c.Resolve<IModalDialogService>(), c.Resolve<ITaskExecutor>())).AsSelf().SingleInstance();

            builder.RegisterModule<EventHadlersModule>();
            builder.RegisterModule<ViewModelsModule>();
            builder.RegisterModule<ServicesModule>();
            builder.RegisterModule<CommandsModule>();
            builder.RegisterModule<AttendantNotificationModule>();
            builder.RegisterModule<CommunicationModule>();
            builder.RegisterModule<UtilsModule>();
            builder.RegisterModule<MeasuresModule>();
            builder.RegisterModule<ProductTreeModule>();
            builder.RegisterModule<AttendantModule>();
            builder.RegisterModule<AlertsModule>();

            // The screens that take a scan: the scanners are on only while one of them is active (ScoBootstrapper.SetupScannerActivation).
            Core.Types.Singleton<ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled.UnionWith(new[]
            {
                typeof(AwaitingCustomerViewModel), typeof(ReceiptViewModel), typeof(AwaitingForAttendantViewModel), typeof(LoginPasswordAuthViewModel),
                typeof(LoyaltyCardInputViewModel), typeof(PriceCheckerViewModel), typeof(DocumentPluInputViewModel), typeof(EnterBarcodeViewModel), typeof(PaymentViewModel),
                // The closed and the blocked lane: the attendant's card is the only way back.
                typeof(IdleViewModel), typeof(ScoLockedViewModel)
            });

            //Actions executed after new shopping transaction started
            builder.RegisterType<AfterTransactionStartedHelper>()
                .OnActivated(args => args.Context.Resolve<IEnumerable<IAfterTransactionStartedAction>>()
                    .ToList().ForEach(a => args.Instance.RegisterAction(a)))
                .SingleInstance();

            // Autofac yields IEnumerable members in registration order, so the helper receives
            // these three actions in this order: welcome message, loyalty card, paid bags.
            builder.RegisterType<ShowWelcomeMessageAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();
            builder.RegisterType<ScanLoyaltyCardAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();
            builder.RegisterType<PaidBagsAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();

            // Same pattern as the after-transaction helper: on its single activation it receives
            // every IBeforeEnterPaymentViewAction registered in this Load, in registration order.
            builder.RegisterType<BeforeEnterPaymentViewHelper>()
                .OnActivated(args => args.Context.Resolve<IEnumerable<IBeforeEnterPaymentViewAction>>()
                    .ToList().ForEach(a => args.Instance.RegisterAction(a)))
                .SingleInstance();

            // Example: with AskForLoyaltyCardBeforePayment false and AddTinBeforePayment true, the
            // helper receives four actions, in order: TIN, age verification, visual verification,
            // paid bags.
            if (flowConfiguration.AskForLoyaltyCardBeforePayment)
            {
                builder.RegisterType<ScanLoyaltyCardBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();
            }

            if (flowConfiguration.AddTinBeforePayment)
            {
                builder.RegisterType<AddTinBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();
            }

            // Registered regardless of the flow flags, unlike the two actions above.
            builder.RegisterType<AgeVerificationBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();

            builder.RegisterType<VisualVerificationBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();

            builder.RegisterType<PaidBagsBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();

            // Autofac returns the last registration of an interface as the default, so this
            // factory wins over any earlier registration of IReceiptPositionViewModelFactory.
            builder.RegisterType<DefaultReceiptPositionViewModelFactory>().As<IReceiptPositionViewModelFactory>().SingleInstance();
        }
    }
}
