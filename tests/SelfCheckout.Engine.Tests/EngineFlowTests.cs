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
    // The engine's own services, as its modules register them, with 038's client on the stand-in
    // cash register; only the screens are replaced (RecordingDialogs, a main window without shell).
    [Collection("cash register")]
    public class EngineFlowTests : IDisposable
    {
        private readonly CashRegisterFixture fixture;
        private readonly IContainer container;
        private readonly RecordingDialogs dialogs = new RecordingDialogs();
        private readonly IScoStateService states;

        public EngineFlowTests(CashRegisterFixture fixture)
        {
            this.fixture = fixture;
            fixture.Host.Version = "3.1.0.0";
            fixture.Host.PaperEnding = false;
            if (TranslationSource.ResManager == null)
            {
                TranslationSource.ResManager = new ResManager();
            }

            var builder = new ContainerBuilder();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(new Version(3, 0, 0, 0)).Named<Version>("MinimalCashRegisterVersionRequirement");
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            builder.RegisterModule<Services.ServicesModule>();
            builder.RegisterModule<EventHadlersModule>();
            builder.RegisterModule<AlertsModule>();
            builder.RegisterType<AfterTransactionStartedHelper>().SingleInstance();
            builder.RegisterType<PaymentProvider>().As<IPaymentProvider>().SingleInstance();
            builder.RegisterType<TaskExecutor>().As<ITaskExecutor>();
            builder.Register(c => new MainViewModel(null)).SingleInstance();
            builder.RegisterInstance(dialogs).As<IModalDialogService>();
            container = builder.Build();

            states = container.Resolve<IScoStateService>();
            container.ResolveNamed<IObservable<bool>>("AddingArticle");
        }

        public void Dispose()
        {
            container.Dispose();
        }

        private void LogInOnTheCashRegister()
        {
            container.Resolve<Communication.Interfaces.IScoService>().Login(new LoginRequest());
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        private void Scan(string code)
        {
            container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(code, ScannedPluInputMode.Scanner)));
        }

        [Fact]
        public void TheCashiersLoginOpensAndLogoutClosesTheLane()
        {
            LogInOnTheCashRegister();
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
            WaitFor(() => cashRegister.Receipt?.Positions.Count == 1 && states.CurrentState.Type == ScoStateType.ReceiptIdle);
            Assert.Equal("Bread", cashRegister.Receipt.Positions[0].Article.ArticleName);

            Scan("404");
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
    }
}
