/*
 * Drives the engine's registered services against the fixture's cash register host. The
 * constructor builds a fresh Autofac container for each test and resets the host's lane by voiding
 * any transaction and logging out. Each test then logs in, publishes barcode or other events on
 * background threads, and polls with WaitFor until the lane state, receipt, recorded dialogs or
 * alerts match. The host is shared through the collection fixture, so its Version and PaperEnding
 * are reset in the constructor and changed only inside the test that needs them.
 */
using System;
using System.Linq;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.EventHandlers;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Tools;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Tests
{
    // The engine's own services, as its modules register them, with SelfCheckout.CashRegister.Integration's client on the stand-in
    // cash register; only the screens are replaced (RecordingDialogs, a main window without shell).
    [Collection("cash register")]
    public partial class EngineFlowTests : IDisposable
    {
        /// <summary>
        /// This is static, so every test instance reuses one emulator. The singleton ScaleHolder
        /// keeps whichever scale it was given, so the weighed-article test registers this one only
        /// when no scale is held.
        /// </summary>
        private static readonly Devices.ScaleEmulator CustomerScale = new Devices.ScaleEmulator();
        private readonly CashRegisterFixture fixture;
        private readonly IContainer container;
        /// <summary>
        /// Records which dialogs the engine shows and can answer them. It is registered as the
        /// IModalDialogService in place of real screens.
        /// </summary>
        private readonly RecordingDialogs dialogs = new RecordingDialogs();
        private readonly IScoStateService states;

        public EngineFlowTests(CashRegisterFixture fixture)
        {
            this.fixture = fixture;
            // The shared host keeps these values between tests, so they are reset here to the
            // defaults that most tests expect.
            fixture.Host.Version = "3.1.0.0";
            fixture.Host.PaperEnding = false;
            var resources = new ResManager();
            resources.AddString("The cash register {1} is older than {0}", "label.incorrectCashRegister", new System.Globalization.CultureInfo("en-US"));
            TranslationSource.ResManager = resources;
            TranslationSource.Instance.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            var builder = new ContainerBuilder();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(new Version(3, 0, 0, 0)).Named<Version>("MinimalCashRegisterVersionRequirement");
            builder.RegisterType<PaymentErrorViewModel>();
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            builder.RegisterModule<Services.ServicesModule>();
            builder.RegisterModule<EventHadlersModule>();
            builder.RegisterModule<AlertsModule>();
            builder.RegisterType<AfterTransactionStartedHelper>().SingleInstance();
            builder.RegisterType<BeforeEnterPaymentViewHelper>().SingleInstance();
            builder.RegisterType<PaymentProvider>().As<IPaymentProvider>().SingleInstance();
            builder.RegisterType<TaskExecutor>().As<ITaskExecutor>();
            builder.Register(c => new MainViewModel(null)).SingleInstance();
            builder.RegisterInstance(dialogs).As<IModalDialogService>();
            builder.RegisterModule<Measures.MeasuresModule>();
            container = builder.Build();

            var sco = container.Resolve<Communication.Interfaces.IScoService>();
            // Voiding any transaction and logging out first gives each test a closed lane,
            // whatever the previous test left on the shared host.
            sco.VoidTransaction(new VoidTransactionRequest());
            sco.LogOut(new LogoutRequest());
            states = container.Resolve<IScoStateService>();
            // The result is not kept. The resolve only makes the container build this registration
            // before any test scans.
            container.ResolveNamed<IObservable<bool>>("AddingArticle");
        }

        public void Dispose()
        {
            // Disposing the container releases its single instances; the host itself stays up for
            // the next test.
            container.Dispose();
        }

        private void LogInOnTheCashRegister()
        {
            container.Resolve<Communication.Interfaces.IScoService>().Login(new LoginRequest());
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, which is about ten seconds in all.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            // Checks the condition once more, so one that never holds fails the test instead of
            // passing silently.
            Assert.True(condition());
        }

        private void Scan(string code)
        {
            // Published on a background thread, so the caller must wait for its effects with
            // WaitFor.
            container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(code, ScannedPluInputMode.Scanner)));
        }

        [Fact]
        public void TheCashiersLoginOpensAndLogoutClosesTheLane()
        {
            LogInOnTheCashRegister();
            // A login on the cash register moves the lane to AwaitingCustomer, and the logout
            // below moves it back to Closed.
            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
            container.Resolve<Communication.Interfaces.IScoService>().LogOut(new LogoutRequest());
            WaitFor(() => states.CurrentState.Type == ScoStateType.Closed);
        }

        [Fact]
        public void AScannedArticleOpensTheReceiptAndAnUnknownCodeIsRefused()
        {
            LogInOnTheCashRegister();
            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);

            Scan("5900000000024");
            var cashRegister = container.Resolve<LorleRelRegisterService>();
            // Receipt is null until the first article opens it, hence the null-conditional access.
            WaitFor(() => cashRegister.Receipt?.Positions.Count == 1 && states.CurrentState.Type == ScoStateType.ReceiptIdle);
            Assert.Equal("Bread", cashRegister.Receipt.Positions[0].Article.ArticleName);

            Scan("404");
            // An unknown code shows the ItemNotFound message and leaves the receipt with its
            // single position.
            WaitFor(() => dialogs.Shown.Contains("ScoMessage.ItemNotFound"));
            Assert.Single(cashRegister.Receipt.Positions);
        }

        [Fact]
        public void AnOldCashRegisterIsReportedAndPaperEndingRaisesItsAlert()
        {
            fixture.Host.Version = "2.9.0.0";
            fixture.Host.PaperEnding = true;
            LogInOnTheCashRegister();
            var alerts = container.Resolve<IAlertService>();
            WaitFor(() => alerts.ActiveAlerts.Any(a => a.Type == "PaperEnding"));
            WaitFor(() => dialogs.Shown.Any(s => s.Contains("2.9.0.0")));

            fixture.Host.PaperEnding = false;
            WaitFor(() => !alerts.ActiveAlerts.Any());
        }
        /// <summary>
        /// Logs in, then scans the codes one at a time. After each scan it waits for i + 1
        /// positions and the ReceiptIdle state, so two codes end with two positions in scan order.
        /// </summary>
        private LorleRelRegisterService OpenReceiptWith(params string[] codes)
        {
            LogInOnTheCashRegister();
            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
            var cashRegister = container.Resolve<LorleRelRegisterService>();
            for (int i = 0; i < codes.Length; i++)
            {
                Scan(codes[i]);
                WaitFor(() => cashRegister.Receipt?.Positions.Count == i + 1 && states.CurrentState.Type == ScoStateType.ReceiptIdle);
            }
            return cashRegister;
        }

        [Fact]
        public void VoidsAPosition()
        {
            var cashRegister = OpenReceiptWith("5900000000017", "5900000000024");

            // Voiding position 0, the first code scanned, must leave only the second code's
            // article, Bread.
            container.Resolve<IArticlesService>().VoidReceiptPosition(VoidRequester.Customer, cashRegister.Receipt.Positions[0]).Wait();
            WaitFor(() => cashRegister.Receipt.Positions.Single().Article.ArticleName == "Bread");
        }

        [Fact]
        public void AddsBoardingPassAndDocumentAndTakesTheNip()
        {
            var cashRegister = OpenReceiptWith("5900000000024");
            var articles = container.Resolve<IArticlesService>();

            // The boarding pass and the scanned document each add one position, which brings the
            // receipt with its bread to 3.
            Assert.True(articles.AddBoardingPass("LO1", "WAW", "BP-9").Result);
            var events = container.Resolve<IEventAggregator>();
            var document = new Events.DocumentScannedEvent("5900000000079");
            events.PublishOnBackgroundThread(document);
            WaitFor(() => cashRegister.Receipt.Positions.Count == 3);

            events.PublishOnBackgroundThread(new Events.TransformReceiptNipEvent());
            // The NIP event must turn the receipt into a standard receipt with a NIP.
            WaitFor(() => cashRegister.Receipt.IsStandardReceiptWithNip);
        }
        [Fact]
        public void PaidBagsAreAddedInTheQuantityTheCustomerChose()
        {
            var cashRegister = OpenReceiptWith("5900000000024");
            // The barcode is set on the process-wide configuration singleton, so it stays set for
            // the tests that run after this one.
            Core.Types.Singleton<Interfaces.Configurations.ApplicationConfiguration>.Instance.PaidBags.PaidBagBarcode = "5900000000062";

            container.Resolve<IPaidBagsService>().AddPaidBagsToReceipt(3).Wait();

            // Three bags are expected as a quantity of 3000, the same thousandths of a unit in
            // which the weighed article below has 750.
            WaitFor(() => cashRegister.Receipt.Positions.Last() is var bags && bags.Article.ArticleName == "Paid bag" && bags.Quantity == 3000);
        }
        [Fact]
        public void AWeighedArticleIsSoldByTheCustomerScalesWeight()
        {
            var holder = Core.Types.Singleton<Devices.ScaleHolder>.Instance;
            // The holder is a process-wide singleton, so the emulator is registered only when no
            // scale is held yet.
            if (!holder.HasScale())
            {
                holder.RegisterScale(CustomerScale);
            }
            var cashRegister = OpenReceiptWith("5900000000024");

            TransactionArticleAddedScoStateTransitionTrigger added = null;
            // Keeps the last article-added trigger seen. Other transitions leave the captured
            // value unchanged through ??.
            states.AsObservable().Subscribe(change => added = change.TransitionTrigger as TransactionArticleAddedScoStateTransitionTrigger ?? added);
            // Sets the scale to exactly 750 by adding the difference to whatever weight the static
            // emulator still carries. For example, 200 already present adds 550.
            CustomerScale.IncrementWeight(750 - CustomerScale.GetWeight());
            Scan("5900000000048");

            WaitFor(() => cashRegister.Receipt.Positions.Count == 2);
            Assert.Equal(750, cashRegister.Receipt.Positions[1].Quantity);
            // the bagging scale checks the weighed 750 g, not a weight per (int)0.750 = 0 pieces
            WaitFor(() => added?.WeighedArticleData?.CollectedWeight == 750);
        }

        [Fact]
        public void AVoidOfNoPositionKeepsTheReceiptAndAFailedVoidLeavesTheCashRegisterFree()
        {
            var cashRegister = OpenReceiptWith("5900000000024");

            // A filter that matches no position voids nothing, so the receipt keeps its bread.
            cashRegister.VoidEntries(new VoidEntriesRequest { Filter = position => false });
            Assert.Equal("Bread", cashRegister.Receipt?.Positions.Single().Article.ArticleName);

            // This void must throw, and the NFC request after it must not come back ScoBusy, which
            // shows that the failed void did not leave the cash register busy.
            Assert.ThrowsAny<Exception>(() => cashRegister.VoidEntry(new VoidEntryRequest { PositionNumber = 1 }));
            Assert.NotEqual(global::SelfCheckout.CashRegister.Responses.ErrorType.ScoBusy, cashRegister.GetNfcCardData(new GetNfcCardDataRequest()).ErrorType);
        }

        [Fact]
        public void ACashRegisterMessageWithAnEscapedSpaceIsShown()
        {
            string shown = null;
            // Replaces the screen handler so it captures the message text and answers Ok at once.
            dialogs.Screens = (screen, configuration) =>
            {
                shown = ((MessageConfiguration)configuration).Message;
                return System.Threading.Tasks.Task.FromResult<object>((global::SelfCheckout.CashRegister.Entities.BasicOption?)global::SelfCheckout.CashRegister.Entities.BasicOption.Ok);
            };

            var message = new global::SelfCheckout.CashRegister.Messages.PosMessage { Message = @"Scan\sthe\sreceipt", Recipient = global::SelfCheckout.CashRegister.Messages.Recipient.Customer };
            // The wait is bounded at 10 seconds, so a message that never completes fails the test
            // instead of hanging it. The \s escapes must reach the screen as spaces.
            Assert.True(container.Resolve<Services.PosMessageService>().ShowMessage(message).Wait(10000));
            Assert.Equal("Scan the receipt", shown);
        }
    }
}
