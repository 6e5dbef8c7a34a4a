using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Plugins;
using Core.Types;
using Nancy.Bootstrapper;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[assembly: Xunit.TestFramework("SelfCheckout.Bootstrapper.Tests.Startup", "SelfCheckout.Bootstrapper.Tests")]

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// The kiosk started in ScoBootstrapper.OnStartup's order, without its windows: the program's
    /// shipped files in a working folder (ports of this machine filled in), the stand-in cash register,
    /// the container from GetContainerBuilder's modules and
    /// the plug-ins, the plug-ins started, the startup items run and the main window's view model
    /// activated as the window manager does when it shows the window. ScoBootstrapper itself (a WPF
    /// BootstrapperBase) cannot be loaded under Mono; what it does of its own is swapped below, each named.
    /// </summary>
    public class Kiosk : IDisposable
    {
        public ILifetimeScope Container { get; }

        public CashRegisterHost.CashRegisterHost CashRegister { get; }

        public string Folder { get; }

        public int ListenerPort { get; } = FreePort();

        /// <summary>Where SelfCheckout.RemoteManagement sends its status snapshots (a stubs/StatusReceiver listens there when a test starts one).</summary>
        public int StatusPort { get; } = FreePort();

        /// <summary>SelfCheckout.SecurityCamera's detection server (stubs/DetectionServer): the customer stands at the lane unless a test says otherwise.</summary>
        public Stubs.DetectionServer.DetectionServer Camera { get; }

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
            int detectPort = FreePort();
            XDocument config = XDocument.Load(Path.Combine(bin, "Config.xml"));
            config.Root.Element("MessageServer").Element("Port").Value = ListenerPort.ToString();
            config.Root.Element("CashRegisterConnection").Element("Port").Value = cashRegisterPort.ToString();
            config.Root.Descendants("StatusUploadPort").Single().Value = StatusPort.ToString();
            config.Root.Descendants("ServerUri").Single().Value = $"http://127.0.0.1:{detectPort}/";
            Plugins = config.Descendants("Plugin").Where(p => (bool)p.Attribute("enabled")).Select(p => p.Attribute("assembly").Value).ToArray();
            config.Save(Path.Combine(Folder, "Config.xml"));
            Directory.SetCurrentDirectory(Folder);

            Camera = new Stubs.DetectionServer.DetectionServer(detectPort) { Detected = true };
            CashRegister = new CashRegisterHost.CashRegisterHost("127.0.0.1", cashRegisterPort);
            CashRegister.Version = "3.0.0.0";
            CashRegister.Start();

            // Swap: Caliburn's IoC, which the bootstrapper's Initialize points at its GetInstance. The UI work the
            // engine's start hands on (run here at once, not after the start as the dispatcher runs it) finds the built container.
            IContainer built = null;
            IoC.GetInstance = (service, key) => string.IsNullOrWhiteSpace(key) ? (Container ?? built).Resolve(service) : (Container ?? built).ResolveNamed(key, service);

            // Configure: translations, then the scope of the start-up window.
            LocalizationResourcesInitializer.Initialize();
            var initialization = new ContainerBuilder();
            initialization.RegisterModule<InitializationModule>();
            var progress = initialization.Build().BeginLifetimeScope().Resolve<InitializationStatePublisher>();

            // OnStartup (InitializeConfig, InitializeRepositoryConfig, InitializeLayoutConfig, InitializeResources, InitializeCulture).
            var configSource = new XmlDocumentFileConfigSource("Config.xml");
            new ModifyConfig(configSource, productType: "*.ModifyConfig", badFileSuffix: ".ModifyConfig.Bad").FindAndExecuteModifications(".", SearchOption.TopDirectoryOnly);
            Config.InitConfig(configSource);
            Autoconf.Assemble(Singleton<ApplicationConfiguration>.Instance, Config.Root);
            Singleton<RepositoryConfiguration>.Instance.Initialize(XDocument.Load("Repositories.xml"));
            Singleton<LayoutConfiguration>.Instance.Initialize(XDocument.Load("Layouts.xml"));
            MediaFileLocatorInitializer.Initialize();
            CultureInfo culture = TranslationSource.Instance.LoadInterfaceLanguage();
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            // Swap: OtherInstanceExists (another process of the entry exe's name ends the start) and CleanLogs (archives
            // and deletes old logs) are ScoBootstrapper's own, which cannot be loaded here: not run.

            // GetContainerBuilder (without the WPF window manager), the plug-ins, KioskBootstrapper's empty OnConfigure.
            var builder = new ContainerBuilder();
            builder.Register(c => new EventAggregator()).As<IEventAggregator>().SingleInstance();
            builder.Register(c => new Version(3, 0, 0, 0)).Named<Version>("MinimalCashRegisterVersionRequirement").SingleInstance();
            EngineOnMono.Register(builder);
            builder.RegisterModule<DevicesModule>();
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            builder.RegisterModule<ScoBootstrapperModule>();
            // Swap: ScoBootstrapper's own RegisterPayments cannot be reached here: each payment of the shipped Repositories.xml as it
            // builds those (Id, Type, the AddPaymentByTenderTypeStrategy's Type, the NameResourceId as both names).
            builder.RegisterType<PaymentProvider>().As<IPaymentProvider>().SingleInstance().OnActivated(x =>
            {
                foreach (XElement payment in Singleton<RepositoryConfiguration>.Instance.GetByXPath("Repository[@id=\"Payments\"]").Elements())
                {
                    var name = MultiLangStringFactory.Create(payment.Element("NameResourceId").Value);
                    x.Instance.Register(PaymentFactory.Payment(payment.Element("Id").Value, (PaymentType.Code)Enum.Parse(typeof(PaymentType.Code), payment.Element("Type").Value),
                        new AddPaymentByTenderTypeStrategy(payment.Element("AddStrategy").Element("AddPaymentByTenderTypeStrategy").Element("Type").Value)).WithCustomName(name, name).Build());
                }
            });
            var pluginManager = new PluginManager();
            // The bootstrapper's own view catalog (this assembly declares no engine type: see Startup).
            pluginManager.LoadPlugins(builder, (IViewCatalogPopulator)Activator.CreateInstance(typeof(ScoBootstrapper).GetNestedType("ViewCatalogPopulator", BindingFlags.NonPublic), true));
            builder.Register(c => new ApplicationInfoProvider()).As<IApplicationInfoProvider>().SingleInstance();
            // Swap: ScoBootstrapper.NancyBootstrapper reads the bootstrapper's static Container.
            builder.Register(c => new ListenerBootstrapper(Container)).As<INancyBootstrapper>();
            builder.RegisterBuildCallback(c => built = c);

            // The program builds it on the UI thread, which has a dispatcher.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.VerifyAccess();
            Container = EngineOnMono.Build(builder).BeginLifetimeScope();
            Singleton<Engine.Services.ServiceLocator>.Instance.SetServiceSource(Container);
            pluginManager.StartPlugins(Container);
            // Swap: SetupScannerActivation (the scanners on only while the active screen, the state and the customer scale
            // allow) is ScoBootstrapper's own: not run; the scanners stay as the devices start them.

            // DisplayMainView: the startup items around the main window, whose view model the window manager activates.
            var startupItems = Container.Resolve<IEnumerable<IApplicationStartupItem>>().ToList();
            startupItems.ForEach(item => item.BeforeMainWindow(new ApplicationStartupContext(progress)));
            ScreenExtensions.TryActivate(Container.Resolve<MainViewModel>());
            startupItems.ForEach(item => item.AfterMainWindow(new ApplicationStartupContext(progress)));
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
            Camera.Dispose();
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
