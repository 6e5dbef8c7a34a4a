/*
 * Runs attendant commands and notifications end to end and checks their effects on the cash
 * register host, the SCO state service and the recorders. The constructor prepares the shared
 * fixture's host, translations and the application configuration singleton, and builds the
 * container. It then voids any transaction and logs out through the SCO service, so each test
 * begins from the same register state. Tests open the lane with OpenLineCommand, scan by
 * publishing BarcodeEnteredEvents, and poll with WaitFor, because the register and state service
 * answer on other threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Core.Configuration;
using Core.Resources;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Devices.Interfaces.Pagers;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Tools.Wpf;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Tests
{
    // The attendant side as EngineModule joins it (with the kiosk tests' Mono swaps), on the stand-in cash register;
    // screens, navigation, the number pad and the lane light are replaced by recorders.
    [Collection("cash register")]
    public partial class AttendantTests : IDisposable
    {
        private readonly CashRegisterFixture fixture;
        private readonly IContainer container;
        private readonly RecordingDialogs dialogs = new RecordingDialogs();
        private readonly Navigation navigation = new Navigation();
        private readonly NumberPad numbers = new NumberPad();
        private readonly RecordingBeam beam = new RecordingBeam();
        private readonly IScoStateService states;

        public AttendantTests(CashRegisterFixture fixture)
        {
            this.fixture = fixture;
            fixture.Host.Version = "3.1.0.0";
            fixture.Host.PaperEnding = false;
            TranslationSource.ResManager = new ResManager();
            // Gives label.cashierNotFound its en-US text, so the refused login can be matched on
            // Cashier not found.
            TranslationSource.ResManager.AddString("Cashier not found", "label.cashierNotFound", new System.Globalization.CultureInfo("en-US"));
            TranslationSource.Instance.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            var configuration = Singleton<ApplicationConfiguration>.Instance;
            // CustomerTransaction scope here; the open-line test builds its own
            // AssistedModeService with CashierShift instead.
            configuration.AssistedMode.OperatingScope = AssistedModeConfiguration.OperatingScopeType.CustomerTransaction;
            // The light test expects green_on while the lane awaits a customer, red_blinking on an
            // age alert, and default when no mapping applies, as while a receipt is idle.
            configuration.Lights.AppStateLightPatternMappings = new List<AppStateLightPatternMapping>
            {
                new AppStateLightPatternMapping { AppState = "AgeVerification", Priority = 0, LightPattern = "red_blinking" },
                new AppStateLightPatternMapping { AppState = "IsOpen", Priority = 1, LightPattern = "green_on" },
                new AppStateLightPatternMapping { AppState = "IsClosed", Priority = 2, LightPattern = "closed" }
            };

            var builder = new ContainerBuilder();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(new Version(3, 0, 0, 0)).Named<Version>("MinimalCashRegisterVersionRequirement");
            // In Autofac a later registration wins, so the recorders registered after this are the
            // dialogs, navigation, number pad and beam the engine gets.
            global::SelfCheckout.Bootstrapper.Tests.EngineOnMono.Register(builder);
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            builder.RegisterType<Payments.PaymentProvider>().As<IPaymentProvider>().SingleInstance();
            builder.RegisterInstance(dialogs).As<IModalDialogService>();
            builder.RegisterInstance(navigation).As<INavigationService>();
            builder.RegisterInstance(numbers).As<IProvideValueService>();
            builder.RegisterInstance(beam).As<IBeam>();
            container = global::SelfCheckout.Bootstrapper.Tests.EngineOnMono.Build(builder);

            var sco = container.Resolve<Communication.Interfaces.IScoService>();
            // The fixture's register is shared by the collection, so a receipt or login left by an
            // earlier test is cleared first.
            sco.VoidTransaction(new VoidTransactionRequest());
            sco.LogOut(new LogoutRequest());
            states = container.Resolve<IScoStateService>();
            container.ResolveNamed<IObservable<bool>>("AddingArticle");
        }

        public void Dispose()
        {
            // Only this test's services end here; the fixture stays for the next test.
            container.Dispose();
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times, 100 ms apart (about 10 s), then checks the condition once
            // more so a timeout fails the test.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Picks the one registered command of type T; Single throws if there are none or several.
        /// </summary>
        private T Command<T>() where T : AttendantCommand => container.Resolve<IEnumerable<AttendantCommand>>().OfType<T>().Single();

        /// <summary>
        /// A fresh admin on each access, passed in the contexts of commands that need an attendant.
        /// </summary>
        private static AttendantInformation Attendant => new AttendantInformation { Username = "admin" };

        private LorleRelRegisterService OpenLaneAndReceipt(params string[] codes)
        {
            // Opening finishes later; the lane counts as open once the state is AwaitingCustomer.
            Command<OpenLineCommand>().Execute(null);
            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
            foreach (string code in codes)
            {
                Scan(code);
            }
            return container.Resolve<LorleRelRegisterService>();
        }

        private void Scan(string code)
        {
            var cashRegister = container.Resolve<LorleRelRegisterService>();
            // No receipt counts as zero positions, so the first scan waits for one.
            int count = cashRegister.Receipt?.Positions.Count ?? 0;
            container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(code, ScannedPluInputMode.Scanner)));
            // Waits for one more position and ReceiptIdle together, so the next scan does not
            // start while the register is still busy.
            WaitFor(() => cashRegister.Receipt?.Positions.Count == count + 1 && states.CurrentState.Type == ScoStateType.ReceiptIdle);
        }

        [Fact]
        public void TheLaneLightFollowsTheStateAndAlertsReachThePagers()
        {
            var pager = new RecordingPager();
            // PagerManager is a process-wide singleton; the pager is unregistered at the end so
            // later tests' alerts do not reach it.
            Singleton<PagerManager>.Instance.RegisterPager(pager);
            foreach (var item in container.Resolve<IEnumerable<IApplicationStartupItem>>())
            {
                // Runs every startup item as it would run after the main window shows; the light
                // patterns recorded below come from these items.
                item.AfterMainWindow(null);
            }
            var lights = new List<string>();
            // Records each new pattern name in order.
            container.Resolve<IObservable<BeamPatternChange>>().Subscribe(c => lights.Add(c.NewPattern.Name));

            OpenLaneAndReceipt();
            // A lane awaiting a customer maps to green_on, and the beam must show green on.
            WaitFor(() => lights.LastOrDefault() == "green_on" && beam.On.Contains(BeamColor.Green));
            Scan("5900000000031");
            // After a scan no mapping applies, and the pattern falls back to default.
            WaitFor(() => lights.Last() == "default");

            var alerts = container.Resolve<IAlertService>();
            var revoker = alerts.Invoke(new Alert("AgeConfirmationRequired", MultiLangStringFactory.Create("label.ageVerification"), DateTime.Now));
            // The age alert switches to red_blinking: red blinks and green is no longer on.
            WaitFor(() => lights.Last() == "red_blinking" && beam.Blinking.Contains(BeamColor.Red) && !beam.On.Contains(BeamColor.Green));
            Assert.Equal("AgeConfirmationRequired", pager.Alerts.Single().Type);

            // Revoking removes the alert, and the light returns to default.
            revoker.Revoke();
            Assert.Empty(alerts.ActiveAlerts);
            WaitFor(() => lights.Last() == "default");
            Singleton<PagerManager>.Instance.UnRegisterPager(pager);
        }

        [Fact]
        public void TheAttendantLogsInWithLoginAndPasswordOrAnIdAndAWrongPasswordIsRefused()
        {
            var screen = new TaskCompletionSource<LoginPasswordAuthViewModel>();
            var factories = container.Resolve<IEnumerable<IInputScreenFactory>>().ToDictionary(f => f.ScreenId);
            // Plays the modal dialog. It builds the screen for the requested id through its
            // factory, hands it to the test, and returns whatever the screen completes with.
            dialogs.Screens = async (id, configuration) =>
            {
                var login = (LoginPasswordAuthViewModel)factories[id].Create(configuration);
                screen.SetResult(login);
                return await login.TaskCompletionSource.Task;
            };
            var verification = container.Resolve<IAttendantVerificationService>();
            var details = new VerificationDetails { AccessRight = AccessRightIds.VoidEntryScoRight };

            // Verify finishes later and waits on the screen, while the test types credentials into
            // it from this thread.
            var session = verification.Verify(details, container.Resolve<IAttendantCredentialsProviderFactory>(), CancellationToken.None);
            screen.Task.Result.ExternalOnSelected("cashier", "wrong");
            Assert.Equal("Cashier not found", screen.Task.Result.Message);
            // A wrong password shows the message and leaves the session waiting for another try.
            Assert.False(session.IsCompleted);
            screen.Task.Result.ExternalOnSelected("cashier", "1111");
            // The right pair completes the session as cashier, holding the void-entry right.
            Assert.Equal("cashier", session.Result.AttendantInformation.Username);
            Assert.True(session.Result.HasRightTo(AccessRightIds.VoidEntryScoRight));

            // This screen allows ID scanning and accepts any input, so a scanned code alone
            // completes it.
            var byId = (LoginPasswordAuthViewModel)factories["LoginPasswordAuth"].Create(new LoginPasswordAuthConfiguration.Builder()
                .WithIdScanningAllowed().WithValidator(new AcceptAll()).Build());
            byId.Handle(new BarcodeEnteredEvent(new Barcode("CARD-ADMIN", ScannedPluInputMode.Scanner)), null, null);
            // The scanned code comes back as the identification in the result's second item.
            Assert.Equal("CARD-ADMIN", byId.TaskCompletionSource.Task.Result.Item2.IdentificationInfo);
        }

        [Fact]
        public void TheWorkstationCommandsOpenCloseAndBlockTheLaneAndRunCashOperations()
        {
            OpenLaneAndReceipt();
            // Open-line cannot run on a lane that is already open.
            Assert.False(Command<OpenLineCommand>().CanExecute(null));

            Command<CashDepositCommand>().Execute(null);
            Command<CashWithdrawalCommand>().Execute(null);
            Command<UserTrainingCommand>().Execute(null);
            // The cash and training commands reach the host as verbs, polled because they arrive
            // later.
            WaitFor(() => fixture.Host.Verbs.Contains("execute/cash-deposit") && fixture.Host.Verbs.Contains("execute/cash-withdrawal")
                          && fixture.Host.Verbs.Contains("specialOperation/userTraining"));

            var block = Command<BlockScoCommand>();
            // Block toggles: the first run locks the lane and shows ScoLockedViewModel, the second
            // unlocks it.
            block.Execute(null);
            Assert.Equal(ScoStateWorkstationMode.Locked, states.CurrentState.WorkstationMode);
            Assert.IsType<ScoLockedViewModel>(navigation.CurrentItem);
            block.Execute(null);
            Assert.Equal(ScoStateWorkstationMode.Unlocked, states.CurrentState.WorkstationMode);

            Command<CloseLineCommand>().Execute(new CloseLineCommand.Context(Attendant));
            WaitFor(() => states.CurrentState.Type == ScoStateType.Closed);
            // Closing the line leaves no user logged in at the host.
            Assert.Null(fixture.Host.LoggedUser);

            // Built by hand with CashierShift scope, unlike the CustomerTransaction scope in the
            // configuration.
            var shift = new Services.AttendantServices.AssistedModeService(
                new AssistedModeConfiguration { OperatingScope = AssistedModeConfiguration.OperatingScopeType.CashierShift }, states);
            var openAssisted = new OpenLineInAssistedModeCommand(new ViewModels.Tools.DummyTaskExecutor(), container.Resolve<IAttendantService>(), shift, states,
                container.Resolve<LorleRelRegisterService>());
            Assert.True(openAssisted.CanExecute(null));
            // Opening in assisted mode turns attended mode on and brings the lane to
            // AwaitingCustomer.
            openAssisted.Execute(new OpenLineInAssistedModeCommand.Context(Attendant));
            Assert.True(states.IsAttendedModeEnabled(out _));
            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
        }

        [Fact]
        public void TheReceiptCommandsChangeVoidVerifyAndAssistTheTransaction()
        {
            // Three scans give positions 0, 1 and 2.
            var cashRegister = OpenLaneAndReceipt("5900000000017", "5900000000031", "5900000000024");

            // The number pad answers 150 as the new price of position 2, the third item scanned.
            numbers.Answers.Enqueue(150);
            Command<ChangePriceCommand>().Execute(new ChangePriceCommand.Context(Attendant, 2));
            WaitFor(() => cashRegister.Receipt.Positions[2].PositionValue == 150);

            // Voiding position 0 leaves two positions.
            Command<VoidEntryCommand>().Execute(new VoidEntryCommand.Context(Attendant, 0));
            WaitFor(() => cashRegister.Receipt.Positions.Count == 2);

            // An age alert is raised first; after the command, the register marks the customer as
            // an adult.
            container.Resolve<IAlertService>().Invoke(new Alert("AgeConfirmationRequired", MultiLangStringFactory.Create("label.ageVerification"), DateTime.Now));
            Command<AgeVerificationCommand>().Execute(null);
            WaitFor(() => cashRegister.IsAnAdult == true);

            var assist = Command<AssistModeCommand>();
            Assert.True(assist.CanExecute(null));
            assist.Execute(null);
            // Assist mode turns attended mode on before the command returns.
            Assert.True(states.IsAttendedModeEnabled(out _));

            // The pad's 3 is taken as the quantity for the next items.
            numbers.Answers.Enqueue(3);
            Command<AddMultipleItemsCommand>().Execute(null);
            WaitFor(() => container.Resolve<IAddMultipleArticlesService>().IsCustomQuantitySet());

            // The document screen is caught by the navigation recorder; entering a PLU there adds
            // a third position.
            Command<ScanDocumentCommand>().Execute(null);
            ((DocumentPluInputViewModel)navigation.CurrentItem).EnterPlu("5900000000079");
            WaitFor(() => cashRegister.Receipt.Positions.Count == 3);

            Command<VoidTransactionCommand>().Execute(new VoidTransactionCommand.Context(Attendant));
            // Voiding the transaction clears the receipt and returns the lane to AwaitingCustomer.
            WaitFor(() => cashRegister.Receipt == null && states.CurrentState.Type == ScoStateType.AwaitingCustomer);
        }

        /// <summary>
        /// Accepts every input and gives no error message.
        /// </summary>
        private class AcceptAll : ViewModels.Interfaces.IInputHostViewValidator
        {
            public bool Validate(object input, out IMultiLangString errorMessage) { errorMessage = null; return true; }
        }

        /// <summary>
        /// Keeps the current state per colour: false means on, true means blinking, and no entry
        /// means off. Turning off removes only the entry for the colour passed.
        /// </summary>
        private class RecordingBeam : IBeam
        {
            public readonly ConcurrentDictionary<BeamColor, bool> Colors = new ConcurrentDictionary<BeamColor, bool>();
            public IEnumerable<BeamColor> On => Colors.Where(c => !c.Value).Select(c => c.Key);
            public IEnumerable<BeamColor> Blinking => Colors.Where(c => c.Value).Select(c => c.Key);
            public void TurnOn(BeamColor beamColor) => Colors[beamColor] = false;
            public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds) => Colors[beamColor] = true;
            public void TurnOff(BeamColor beamColor) => Colors.TryRemove(beamColor, out _);
            public void Init(Node node) { }
            public void Dispose() { }
        }

        /// <summary>
        /// Records every alert it is notified of, in order.
        /// </summary>
        private class RecordingPager : IPager
        {
            public readonly List<Alert> Alerts = new List<Alert>();
            public void Notify(Alert alert) => Alerts.Add(alert);
            public void Init(Node node) { }
            public void Dispose() { }
        }

        /// <summary>
        /// Answers GetInt from the queue in order, and with null once the queue is empty.
        /// GetQuantity draws from the same queue, and GetBool answers true.
        /// </summary>
        private class NumberPad : IProvideValueService
        {
            public readonly ConcurrentQueue<int> Answers = new ConcurrentQueue<int>();
            public Task<int?> GetInt(string message, InputValueType valueType, object context = null, int? initialValue = null, int maxValue = int.MaxValue)
                => Task.FromResult(Answers.TryDequeue(out int value) ? value : (int?)null);
            public Task<int?> GetQuantity(Article article) => GetInt(null, InputValueType.QuantityWithoutDecimalPart);
            public Task<bool> GetBool(string message) => Task.FromResult(true);
        }

        /// <summary>
        /// Holds one current screen. Navigating by name ignores the name and shows Next, and the
        /// stack is just the current screen.
        /// </summary>
        private class Navigation : INavigationService
        {
            public IScreen Next { get; set; }
            public IScreen CurrentItem { get; private set; }
            public IReadOnlyList<IScreen> Stack => new[] { CurrentItem };
            public event NotifyCollectionChangedEventHandler StackChanged;
            public void NavigateTo(IScreen screen) => CurrentItem = screen;
            public IScreen NavigateTo(string namedScreen) { NavigateTo(Next); return Next; }
            public void Clear() => CurrentItem = null;
            public bool Contains(IScreen screen) => CurrentItem == screen;
        }

        [Fact]
        public void APulsingLightPatternStartedAgainDrivesEachBeamWithOneLoop()
        {
            // A 50 ms pulse on red; the 600 ms wait gives each running loop time for several
            // pulses.
            var pattern = new AttendantNotification.Patterns.BeamPattern(new LightPattern { Name = "pulse", PulseInMilliseconds = 50, Lights = { new Light { Color = "Red" } } });
            var first = new PulsedBeam();
            var second = new PulsedBeam();
            // Started, stopped and started again on the first beam, then started on the second
            // while the first is still running.
            pattern.Start(first);
            pattern.Stop();
            pattern.Start(first);
            pattern.Start(second);
            Thread.Sleep(600);
            pattern.Stop();

            // each loop keeps its pool thread: the stopped loop has ended, the restarted one pulses each beam
            Assert.Single(first.TurnOnsByThread.Values.Where(n => n > 1));
            Assert.Single(second.TurnOnsByThread.Values.Where(n => n > 1));
        }

        /// <summary>
        /// Counts TurnOn calls per managed thread, so pulses from different loops can be told
        /// apart.
        /// </summary>
        private class PulsedBeam : IBeam
        {
            public readonly ConcurrentDictionary<int, int> TurnOnsByThread = new ConcurrentDictionary<int, int>();
            public void TurnOn(BeamColor beamColor) => TurnOnsByThread.AddOrUpdate(Thread.CurrentThread.ManagedThreadId, 1, (_, n) => n + 1);
            public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds) { }
            public void TurnOff(BeamColor beamColor) { }
            public void Init(Node node) { }
            public void Dispose() { }
        }
    }
}
