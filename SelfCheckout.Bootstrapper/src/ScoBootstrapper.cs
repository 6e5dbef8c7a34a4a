/*
 * Starts the kiosk in stages, with the slow work on a pool thread. Configure first builds a small
 * Autofac scope from InitializationModule alone, so progress messages can reach a startup window
 * shown centred on the primary screen. OnStartup then reads the XML configuration, picks the
 * target monitor, stops if another copy is running, loads plugins and modules into a full
 * container, and shows the main window. The static Container points at the small scope until the
 * full scope replaces it; GetInstance, HandleException and the nested web bootstrapper resolve
 * from whichever scope it holds at that moment. Derived classes hook in through OnCreate,
 * OnConfigure and OnStart, called in that order, and a reactive pipeline then switches the barcode
 * scanners on or off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using Autofac;
using Autofac.Core;
using Caliburn.Micro;
using Caliburn.Micro.Logging.log4net;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Multithreading;
using Core.Plugins;
using Core.Tools;
using Core.Types;
using log4net;
using log4net.Config;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Bootstrapper.Helpers;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Integration;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Bootstrapper.ViewModels;
using SelfCheckout.Bootstrapper.Views;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.Views;
using SelfCheckout.Tools.Helpers;
using IScreen = Caliburn.Micro.IScreen;
using EventAggregator = Caliburn.Micro.EventAggregator;
using ILog = log4net.ILog;
using Screen = System.Windows.Forms.Screen;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Abstract kiosk bootstrapper. A derived class supplies the three startup hooks, and
    /// constructing it runs the whole Caliburn startup sequence.
    /// </summary>
    public abstract class ScoBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog Logger = log4net.LogManager.GetLogger(typeof(ScoBootstrapper));

        #region Fields

        /// <summary>
        /// Is true when application has started successfully.
        /// </summary>
        private bool started;

        /// <summary>
        /// The Container.
        /// </summary>
        protected static ILifetimeScope Container;

        /// <summary>
        /// The initialization info provider.
        /// </summary>
        private InitializationStatePublisher initializationInfoProvider;

        /// <summary>
        /// The plugin manager.
        /// </summary>
        private readonly PluginManager pluginManager = new PluginManager();

        /// <summary>
        /// The root container of the initialization scope.
        /// </summary>
        private Autofac.IContainer initializationRootContainer;

        /// <summary>
        /// The initialization scope.
        /// </summary>
        private ILifetimeScope initializationScope;

        /// <summary>
        /// The root container of the full scope.
        /// </summary>
        private Autofac.IContainer rootContainer;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoBootstrapper"/> class.
        /// </summary>
        protected ScoBootstrapper()
            : base(true)
        {
            // Logging is set up before the error handlers are attached, so even the earliest
            // unhandled exception can be written to the log.
            this.InitializeLogging();
            // Relies on Application.Current already existing, which holds because the base
            // constructor is told to use the WPF Application.
            this.AttachErrorHandlers();

            // We need to set current directory for plugin loading. Otherwise everything will fail
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
            new PerformanceMonitor();

            // Caliburn's Initialize calls Configure straight away and hooks Application startup so
            // that OnStartup runs when the WPF application starts.
            this.Initialize();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Derived classes override this to demand another cash register version;
        /// GetContainerBuilder registers the value as the named Version
        /// "MinimalCashRegisterVersionRequirement".
        /// </summary>
        protected virtual Version GetMinimalCashRegisterVersion()
        {
            return new Version(3, 0, 0, 0);
        }

        /// <summary>
        /// Gets the payment repository XML node.
        /// </summary>
        /// <returns>
        /// The <see cref="XElement"/>.
        /// </returns>
        protected virtual XElement GetPaymentRepository()
        {
            // Returns the Repository element whose id attribute is Payments, or null when there is
            // none, which RegisterPayments treats as no payments to register. Repositories.xml
            // must already be loaded by InitializeRepositoryConfig.
            return Singleton<RepositoryConfiguration>.Instance.GetByXPath("Repository[@id=\"Payments\"]");
        }

        /// <summary>
        /// Runs once, from Initialize, before OnStartup.
        /// </summary>
        protected override void Configure()
        {
            // Localization is initialized here because OnStartup reads TranslationSource strings
            // for its progress messages.
            LocalizationResourcesInitializer.Initialize();

            // This scope holds only InitializationModule, and it is enough for
            // NotifyInitializationProgress to resolve InitializationStatePublisher before plugins
            // and the full container exist.
            this.initializationRootContainer = GetInitializationContainerBuilderForBootstrapping().Build();
            Container = this.initializationRootContainer.BeginLifetimeScope();
            this.initializationScope = Container;

            // Without this override, WPF elements format bound values with the en-US default
            // instead of the current culture. OverrideMetadata may be called only once per type,
            // so Configure must not run twice.
            FrameworkElement.LanguageProperty.OverrideMetadata(
               typeof(FrameworkElement),
               new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        protected void InitializeCulture()
        {
            // Sets both the current thread's cultures and the AppDomain defaults, so threads
            // started later also format with the interface language.
            CultureInfo cultureInfo = TranslationSource.Instance.LoadInterfaceLanguage();

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// All startup work runs on a pool thread so the UI thread stays free to draw the progress
        /// window; every window operation goes through Execute.OnUIThread. Any exception caught
        /// here is shown as an error in the progress window and leaves started false.
        /// </summary>
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            Task.Run(() =>
            {
                try
                {
                    // This first populator registers only the assembly holding InitializingView,
                    // so Caliburn can find that view before configuration or plugins are loaded.
                    ViewCatalogPopulator initializationViewCatalogPopulator = new ViewCatalogPopulator();
                    initializationViewCatalogPopulator.RegisterSource(typeof(InitializingView).Assembly);
                    initializationViewCatalogPopulator.Populate();

                    // The progress window opens on the primary screen because the configured
                    // display is not known until the configuration has been parsed.
                    Execute.OnUIThread(() => this.DisplayInitializationView(Screen.PrimaryScreen));

                    // Parsing config.
                    this.InitializeConfig();

                    // Choosing display screen.
                    var displayScreen = this.SelectDisplayScreen();
                    Execute.OnUIThread(() => this.MoveInitializationViewToTargetScreen(displayScreen));
                    // The window is moved before this check so the "already running" error appears
                    // on the target screen. The early return leaves that window showing the error
                    // and skips all the remaining startup steps.
                    if (this.OtherInstanceExists())
                    {
                        this.NotifyInitializationProgress(TranslationSource.Instance["Bootstrapper.ApplicationAlreadyRunning"], isError: true);
                        return;
                    }

                    // OnCreate is the first derived hook; it sees the parsed configuration root
                    // before any container registrations are made.
                    this.OnCreate(Config.Root);

                    ApplicationInfoProvider applicationInfoProvider = new ApplicationInfoProvider();

                    this.NotifyInitializationProgress($"SelfCheckout {applicationInfoProvider.GetApplicationVersion()}");
                    // Repository, layout and resource files are read relative to the current
                    // directory that the constructor set.
                    this.InitializeRepositoryConfig();
                    this.InitializeLayoutConfig();
                    this.InitializeResources();
                    this.InitializeCulture();
                    // CleanLogs reads its retention days from ApplicationConfiguration, which
                    // InitializeConfig filled earlier.
                    this.CleanLogs();

                    // The second populator collects the shell assembly and any assemblies that
                    // plugins add. Nothing reaches Caliburn until Populate is called below.
                    var viewCatalogPopulator = new ViewCatalogPopulator();
                    viewCatalogPopulator.RegisterSource(typeof(ShellView).Assembly);

                    ContainerBuilder builder = this.GetContainerBuilder();
                    this.NotifyInitializationProgress(TranslationSource.Instance["Bootstrapper.PluginsLoading"]);

                    // Plugins register before OnConfigure, so a derived class that registers the
                    // same service afterwards wins, because Autofac resolves the last registration
                    // by default.
                    this.pluginManager.LoadPlugins(builder, viewCatalogPopulator);
                    this.OnConfigure(builder, viewCatalogPopulator);

                    // Registered last, so this provider wins over any IApplicationInfoProvider
                    // that a plugin or OnConfigure registered.
                    builder.Register(c => applicationInfoProvider).As<IApplicationInfoProvider>().SingleInstance();

                    // Create a new thread. NotifierThread will no longer signal ThreadManager.Join event.
                    ThreadManager.Instance.CreateAndStartThread(() => { });

                    // Populate runs only after plugins and OnConfigure have added their sources,
                    // so AssemblySource gets every view assembly in one step.
                    viewCatalogPopulator.Populate();

                    // Replaces the small initialization scope with the full container. The
                    // progress publisher is not affected, because NotifyInitializationProgress
                    // cached it on its first call.
                    Execute.OnUIThread(() => { this.rootContainer = builder.Build(); Container = this.rootContainer.BeginLifetimeScope(); });

                    // From here on, lookups through the engine's ServiceLocator resolve from the
                    // full container.
                    Singleton<Engine.Services.ServiceLocator>.Instance.SetServiceSource(Container);

                    // Creators that OnStart registers are added before the default one, so derived
                    // view creators are tried first.
                    var viewCreator = new CompositeViewCreator();

                    this.OnStart(viewCreator);

                    // The default creator captures Caliburn's original LocateForModel before the
                    // next line replaces it. Without that capture, the composite would end up
                    // calling itself.
                    viewCreator.Register(new DefaultViewCreator(ViewLocator.LocateForModel));

                    ViewLocator.LocateForModel = viewCreator.Create;

                    this.NotifyInitializationProgress(TranslationSource.Instance["Bootstrapper.PluginsStarting"]);

                    // Plugins start only after the container is built, so they can resolve
                    // anything that was registered.
                    this.pluginManager.StartPlugins(Container);
                    this.SetupScannerActivation(Container);

                    // The order matters: the main window is shown, the progress publisher is
                    // marked complete, and only then is started set to true. Until that flag is
                    // true, HandleException exits the process.
                    this.DisplayMainView(displayScreen);
                    this.initializationInfoProvider.Completed();
                    this.started = true;
                }
                catch (Exception ex)
                {
                    // The message goes to the progress window; HandleException then logs the
                    // exception and, since started is still false, ends the process.
                    this.NotifyInitializationProgress(ex.Message, isError: true);
                    this.HandleException(ex);
                }
            });
        }

        /// <summary>
        /// Performs tasks before application shutdown.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected override void OnExit(object sender, EventArgs e)
        {
            Logger.Info("Shutting down");
            // Disposing the lifetime scope also disposes the disposable components it created.
            Container.Dispose();
            this.rootContainer?.Dispose();
            this.initializationScope?.Dispose();
            this.initializationRootContainer?.Dispose();
            base.OnExit(sender, e);
        }

        /// <summary>
        /// Caliburn calls this for its own service lookups. A null or whitespace key means a typed
        /// resolve, and any other key means a named resolve against the current static Container.
        /// </summary>
        protected override object GetInstance(Type service, string key)
        {
            object container;

            if (string.IsNullOrWhiteSpace(key))
            {
                if (Container.TryResolve(service, out container))
                {
                    return container;
                }
            }
            else
            {
                if (Container.TryResolveNamed(key, service, out container))
                {
                    return container;
                }
            }

            // For a null key the message shows the service type name; otherwise it shows the key
            // as given.
            throw new Exception("Could not locate any instances of contract " + (key ?? service.Name) + ".");
        }

        /// <summary>
        /// Called with the configuration root right after Config.xml is parsed and before any
        /// container is built.
        /// </summary>
        protected abstract void OnCreate(Node config);

        /// <summary>
        /// Called after plugins have registered, with the same builder and populator, so derived
        /// registrations and view assemblies follow those of the plugins.
        /// </summary>
        protected abstract void OnConfigure(ContainerBuilder containerBuilder, IViewCatalogPopulator viewCatalogPopulator);

        /// <summary>
        /// Called after the full container exists and before the default view creator is added, so
        /// creators registered here take precedence.
        /// </summary>
        protected abstract void OnStart(IViewCreatorRegistrator viewCreatorRegistrator);

        /// <summary>
        /// Initializes logging.
        /// </summary>
        private void InitializeLogging()
        {
            // Thread lifecycle events from ThreadManager are logged at debug level.
            ThreadManager.Instance.ShutdownEvent += () => { Logger.Debug("Shutting threads down\n"); };
            ThreadManager.Instance.OnThreadStartingEvent += (n, i, t) => Logger.Debug($"Starting thread: {n}, details: {i}");
            ThreadManager.Instance.OnThreadStoppingEvent += (n, t) => Logger.Debug($"Stopping thread: {n}");
            ThreadManager.Instance.OnThreadStoppedEvent += (n, t) => Logger.Debug($"Thread stopped: {n}");

            // Without arguments, log4net reads its configuration from the application's config
            // file.
            XmlConfigurator.Configure();

            // Caliburn logging to bridge to Log4Net
            Caliburn.Micro.LogManager.GetLog = type => new log4netLogger(type);

            // Force CoreLog to route to FO as well
            ((LoggersComposite)Log.Instance).AddLogger(new Log4NetToFrontOfficeCoreLogAdapter());
        }

        /// <summary>
        /// Registers exception handling.
        /// </summary>
        private void AttachErrorHandlers()
        {
            // This handler only logs and reports; it cannot stop the process from ending after an
            // unhandled exception on a non-UI thread.
            AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;

            // Catch exceptions from all threads in the AppDomain.
            Application.Current.DispatcherUnhandledException += this.CurrentOnDispatcherUnhandledException;

            // Catch exceptions from each AppDomain that uses a task scheduler for async operations.
            TaskScheduler.UnobservedTaskException += this.TaskScheduler_UnobservedTaskException;
        }

        /// <summary>
        /// Performs actions when unhandled exception occurs in domain.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may be a non-Exception object; such a value is only logged as text
            // and is not passed on to the error handlers.
            if (e.ExceptionObject is Exception)
            {
                this.HandleException((Exception)e.ExceptionObject);
            }
            else
            {
                Logger.Error("Unhandled NON EXCEPTION Thrown" + Convert.ToString(e.ExceptionObject));
            }
        }

        /// <summary>
        /// Performs actions when unhandled exception occurs in dispatcher.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event args.</param>
        private void CurrentOnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            this.HandleException(args.Exception);
            // Marking it handled stops WPF from shutting the application down after an exception
            // on the UI thread.
            args.Handled = true;
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            this.HandleException(e.Exception);
        }

        /// <summary>
        /// Centralized handling of exceptions.
        /// </summary>
        /// <param name="exception">The exception.</param>
        private void HandleException(Exception exception)
        {
            // Every exception is logged first. Before startup has finished, the user sees a
            // message box and the process exits with code 1. After startup, the exception goes to
            // IErrorHandlerAggregate.
            Logger.Error("Unhandled exception", exception);

            // it may mean that exception is thrown in initialization process, better close the app or it will stuck forver.
            if (!this.started)
            {
                MessageBox.Show("Could not start the application, see logs for more information");
                // Environment.Exit ends the process, so the Resolve below is reached only once
                // started is true.
                Environment.Exit(1);
            }

            Container.Resolve<IErrorHandlerAggregate>().Handle(exception);
        }

        /// <summary>
        /// Performs old logs clean up.
        /// </summary>
        private void CleanLogs()
        {
            // Both log files are in the relative "logs" folder, which resolves against the
            // directory set in the constructor. The configured day counts control archiving and
            // deletion.
            LogsConfiguration logsConfiguration = Singleton<ApplicationConfiguration>.Instance.Logs;

            // Move and remove app logs
            LogsHelper.CleanupLogs("logs", "SelfCheckout.log", logsConfiguration.DaysToArchiveLogs, logsConfiguration.DaysToDeleteLogs);

            // Move and remove caliburn logs
            LogsHelper.CleanupLogs("logs", "Caliburn.log", logsConfiguration.DaysToArchiveLogs, logsConfiguration.DaysToDeleteLogs);
        }

        /// <summary>
        /// Registers payments according to configuration.
        /// </summary>
        /// <param name="registrator">
        /// The registrator.
        /// </param>
        private void RegisterPayments(IPaymentRegistrator registrator)
        {
            // Runs once, when the PaymentProvider singleton is first activated, and registers one
            // payment for each child element of the repository. A definition with a missing or
            // invalid Id, Type or AddStrategy throws PaymentRegistrationException; that definition
            // is logged and skipped, and the rest still register. Exceptions of any other type
            // leave the loop and stop registration of the remaining definitions.
            var repository = this.GetPaymentRepository();

            if (repository == null)
            {
                return;
            }

            repository.Elements().ToList().ForEach(paymentDefinition =>
            {
                try
                {
                    string id = paymentDefinition.Element("Id")?.Value;

                    if (string.IsNullOrEmpty(id))
                    {
                        throw new PaymentRegistrationException(paymentDefinition);
                    }

                    // Enum.TryParse is case-sensitive and also accepts numeric strings. A missing
                    // Type element gives null, which fails to parse.
                    if (!Enum.TryParse(paymentDefinition.Element("Type")?.Value, out PaymentType.Code type))
                    {
                        throw new PaymentRegistrationException(paymentDefinition);
                    }

                    IAddPaymentStrategy addStrategy = null;
                    // Only the first child element of AddStrategy is read; any further children
                    // are ignored.
                    XElement addStrategyNode = paymentDefinition.Element("AddStrategy")?.Elements().FirstOrDefault();

                    if (addStrategyNode != null)
                    {
                        // The element name picks the strategy, and each strategy needs its own
                        // non-empty child: Barcode, Selector or Type. Any other name leaves
                        // addStrategy null, and the check below rejects the definition.
                        switch (addStrategyNode.Name.LocalName)
                        {
                            case "AddPaymentByBarcodeStrategy":
                                {
                                    var data = addStrategyNode.Element("Barcode")?.Value;

                                    if (string.IsNullOrEmpty(data))
                                    {
                                        throw new PaymentRegistrationException(paymentDefinition);
                                    }

                                    addStrategy = new AddPaymentByBarcodeStrategy(data);
                                    break;
                                }

                            case "AddPaymentByTenderSelectorStrategy":
                                {
                                    var data = addStrategyNode.Element("Selector")?.Value;

                                    if (string.IsNullOrEmpty(data))
                                    {
                                        throw new PaymentRegistrationException(paymentDefinition);
                                    }

                                    addStrategy = new AddPaymentByTenderSelectorStrategy(data);
                                    break;
                                }

                            case "AddPaymentByTenderTypeStrategy":
                                {
                                    var data = addStrategyNode.Element("Type")?.Value;

                                    if (string.IsNullOrEmpty(data))
                                    {
                                        throw new PaymentRegistrationException(paymentDefinition);
                                    }

                                    addStrategy = new AddPaymentByTenderTypeStrategy(data);
                                    break;
                                }
                        }
                    }

                    if (addStrategy == null)
                    {
                        throw new PaymentRegistrationException(paymentDefinition);
                    }

                    var builder = PaymentFactory.Payment(id, type, addStrategy);

                    var resourceId = paymentDefinition.Element("NameResourceId")?.Value;

                    if (!string.IsNullOrEmpty(resourceId))
                    {
                        // The same resource id is used to build both multi-language name
                        // arguments.
                        builder.WithCustomName(MultiLangStringFactory.Create(resourceId), MultiLangStringFactory.Create(resourceId));
                    }

                    var imageResourceId = paymentDefinition.Element("ImageResourceId")?.Value;

                    if (!string.IsNullOrEmpty(imageResourceId))
                    {
                        builder.WithImage(imageResourceId);
                    }

                    var annotationsElement = paymentDefinition.Element("Annotations");

                    if (annotationsElement != null)
                    {
                        // Split keeps empty entries. For example, "a;;b" passes the tags "a", "",
                        // "b", and an empty Annotations element passes a single empty tag.
                        annotationsElement.Value.Split(';').ToList().ForEach(tag =>
                        {
                            builder.ThatIsAnnotatedWith(tag);
                        });
                    }

                    var suppressMessagesNode = paymentDefinition.Element("SuppressMessages");

                    if (suppressMessagesNode != null)
                    {
                        // bool.TryParse ignores case and surrounding whitespace, so "True" or "
                        // true " turns the flag on. Any other text, or "false", leaves it off
                        // without an error.
                        if (bool.TryParse(suppressMessagesNode.Value, out var suppressMessages) && suppressMessages)
                        {
                            builder.ThatForbidsVerboseCommunication();
                        }
                    }

                    var delegationRequiredNode = paymentDefinition.Element("DelegationRequired");

                    if (delegationRequiredNode != null)
                    {
                        if (bool.TryParse(delegationRequiredNode.Value, out var delegationRequired) && delegationRequired)
                        {
                            builder.ThatRequiresDelegation();
                        }
                    }

                    registrator.Register(builder.Build());
                }
                catch (PaymentRegistrationException ex)
                {
                    // The XElement is written out as its XML text, so the log shows the whole
                    // rejected definition.
                    Logger.Error($"Error registering payment: {ex.PaymentDefinition}");
                }
            });
        }

        /// <summary>
        /// Contains only InitializationModule, which is all that the progress reporting needs
        /// before the full container exists.
        /// </summary>
        private ContainerBuilder GetInitializationContainerBuilderForBootstrapping()
        {
            var builder = new ContainerBuilder();

            builder.RegisterModule<InitializationModule>();

            return builder;
        }

        /// <summary>
        /// Displays the initialization view.
        /// </summary>
        /// <param name="screen">
        /// The screen.
        /// </param>
        private void DisplayInitializationView(Screen screen)
        {
            // The window is half the screen's size and centred on it. For example, a 1920x1080
            // screen at the origin with a factor of 1 gives a 960x540 window at (480, 270). The
            // factor converts the Windows Forms pixel bounds into WPF units.
            double dpiAwareFactor = Singleton<ApplicationConfiguration>.Instance.Display.DpiAwareFactor;
            double width = screen.Bounds.Width * dpiAwareFactor * 0.5;
            double height = screen.Bounds.Height * dpiAwareFactor * 0.5;
            double screenLeft = screen.Bounds.X * dpiAwareFactor + (screen.Bounds.Width * dpiAwareFactor * 0.25);
            double screenTop = screen.Bounds.Y * dpiAwareFactor + (screen.Bounds.Height * dpiAwareFactor * 0.25);

            this.DisplayRootViewFor<InitializingViewModel>(
                new Dictionary<string, object>
                {
                    { "Left", screenLeft },
                    { "Top", screenTop },
                    { "SnapToDevicePixels", true },
                    { "Width", width },
                    { "Height", height },
                    { "WindowStyle", WindowStyle.None },
                    { "WindowsState", WindowState.Normal }
                });
        }

        /// <summary>
        /// Moves the initialization view to target screen.
        /// </summary>
        /// <param name="screen">
        /// The screen.
        /// </param>
        private void MoveInitializationViewToTargetScreen(Screen screen)
        {
            // Does nothing when the main window is not the initializing view.
            if (!(this.Application.MainWindow is InitializingView w))
            {
                return;
            }

            // Uses the same half-size, centred geometry as DisplayInitializationView, now applied
            // to the chosen screen.
            double dpiAwareFactor = Singleton<ApplicationConfiguration>.Instance.Display.DpiAwareFactor;
            w.Width = screen.Bounds.Width * dpiAwareFactor * 0.5;
            w.Height = screen.Bounds.Height * dpiAwareFactor * 0.5;
            w.Left = (screen.Bounds.X * dpiAwareFactor) + (screen.Bounds.Width * dpiAwareFactor * 0.25);
            w.Top = (screen.Bounds.Y * dpiAwareFactor) + (screen.Bounds.Height * dpiAwareFactor * 0.25);
        }

        private bool OtherInstanceExists()
        {
            // Matches processes by the entry executable's file name without extension. The current
            // process is always in the list, so a count above one means another copy is running.
            string processName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            Process[] appProcesses = Process.GetProcessesByName(processName);
            return appProcesses.Length > 1;
        }

        /// <summary>
        /// Parses configuration.
        /// </summary>
        private void InitializeConfig()
        {
            // Modification files matching "*.ModifyConfig" in the current directory only are
            // applied to the Config.xml source before it becomes the global Config. Autoconf then
            // fills the ApplicationConfiguration singleton, which the display, log and window
            // settings read.
            this.NotifyInitializationProgress(TranslationSource.Instance["Bootstrapper.ConfigurationLoading"]);

            var configSource = new XmlDocumentFileConfigSource("Config.xml");
            var modifier = new ModifyConfig(configSource, productType: "*.ModifyConfig", badFileSuffix: ".ModifyConfig.Bad");
            modifier.FindAndExecuteModifications(".", SearchOption.TopDirectoryOnly);
            Config.InitConfig(configSource);
            Autoconf.Assemble(Singleton<ApplicationConfiguration>.Instance, Config.Root);
        }

        /// <summary>
        /// Parses repository configuration.
        /// </summary>
        private void InitializeRepositoryConfig()
        {
            // The file name is relative, so it is read from the executable's directory that the
            // constructor set.
            Singleton<RepositoryConfiguration>.Instance.Initialize(XDocument.Load("Repositories.xml"));
        }

        /// <summary>
        /// Parses layout configuration.
        /// </summary>
        private void InitializeLayoutConfig()
        {
            Singleton<LayoutConfiguration>.Instance.Initialize(XDocument.Load("Layouts.xml"));
        }

        private void InitializeResources()
        {
            this.NotifyInitializationProgress(TranslationSource.Instance["Bootstrapper.ResourcesLoading"]);
            // Progress is reported before the media locator is initialized, so the window shows
            // this step while it runs.
            MediaFileLocatorInitializer.Initialize();
        }

        private ContainerBuilder GetContainerBuilder()
        {
            // The WindowManager and EventAggregator are single instances, so every view model that
            // resolves them shares one of each.
            var builder = new ContainerBuilder();

            // Caliburn instances
            builder.Register(c => new WindowManager()).As<IWindowManager>().SingleInstance();
            builder.Register(c => new EventAggregator()).As<IEventAggregator>().SingleInstance();

            // Self checkout instances
            builder.Register(c => this.GetMinimalCashRegisterVersion())
                .Named<Version>("MinimalCashRegisterVersionRequirement")
                .SingleInstance();

            // Register self checkout modules
            builder.RegisterModule<EngineModule>();
            builder.RegisterModule<DevicesModule>();
#pragma warning disable 618
            builder.RegisterModule<SelfCheckout.CashRegister.Integration.ServicesModule>();
#pragma warning restore 618
            builder.RegisterModule<ScoBootstrapperModule>();

            // IPaymentProvider needs to be initialized after cashregister registration is done.
            builder.RegisterType<PaymentProvider>()
                .As<IPaymentProvider>()
                .SingleInstance()
                .OnActivated(x => this.RegisterPayments(x.Instance));

            return builder;
        }

        /// <summary>
        /// Scanners are turned off first and stay off until the combined stream produces a value.
        /// CombineLatest waits for a value from each input, and the active-screen input fires only
        /// when the conductor's ActiveItem changes. Until then, and until there is a state change
        /// and a scale reading, the scanners stay disabled.
        /// </summary>
        private void SetupScannerActivation(IComponentContext componentContext)
        {
            // This progress text is a fixed literal and does not come from TranslationSource.
            this.NotifyInitializationProgress("Obsługa blokowania skanera ... ");

            var conductor = componentContext.Resolve<Conductor<IScreen>.Collection.OneActive>();

            Singleton<BarcodeScannerManager>.Instance.DisableScanners();

            var viewModelsWithScannerEnabled = Singleton<ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled;

            // Starting with false gives the combination an initial "not adding an article" value,
            // so it does not wait for the first event.
            var screenActivatedStream = Observable.Concat(Observable.Return(false), componentContext.ResolveNamed<IObservable<bool>>("AddingArticle"));
            var scoStateStream = componentContext.Resolve<IObservable<ScoStateChange>>();

            // Only ActiveItem changes count. Nulls are dropped, and the same view model twice in a
            // row emits once.
            var activeViewModelStream = Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    handler => conductor.PropertyChanged += handler,
                    handler => conductor.PropertyChanged -= handler)
                .Where(x => x.EventArgs.PropertyName == "ActiveItem")
                .Select(_ => conductor.ActiveItem)
                .Where(vm => vm != null)
                .DistinctUntilChanged();

            ICustomerScaleMonitor monitor = componentContext.Resolve<ICustomerScaleMonitor>();

            // When these two view models are in the enabled list, they turn the scanner on even
            // with weight on the scale or an article being added.
            bool awaitingForAttendantOverride = viewModelsWithScannerEnabled.Contains(typeof(AwaitingForAttendantViewModel));
            bool loginPasswordAuthViewModelOverride = viewModelsWithScannerEnabled.Contains(typeof(LoginPasswordAuthViewModel));

            // The rules are checked in order. A listed override screen turns the scanner on.
            // Otherwise, non-zero net weight turns it off when that option is enabled, and so does
            // adding an article or a receipt state change triggered by an opened transaction or a
            // payment language change. Anything else turns it on only for listed view model types.
            // Scale readings that are not WeightRead count as zero weight. For example, on
            // ReceiptViewModel with 0.150 on the scale and the option enabled, the scanner is
            // turned off.
            activeViewModelStream
                .CombineLatest(
                    screenActivatedStream,
                    scoStateStream,
                    monitor.AsObservable().Select(sr => (sr as WeightRead)?.NetWeight ?? decimal.Zero),
                    (activeViewModel, isAdding, scoStateChange, customerScaleNetWeight) =>
                    {
                        if (awaitingForAttendantOverride && activeViewModel is AwaitingForAttendantViewModel)
                        {
                            return true;
                        }

                        if (loginPasswordAuthViewModelOverride && activeViewModel is LoginPasswordAuthViewModel)
                        {
                            return true;
                        }

                        if (monitor.IsScannerDeactivationOnNonZeroWeightEnabled() && customerScaleNetWeight > decimal.Zero)
                        {
                            return false;
                        }

                        if (isAdding)
                        {
                            return false;
                        }

                        if (activeViewModel is ReceiptViewModel)
                        {
                            if (scoStateChange is ScoStateDeactivation && scoStateChange.TransitionTrigger.IsTransactionOpenedTrigger()
                                || scoStateChange is ScoStateActivation && scoStateChange.TransitionTrigger.IsTransactionOpenedTrigger())
                            {
                                return false;
                            }
                        }

                        if (activeViewModel is ReceiptViewModel)
                        {
                            if (scoStateChange is ScoStateDeactivation && scoStateChange.TransitionTrigger.Type == ScoStateTransitionTriggerType.ChangePaymentLanguage
                                || scoStateChange is ScoStateActivation && scoStateChange.TransitionTrigger.Type == ScoStateTransitionTriggerType.ChangePaymentLanguage)
                            {
                                return false;
                            }
                        }

                        // Compares exact types, so a subclass of a listed view model does not
                        // enable the scanner.
                        return viewModelsWithScannerEnabled.Contains(activeViewModel.GetType());
                    })
                .DistinctUntilChanged()
                .Throttle(TimeSpan.FromMilliseconds(10))
                .SubscribeOn(new TaskPoolScheduler(Task.Factory))
                .Subscribe(scannerEnabled =>
                {
                    // DistinctUntilChanged passes only real changes, and Throttle then keeps just
                    // the last value of a burst within 10 ms. The handler runs on a scheduler
                    // thread and the subscription is kept for the lifetime of the process.
                    if (scannerEnabled)
                    {
                        Singleton<BarcodeScannerManager>.Instance.EnableScanners();
                    }
                    else
                    {
                        Singleton<BarcodeScannerManager>.Instance.DisableScanners();
                    }
                });
        }

        /// <summary>
        /// Displays the main view.
        /// </summary>
        /// <param name="screen">
        /// The screen.
        /// </param>
        private void DisplayMainView(Screen screen)
        {
            // Startup items run BeforeMainWindow on this background thread, then the window is
            // created on the UI thread, then AfterMainWindow runs. Execute.OnUIThread waits for
            // the window code to finish, so AfterMainWindow sees the window already shown.
            ApplicationStartupContext startupContext = new ApplicationStartupContext(this.initializationInfoProvider);
            // The list is materialized once, so both loops call the same item instances.
            List<IApplicationStartupItem> startupItems = Container.Resolve<IEnumerable<IApplicationStartupItem>>().ToList();

            foreach (IApplicationStartupItem item in startupItems)
            {
                item.BeforeMainWindow(startupContext);
            }

            Execute.OnUIThread(() =>
            {
                double dpiAwareFactor = Singleton<ApplicationConfiguration>.Instance.Display.DpiAwareFactor;

                // The cursor is hidden and forced over all elements unless ShowMouseCursor is set,
                // in which case the normal arrow is shown.
                Cursor cursor = Cursors.None;
                bool forceCursor = true;

                if (Singleton<ApplicationConfiguration>.Instance.Display.ShowMouseCursor)
                {
                    cursor = Cursors.Arrow;
                    forceCursor = false;
                }

                // The window is placed at the chosen screen's origin, but its size comes from the
                // configured display Width and Height, not from the screen bounds.
                Dictionary<string, object> windowSettings = new Dictionary<string, object>
                    {
                        { "Left", screen.Bounds.X * dpiAwareFactor },
                        { "Top", screen.Bounds.Y * dpiAwareFactor },
                        { "SnapToDevicePixels", true },
                        { "Width", Singleton<ApplicationConfiguration>.Instance.Display.Width * dpiAwareFactor },
                        { "Height", Singleton<ApplicationConfiguration>.Instance.Display.Height * dpiAwareFactor },
                        { "WindowStyle", WindowStyle.None },
                        { "ResizeMode", ResizeMode.NoResize },
                        { "Topmost", Singleton<ApplicationConfiguration>.Instance.Display.Topmost },
                        { "Cursor", cursor },
                        { "ForceCursor", forceCursor }
                    };

                var viewModel = Container.Resolve<MainViewModel>();
                var windowManager = Container.Resolve<IWindowManager>();

                windowManager.ShowWindow(viewModel, null, windowSettings);
                // This replaces the initializing window as Application.MainWindow, which later
                // code reads.
                this.Application.MainWindow = this.Application.Windows.OfType<MainView>().First();

                // Falls back to the "pl-pl" tag when the config path is missing, and again below
                // if the configured node or its value is null.
                var defaultInterfaceLanguage = "pl-pl";
                if (Config.Root.IsPathValid("Flow/DefaultInterfaceLanguage"))
                {
                    defaultInterfaceLanguage = ((ValueNode)Config.Root.GetPathNode("Flow/DefaultInterfaceLanguage"))?.GetString();
                }

                if (this.Application.MainWindow != null)
                {
                    this.Application.MainWindow.Language = XmlLanguage.GetLanguage(defaultInterfaceLanguage ?? "pl-pl");
                    // FullScreen maximizes the window; otherwise it keeps the configured position
                    // and size.
                    this.Application.MainWindow.WindowState = Singleton<ApplicationConfiguration>.Instance.Display.FullScreen ? WindowState.Maximized : WindowState.Normal;
                }
            });

            foreach (IApplicationStartupItem item in startupItems)
            {
                item.AfterMainWindow(startupContext);
            }
        }

        /// <summary>
        /// Notifies about progress.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        private void NotifyInitializationProgress(string message, bool isError = false)
        {
            // The publisher is resolved only on the first call and then cached. That first call
            // comes from InitializeConfig, while Container still holds the initialization scope,
            // so later messages still reach the same progress window after the container swap.
            if (this.initializationInfoProvider == null)
            {
                this.initializationInfoProvider = Container.Resolve<InitializationStatePublisher>();
            }

            this.initializationInfoProvider.Put(new ApplicationStartupMessage { IsError = isError, Message = message });
        }

        /// <summary>
        /// Selects the display screen.
        /// </summary>
        /// <returns>
        /// The <see cref="Screen"/>.
        /// </returns>
        private Screen SelectDisplayScreen()
        {
            // A screen whose device name matches the configured display name scores 100, the
            // primary scores 50 and every other screen 1. OrderByDescending keeps AllScreens order
            // among equal scores. For example, a configured name of DISPLAY2 matches the device
            // named \\.\DISPLAY2.
            var screens = Screen.AllScreens.Select(s => new
                {
                    Screen = s,
                    Priority = s.DeviceName == @"\\.\" + Singleton<ApplicationConfiguration>.Instance.Display.Name
                        ? 100
                        : s.Primary
                            ? 50
                            : 1
                })
                .OrderByDescending(a => a.Priority)
                .Select(a => a.Screen);

            // Returns null if no screens are reported.
            return screens.FirstOrDefault();
        }

        #endregion Methods

        /// <summary>
        /// Exception associated with payment registration.
        /// </summary>
        private class PaymentRegistrationException : Exception
        {
            /// <summary>
            /// Carries the rejected definition so that the catch in RegisterPayments can log its
            /// XML.
            /// </summary>
            public PaymentRegistrationException(XElement paymentDefinition)
            {
                this.PaymentDefinition = paymentDefinition;
            }

            public XElement PaymentDefinition { get; }
        }

        /// <summary>
        /// Collects assemblies and adds them all to Caliburn's AssemblySource only when Populate is
        /// called, so views are found from the moment that call is made.
        /// </summary>
        private class ViewCatalogPopulator : IViewCatalogPopulator
        {
            private readonly List<Assembly> sources = new List<Assembly>();

            public void RegisterSource(Assembly assembly)
            {
                this.sources.Add(assembly);

                Log.Instance.LogInfo("Registered view catalog populator from '{0}', version: {1}.", assembly.GetName().Name, assembly.GetName().Version.ToString());
            }

            public void Populate()
            {
                AssemblySource.Instance.AddRange(this.sources);
            }
        }

        /// <summary>
        /// Nancy bootstrapper that shares the kiosk's static Container, so it must start only after
        /// OnStartup has built the full container.
        /// </summary>
        public class NancyBootstrapper : Nancy.Bootstrappers.Autofac.AutofacNancyBootstrapper
        {
            protected override IEnumerable<Nancy.Bootstrapper.ModuleRegistration> Modules
            {
                get
                {
                    // Resolving every registered NancyModule constructs each one, only to read its
                    // type for the module registration.
                    return this.GetApplicationContainer().Resolve<IEnumerable<Nancy.NancyModule>>()
                        .Select(nm => new Nancy.Bootstrapper.ModuleRegistration(nm.GetType())).ToArray();
                }
            }

            protected override ILifetimeScope GetApplicationContainer()
            {
                // Returns whichever scope the static Container holds at the time of the call.
                return Container;
            }
        }
    }
}
