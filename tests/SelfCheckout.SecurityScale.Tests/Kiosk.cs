using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Plugins;
using Core.Types;
using ScoaadService;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Patterns;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using WeightLearning;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>
    /// A lane as the kiosk builds it: SecurityScaleKiosk.xml read by PluginManager (SelfCheckout.SecurityScale with SelfCheckout.SecurityScale.UniversalController and
    /// SelfCheckout.Devices's scale emulator, or with SelfCheckout.GarvoTix and the security-scale service stand-in), the engine's alert
    /// service and beam manager, and doubles for the rest of the engine.
    /// </summary>
    internal class Kiosk : IDisposable, IHandle<WeightReconcileBeginEvent>
    {
        public Kiosk(bool garvoTix = false)
        {
            Learning = new WeightLearningServer(Lane.FreePort());
            Scoaad = new ScoaadServer(Lane.FreePort());
            // A fresh temp folder per kiosk keeps each test's config file apart.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var config = Path.Combine(folder, "Config.xml");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecurityScaleKiosk.xml"))
                .Replace("{learning}", new Uri(Learning.Url).Port.ToString()).Replace("{scoaad}", new Uri(Scoaad.Url).Port.ToString())
                .Replace("{universal}", (!garvoTix).ToString().ToLower()).Replace("{garvotix}", garvoTix.ToString().ToLower()));
            // The config is initialised before DeviceInstaller reads its Devices section and
            // before the plugins load.
            Config.InitConfig(new XmlDocumentFileConfigSource(config));

            var builder = new ContainerBuilder();
            new DeviceInstaller(builder).InstallDevices(Config.Root["Devices"]);
            Fake fake;
            Plugins = new PluginManager();
            // Doubles that no test inspects share the one fake variable. The doubles tests do
            // configure (CashRegister, Articles, Dialogs) are kept in fields.
            Plugins.LoadPlugins(builder, Fake.Of<IViewCatalogPopulator>(out fake));
            var aggregator = new EventAggregator();
            // The kiosk subscribes itself, so Handle receives each WeightReconcileBeginEvent the
            // plugins publish through this aggregator.
            aggregator.Subscribe(this);
            builder.RegisterInstance(aggregator).As<IEventAggregator>();
            builder.RegisterInstance(Fake.Of<LorleRelRegisterService>(out CashRegister));
            builder.RegisterInstance(Fake.Of<IPaymentService>(out fake));
            builder.RegisterInstance(new TaskExecutor()).As<ITaskExecutor>();
            builder.RegisterInstance(Fake.Of<IEventService>(out fake));
            builder.RegisterInstance(Fake.Of<INavigationService>(out fake));
            builder.RegisterInstance(Fake.Of<IScoStateService>(out fake));
            builder.RegisterInstance(Fake.Of<Engine.Interfaces.AttendantServices.IAttendantService>(out fake));
            builder.RegisterInstance(Fake.Of<IArticlesService>(out Articles));
            builder.RegisterInstance(Fake.Of<IModalDialogService>(out Dialogs));
            // Both dialogs answer with already completed tasks, so commands that ask for
            // confirmation go on at once with Yes.
            Dialogs.Values["ConfirmMessage"] = Task.FromResult<ConfirmResult?>(ConfirmResult.Yes);
            Dialogs.Values["ShowInformation"] = Task.FromResult(0);
            builder.RegisterInstance(new Subject<ScoAttendantModeChange>()).As<IObservable<ScoAttendantModeChange>>();
            builder.RegisterInstance(Idleness());
            builder.RegisterType<AlertService>().As<IAlertService>().SingleInstance();
            builder.RegisterType<VoidTransactionCommand>().SingleInstance();
            builder.RegisterType<VoidEntryCommand>();
            Container = builder.Build();
            // The resource manager is in place before the plugins start; the localisation test
            // later adds strings to it.
            TranslationSource.ResManager = new ResManager();
            Plugins.StartPlugins(Container);

            // Every event the service publishes is kept in Events, under the same lock that
            // ToString and Last take.
            Service.Subscribe((SecurityScaleEvent e) => { lock (Events) Events.Add(e); });
            // These mappings are set on the process-wide configuration singleton, so they hold for
            // every kiosk the tests build. The Priority values rank the four security-scale app
            // states.
            Singleton<ApplicationConfiguration>.Instance.Lights.AppStateLightPatternMappings = new List<AppStateLightPatternMapping>
            {
                new AppStateLightPatternMapping { AppState = "SecurityScaleCustomerOwnBagTooHeavy", Priority = 1, LightPattern = "red_on" },
                new AppStateLightPatternMapping { AppState = "SecurityScaleAttendantAssistanceRequired", Priority = 2, LightPattern = "red_blinking" },
                new AppStateLightPatternMapping { AppState = "SecurityScaleAttendantAssistancePossiblyRequired", Priority = 3, LightPattern = "softalarm" },
                new AppStateLightPatternMapping { AppState = "SecurityScaleCheckItemIdle", Priority = 4, LightPattern = "red_blinking" }
            };
            // The beams are resolved from the container, so they are the devices installed from
            // the config. Light reports the name of the current pattern.
            Beams = new BeamManager(new BeamStateProvider(), new IBeamPattern[] { new DefaultBeamPattern(), new ContinuousRedBeamPattern(), new BlinkingRedBeamPattern(), new SoftAlarmBeamPattern() },
                Container.Resolve<IEnumerable<IBeam>>(), new ImmediateBeamErrorHandler());
            Beams.Start(Container.Resolve<IEnumerable<IBeamStateDiscriminatorFactory>>());
        }

        public PluginManager Plugins { get; }
        public IContainer Container { get; }
        public WeightLearningServer Learning { get; }
        public ScoaadServer Scoaad { get; }
        public BeamManager Beams { get; }
        public Fake CashRegister;
        public Fake Dialogs;
        public Fake Articles;
        public List<SecurityScaleEvent> Events { get; } = new List<SecurityScaleEvent>();

        /// <summary>
        /// Each of these resolves from the container on every access rather than caching a
        /// reference.
        /// </summary>
        public ISecurityScaleService Service => Container.Resolve<ISecurityScaleService>();
        public ISecurityScaleContext Context => Container.Resolve<ISecurityScaleContext>();
        public IPackingZoneBehaviorStrategy Strategy => Container.Resolve<IPackingZoneBehaviorStrategy>();
        public ISecurityScaleStateMachine Machine => Container.Resolve<ISecurityScaleStateMachine>();
        public IAlertService Alerts => Container.Resolve<IAlertService>();
        /// <summary>
        /// Reads the device registered as SecurityScale from the global device list and casts it to
        /// the emulator. Put and Scale therefore work only when the config installs the emulator
        /// under that name.
        /// </summary>
        public SecurityScaleEmulator Scale => (SecurityScaleEmulator)global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"];
        /// <summary>
        /// Null when the machine has no current state.
        /// </summary>
        public string State => Machine.CurrentState?.Name;
        public string Light => Beams.CurrentPattern?.Description.Name;
        public string[] AlertTypes => Alerts.ActiveAlerts.Select(a => a.Type).ToArray();
        public List<string> CustomerMessages { get; } = new List<string>();

        public void Handle(WeightReconcileBeginEvent message)
        {
            lock (CustomerMessages) CustomerMessages.Add(message.Message);
        }

        /// <summary>The engine's idleness detector, idle: its constructor hooks WPF windows, which Mono lacks.</summary>
        private static IdlenessDetector Idleness()
        {
            // Creates the instance without running any constructor. It then sets two private
            // fields by reflection: a lock object and the configuration's idleness section.
            var detector = (IdlenessDetector)FormatterServices.GetUninitializedObject(typeof(IdlenessDetector));
            var fields = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(IdlenessDetector).GetField("syncRoot", fields).SetValue(detector, new object());
            typeof(IdlenessDetector).GetField("configuration", fields).SetValue(detector, Singleton<ApplicationConfiguration>.Instance.IdlenessDetector);
            return detector;
        }

        /// <summary>Probes (as the service's 1 s loop does) until the state is reached.</summary>
        public bool ProbeUntil(string state, int seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            // Returns true as soon as the named state is reached, and false if it is reached only
            // after the deadline. With the default 10 s, that is up to about 200 probes.
            while (State != state && DateTime.Now < until)
            {
                Service.ProbeForWeightChange();
                System.Threading.Thread.Sleep(50);
            }

            return State == state;
        }

        /// <summary>Puts weight on the scale (or takes it off) and waits until the controller has read it.</summary>
        public void Put(int grams)
        {
            // For example, with 250 g on the scale, Put(100) waits until the weighing controller
            // reports 350; a negative value takes weight off the same way. Fails the test after 5
            // s.
            var expected = Scale.GetWeight() + grams;
            Scale.IncrementWeight(grams);
            Xunit.Assert.True(System.Threading.SpinWait.SpinUntil(() => Container.Resolve<SecurityScale.Interfaces.Controllers.IWeighingController>().GetCurrentWeight().Weight == expected, 5000), $"the controller did not read {expected} g");
        }

        public override string ToString()
        {
            // Used as an assertion message: the current state, then each recorded event's type
            // name, with a general error's message appended, e.g. "CheckItemMonitoringState:
            // SecurityScaleTransactionStartEvent".
            lock (Events) return State + ": " + string.Join(", ", Events.Select(e => e.GetType().Name + ((e as SecurityScaleErrorGeneralEvent)?.Message ?? "")));
        }

        public T Last<T>() where T : SecurityScaleEvent
        {
            // Returns the most recent event of type T, or null when none has been recorded.
            lock (Events) return Events.OfType<T>().LastOrDefault();
        }

        public void Dispose()
        {
            Beams.Dispose();
            Container.Dispose();
            Learning.Dispose();
            Scoaad.Dispose();
        }
    }
}
