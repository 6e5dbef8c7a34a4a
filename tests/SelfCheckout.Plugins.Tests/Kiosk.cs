/*
 * Builds the plug-in environment for a test. Each Kiosk moves the process's current directory to a
 * new temporary folder and writes a Config.xml there from the one beside the test assembly, with
 * two free ports substituted and only the named plug-ins enabled; that file becomes the global
 * configuration. PluginManager then registers the enabled plug-ins into an Autofac container, next
 * to Fake proxies for the engine services they depend on, whose Fakes are public so tests can set
 * answers, push events and count calls. StartListener optionally serves the container's Nancy
 * modules over HTTP, and Dispose stops the host and the container. The current directory and the
 * configuration are process-wide, which is why this assembly's tests run without parallelization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Autofac;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Plugins;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Hosting.Self;
using Nancy.TinyIoc;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[assembly: Xunit.TestFramework("SelfCheckout.Bootstrapper.Tests.Startup", "SelfCheckout.Plugins.Tests")]

namespace SelfCheckout.Plugins.Tests
{
    /// <summary>
    /// The plug-ins as the SCO loads them: the test Config.xml (ports filled in) in a working folder,
    /// PluginManager loading every enabled Plugin into a container that also holds stand-ins for the engine
    /// services the plug-ins ask for, and, when asked, the Nancy host serving the plug-ins' modules on 127.0.0.1.
    /// </summary>
    internal class Kiosk : IDisposable
    {
        private NancyHost host;

        /// <summary>
        /// Each is the interceptor behind one registered proxy: Values sets return values, Push
        /// feeds its observable streams, and CallCount counts calls by member name.
        /// </summary>
        public Fake ScaleMonitor, StateService, AlertService, ArticlesService, CashRegister, Auditory, Beams;

        /// <summary>
        /// Taken when the Kiosk is created and substituted for {status} and {detect} in the config,
        /// so plug-ins and test servers meet on the same ports.
        /// </summary>
        public int StatusPort { get; } = FreePort();

        public int DetectPort { get; } = FreePort();

        public PluginManager PluginManager { get; } = new PluginManager();

        public LorleRelRegisterService CashRegisterService { get; }

        public IContainer Container { get; }

        /// <param name="plugins">the assemblies of the plug-ins to enable; the others are disabled</param>
        public Kiosk(params string[] plugins) : this(null, plugins)
        {
        }

        /// <param name="register">registers what the SCO's other modules would, in the working folder</param>
        public Kiosk(Action<ContainerBuilder> register, params string[] plugins)
        {
            string bin = Path.GetDirectoryName(typeof(Kiosk).Assembly.Location);
            // Each Kiosk gets its own folder, so the Config.xml saved here, and any later edits
            // tests make to it, leave the bin folder untouched.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var config = XDocument.Parse(File.ReadAllText(Path.Combine(bin, "Config.xml"))
                .Replace("{status}", StatusPort.ToString()).Replace("{detect}", DetectPort.ToString()));
            // Plug-ins not named get enabled=false; every Plugin element must carry an assembly
            // attribute.
            foreach (var plugin in config.Descendants("Plugin"))
                plugin.SetAttributeValue("enabled", plugins.Contains(plugin.Attribute("assembly").Value));
            config.Save("Config.xml");
            // The config is loaded before LoadPlugins, so the enabled flags set above decide which
            // plug-ins it registers.
            Config.InitConfig(new XmlDocumentFileConfigSource("Config.xml"));

            var builder = new ContainerBuilder();
            PluginManager.LoadPlugins(builder, Fake.Of<IViewCatalogPopulator>(out _));
            builder.RegisterInstance(Fake.Of<ICustomerScaleMonitor>(out ScaleMonitor));
            // Set before the container is built; a Fake answers only the values it holds,
            // otherwise a bool member would return false.
            ScaleMonitor.Values["IsMonitoringEnabled"] = true;
            builder.RegisterInstance(Fake.Of<IScoStateService>(out StateService));
            builder.RegisterInstance(Fake.Of<IAlertService>(out AlertService));
            builder.RegisterInstance(Fake.Of<IArticlesService>(out ArticlesService));
            // One proxy is registered under both LorleRelRegisterService and
            // LorleRelRegisterStateProvider, so plug-ins asking for either get the same object,
            // answered by the CashRegister Fake.
            CashRegisterService = Fake.Of<LorleRelRegisterService>(out CashRegister);
            builder.RegisterInstance(CashRegisterService).As<LorleRelRegisterService>().As<LorleRelRegisterStateProvider>();
            builder.RegisterInstance(Fake.Of<ICustomerAuditoryInformation>(out Auditory));
            builder.RegisterInstance(Fake.Of<IObservable<BeamPatternChange>>(out Beams));
            // Caller registrations come after the fakes, so under Autofac's last-registration-wins
            // default they replace a fake for the same service.
            register?.Invoke(builder);
            Container = builder.Build();
        }

        public string Url => $"http://127.0.0.1:{ListenerPort}/";

        public int ListenerPort { get; private set; }

        /// <summary>Serves every NancyModule the container holds, as the SCO's listener does.</summary>
        public void StartListener()
        {
            // Each call takes a new free port; Url is built from ListenerPort, so it is only
            // meaningful after StartListener.
            ListenerPort = FreePort();
            // CreateAutomatically = false keeps Nancy from creating URL reservations itself when
            // the host starts.
            host = new NancyHost(new ContainerBootstrapper(Container), new HostConfiguration { UrlReservations = new UrlReservations { CreateAutomatically = false } }, new Uri(Url));
            host.Start();
        }

        /// <summary>
        /// Binds port 0 so the system picks a free loopback port, then releases it; the port is
        /// only known to be free at that moment.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // host is null unless StartListener ran.
            host?.Dispose();
            Container.Dispose();
        }

        private class ContainerBootstrapper : DefaultNancyBootstrapper
        {
            private readonly IContainer container;

            public ContainerBootstrapper(IContainer container)
            {
                this.container = container;
            }

            protected override void ConfigureApplicationContainer(TinyIoCContainer applicationContainer)
            {
                // Nancy's own parts only: the modules come from the SCO's container, not from scanning the domain.
                applicationContainer.Register<INancyModuleCatalog>(new ModuleCatalog(container));
            }
        }

        private class ModuleCatalog : INancyModuleCatalog
        {
            private readonly IContainer container;

            public ModuleCatalog(IContainer container)
            {
                this.container = container;
            }

            public IEnumerable<INancyModule> GetAllModules(NancyContext context)
            {
                // The modules are resolved from the SCO's container on each call.
                return container.Resolve<IEnumerable<NancyModule>>();
            }

            public INancyModule GetModule(Type moduleType, NancyContext context)
            {
                // Matches the exact runtime type, so a subclass does not match, and First throws
                // when no module of that type is registered.
                return container.Resolve<IEnumerable<NancyModule>>().First(m => m.GetType() == moduleType);
            }
        }
    }
}
