using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Plugins;
using Core.Types;
using Nancy.Bootstrapper;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Bootstrapper.ViewModels;
using SelfCheckout.Devices;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Commands;
using SelfCheckout.Engine.EventHandlers;
using SelfCheckout.Engine.Measures;
using SelfCheckout.Engine.Services.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[assembly: Xunit.TestFramework("SelfCheckout.Bootstrapper.Tests.Startup", "SelfCheckout.Bootstrapper.Tests")]

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// The kiosk started as ScoBootstrapper.OnStartup starts it, without its windows: the program's
    /// shipped files in a working folder (ports of this machine filled in, the developer console
    /// disabled), the stand-in cash register, the container from the same modules and plug-ins,
    /// the plug-ins started and the startup items run before the main window. Only the dialogs, the
    /// main view model's shell and the Nancy bootstrapper are the test's (ScoBootstrapper's static
    /// scope cannot be loaded here).
    /// </summary>
    public class Kiosk : IDisposable
    {
        private readonly List<IApplicationStartupItem> startupItems;

        public Screens Screens { get; } = new Screens();

        internal InitializingViewModel ProgressScreen { get; }

        public ILifetimeScope Container { get; }

        public CashRegisterHost.CashRegisterHost CashRegister { get; }

        public string Folder { get; }

        public int ListenerPort { get; } = FreePort();

        public string[] Plugins { get; }

        public Kiosk()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Directory.CreateDirectory(Path.Combine(Folder, "Translations"));
            Directory.CreateDirectory(Path.Combine(Folder, "tools"));
            foreach (string file in new[] { "Devices.xml", "Repositories.xml", "Layouts.xml" }.Concat(Directory.GetFiles(Path.Combine(bin, "Translations")).Select(f => Path.Combine("Translations", Path.GetFileName(f)))))
            {
                File.Copy(Path.Combine(bin, file), Path.Combine(Folder, file));
            }
            File.Copy(Path.Combine(bin, "restartByPid.exe"), Path.Combine(Folder, "tools", "restartByPid.exe"));

            int cashRegisterPort = FreePort();
            XDocument config = XDocument.Load(Path.Combine(bin, "Config.xml"));
            config.Root.Element("MessageServer").Element("Port").Value = ListenerPort.ToString();
            config.Root.Element("CashRegisterConnection").Element("Port").Value = cashRegisterPort.ToString();
            // The developer console stays off: Mono cannot build its bulb view model (it holds a WPF Color)
            // that the plug-in registers, nor show its window.
            config.Descendants("Plugin").Single(p => p.Attribute("assembly").Value == "SelfCheckout.DeveloperConsole").SetAttributeValue("enabled", false);
            Plugins = config.Descendants("Plugin").Where(p => (bool)p.Attribute("enabled")).Select(p => p.Attribute("assembly").Value).ToArray();
            config.Save(Path.Combine(Folder, "Config.xml"));
            Directory.SetCurrentDirectory(Folder);

            CashRegister = new CashRegisterHost.CashRegisterHost("127.0.0.1", cashRegisterPort);
            CashRegister.Version = "3.0.0.0";
            CashRegister.Start();

            // Configure: translations, then the scope of the start-up window.
            LocalizationResourcesInitializer.Initialize();
            var initialization = new ContainerBuilder();
            initialization.RegisterModule<InitializationModule>();
            ILifetimeScope initializationScope = initialization.Build().BeginLifetimeScope();
            ProgressScreen = initializationScope.Resolve<InitializingViewModel>();
            ScreenExtensions.TryActivate(ProgressScreen);
            var progress = initializationScope.Resolve<InitializationStatePublisher>();

            // OnStartup: configuration, repositories, layouts, resources, culture.
            progress.Put(new ApplicationStartupMessage { Message = TranslationSource.Instance["Bootstrapper.ConfigurationLoading"] });
            var configSource = new XmlDocumentFileConfigSource("Config.xml");
            new ModifyConfig(configSource, productType: "*.ModifyConfig", badFileSuffix: ".ModifyConfig.Bad").FindAndExecuteModifications(".", SearchOption.TopDirectoryOnly);
            Config.InitConfig(configSource);
            Autoconf.Assemble(Singleton<ApplicationConfiguration>.Instance, Config.Root);
            Singleton<RepositoryConfiguration>.Instance.Initialize(XDocument.Load("Repositories.xml"));
            Singleton<LayoutConfiguration>.Instance.Initialize(XDocument.Load("Layouts.xml"));
            MediaFileLocatorInitializer.Initialize();
            TranslationSource.Instance.LoadInterfaceLanguage();

            // GetContainerBuilder, the plug-ins, then this test's OnConfigure.
            var builder = new ContainerBuilder();
            builder.Register(c => new EventAggregator()).As<IEventAggregator>().SingleInstance();
            builder.Register(c => new Version(3, 0, 0, 0)).Named<Version>("MinimalCashRegisterVersionRequirement").SingleInstance();
            builder.RegisterModule(new EngineModuleOnMono());
            builder.RegisterModule<DevicesModule>();
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            builder.RegisterModule<ScoBootstrapperModule>();
            builder.RegisterType<PaymentProvider>().As<IPaymentProvider>().SingleInstance()
                .OnActivated(x => ScoBootstrapper.PaymentsRegistration.Register(x.Instance, Singleton<RepositoryConfiguration>.Instance.GetByXPath("Repository[@id=\"Payments\"]")));
            progress.Put(new ApplicationStartupMessage { Message = TranslationSource.Instance["Bootstrapper.PluginsLoading"] });
            var pluginManager = new PluginManager();
            // The bootstrapper's own view catalog (this assembly declares no engine type: see Startup).
            pluginManager.LoadPlugins(builder, (IViewCatalogPopulator)Activator.CreateInstance(typeof(ScoBootstrapper).GetNestedType("ViewCatalogPopulator", BindingFlags.NonPublic), true));
            builder.RegisterInstance(Screens).As<IModalDialogService>();
            builder.Register(c => Screens.Navigation(typeof(Engine.Services.Interfaces.INavigationService))).As<Engine.Services.Interfaces.INavigationService>();
            // The main window's view model without its shell, whose streams observe on the WPF dispatcher.
            builder.Register(c => new MainViewModel(null)).SingleInstance();
            builder.Register(c => new ListenerBootstrapper(Container)).As<INancyBootstrapper>();

            // The program builds it on the UI thread, which has a dispatcher.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.VerifyAccess();
            Container = builder.Build().BeginLifetimeScope();
            Singleton<Engine.Services.ServiceLocator>.Instance.SetServiceSource(Container);
            progress.Put(new ApplicationStartupMessage { Message = TranslationSource.Instance["Bootstrapper.PluginsStarting"] });
            pluginManager.StartPlugins(Container);

            // DisplayMainView, up to the window.
            startupItems = Container.Resolve<IEnumerable<IApplicationStartupItem>>().ToList();
            startupItems.ForEach(item => item.BeforeMainWindow(new ApplicationStartupContext(progress)));
            progress.Completed();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Container.Dispose();
            CashRegister.Dispose();
        }

        /// <summary>
        /// EngineModule's registrations as Mono can make them: all but the product tree's (its image
        /// cache holds WPF images) and the idleness detector's constructor (it hooks
        /// WPF mouse events).
        /// </summary>
        private class EngineModuleOnMono : Autofac.Module
        {
            protected override void Load(ContainerBuilder builder)
            {
                Assembly engine = typeof(EngineModule).Assembly;
                Engine.Utils.Registrations.RegisterAssemblyViewModels(builder, engine);
                Engine.Utils.Registrations.RegisterAssemblyAttendantCommands(builder, engine);
                Engine.Utils.Registrations.RegisterAssemblyAttendantNotificationPatterns(builder, engine);
                builder.RegisterType<ShellViewModel>().As<IShellViewModel>().SingleInstance();
                builder.RegisterType<MainViewModel>().As<MainViewModel>().SingleInstance();
                builder.RegisterType<ReceiptButtonsViewModel>().InstancePerDependency();
                builder.Register(c => new VoidTransactionCustomerCommand(c.Resolve<IScoStateService>(), c.Resolve<SelfCheckout.CashRegister.IPaymentService>(), c.Resolve<IArticlesService>(), c.Resolve<IModalDialogService>(), c.Resolve<ITaskExecutor>())).AsSelf().SingleInstance();
                builder.RegisterModule<EventHadlersModule>();
                builder.RegisterModule<ViewModelsModule>();
                builder.RegisterModule<Engine.Services.ServicesModule>();
                builder.RegisterModule<CommandsModule>();
                builder.RegisterModule<AttendantNotificationModule>();
                builder.RegisterModule(Internal("SelfCheckout.Engine.Communication.CommunicationModule"));
                builder.RegisterType<CustomerScaleMonitor>().As<SelfCheckout.Devices.Interfaces.ICustomerScaleMonitor>().SingleInstance();
                builder.Register(c => (IdlenessDetector)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(IdlenessDetector))).SingleInstance();
                builder.RegisterType<AbandonedReceiptCanceller>().AsSelf().SingleInstance().AutoActivate();
                builder.RegisterModule<MeasuresModule>();
                builder.RegisterModule(Internal("SelfCheckout.Engine.Services.AttendantServices.AttendantModule"));
                builder.RegisterModule<AlertsModule>();
                builder.RegisterType<AfterTransactionStartedHelper>()
                    .OnActivated(args => args.Context.Resolve<IEnumerable<IAfterTransactionStartedAction>>().ToList().ForEach(a => args.Instance.RegisterAction(a)))
                    .SingleInstance();
                builder.RegisterType<ShowWelcomeMessageAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();
                builder.RegisterType<ScanLoyaltyCardAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();
                builder.RegisterType<PaidBagsAfterTransactionStartedAction>().As<IAfterTransactionStartedAction>().SingleInstance();
                builder.RegisterType<BeforeEnterPaymentViewHelper>()
                    .OnActivated(args => args.Context.Resolve<IEnumerable<IBeforeEnterPaymentViewAction>>().ToList().ForEach(a => args.Instance.RegisterAction(a)))
                    .SingleInstance();
                builder.RegisterType<AgeVerificationBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();
                builder.RegisterType<VisualVerificationBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();
                builder.RegisterType<PaidBagsBeforePaymentAction>().As<IBeforeEnterPaymentViewAction>().SingleInstance();
                builder.RegisterType<DefaultReceiptPositionViewModelFactory>().As<IReceiptPositionViewModelFactory>().SingleInstance();
            }

            private static Autofac.Core.IModule Internal(string module) =>
                (Autofac.Core.IModule)Activator.CreateInstance(typeof(EngineModule).Assembly.GetType(module), true);
        }

        /// <summary>ScoBootstrapper.NancyBootstrapper, with the kiosk's container in place of the bootstrapper's static one.</summary>
        private class ListenerBootstrapper : Nancy.Bootstrappers.Autofac.AutofacNancyBootstrapper
        {
            private readonly ILifetimeScope container;

            public ListenerBootstrapper(ILifetimeScope container)
            {
                this.container = container;
            }

            protected override IEnumerable<ModuleRegistration> Modules =>
                container.Resolve<IEnumerable<Nancy.NancyModule>>().Select(nm => new ModuleRegistration(nm.GetType())).ToArray();

            protected override ILifetimeScope GetApplicationContainer() => container;
        }
    }

    [CollectionDefinition("kiosk")]
    public class KioskCollection : ICollectionFixture<Kiosk>
    {
    }
}
