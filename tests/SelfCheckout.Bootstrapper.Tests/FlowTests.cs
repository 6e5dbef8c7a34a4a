using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Core.Resources;
using Newtonsoft.Json;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>The kiosk's jobs that its shipped files switch on.</summary>
    [Collection("kiosk")]
    public class FlowTests
    {
        private readonly Kiosk kiosk;

        public FlowTests(Kiosk kiosk)
        {
            this.kiosk = kiosk;
        }

        [Fact]
        public void TheCashRegistersBannerIsShownToTheCustomer()
        {
            var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{kiosk.ListenerPort}/"), Timeout = TimeSpan.FromSeconds(20) };
            string banner = "Promocja " + Guid.NewGuid();
            http.PostAsync("showBannerInfo", new StringContent(JsonConvert.SerializeObject(new { Message = banner, MessageGuid = Guid.NewGuid().ToString() }), Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();

            StartTests.Active<MessageViewModel>(kiosk, m => m.Message == banner).Ok();
        }

        [Fact]
        public void TheAttendantsBarcodeOpensTheAttendantLogin()
        {
            StartTests.Scan(kiosk, "ATTENDANT-0001");

            StartTests.Active<LoginPasswordAuthViewModel>(kiosk).CancelVerify();
        }

        [Fact]
        public void TwoScannedArticlesAreListedOnTheReceipt()
        {
            StartTests.LogIn(kiosk);
            // The receipt screen, under the security scale's panel when that asks for the bagging area.
            Func<ReceiptViewModel> receipt = () => kiosk.Container.Resolve<INavigationService>().Stack.OfType<ReceiptViewModel>().LastOrDefault();
            foreach (string code in new[] { "5900000000017", "5900000000024" })
            {
                StartTests.Scan(kiosk, code);
                for (int i = 0; i < 100 && receipt()?.LastPosition?.ReceiptPosition.Plu != code; i++)
                {
                    Thread.Sleep(100);
                }
            }
            var listed = receipt().Positions.Select(p => p.ReceiptPosition.Plu).ToList();
            Assert.Equal(new[] { "5900000000017", "5900000000024" }, listed.Skip(listed.Count - 2));
        }

        [Fact]
        public void ACustomerWhoBacksOutOfPaymentScansAgainAndPaysWithCash()
        {
            var states = StartTests.LogIn(kiosk);
            // The shipped Repositories.xml's cash tender (the kiosk's start leaves the payments unregistered).
            ((PaymentProvider)kiosk.Container.Resolve<IPaymentProvider>()).Register(new Payment("Cash", PaymentType.Code.Cash, new NonTranslatableString("Cash"),
                new NonTranslatableString("Cash"), null, false, false, new AddPaymentByTenderTypeStrategy("cash"), new List<string>()));
            var cashRegister = kiosk.Container.Resolve<LorleRelRegisterService>();
            ScanOnto(cashRegister, "5900000000017");
            ScanOnto(cashRegister, "5900000000024");

            Press(() => Receipt.Pay());
            var tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Settled(states, ScoStateType.ReceiptPayment);
            Press(tenders.Cancel);
            Settled(states, ScoStateType.ReceiptIdle);
            ScanOnto(cashRegister, "5900000000017");
            Press(() => Receipt.Pay());
            tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Press(() => tenders.OnItemSelected(tenders.Items.Cast<PaymentContentViewModel>().Single(t => t.PaymentId == "Cash")));

            WaitUntil(() => cashRegister.Receipt == null);
            Assert.Equal("paid", kiosk.CashRegister.ClosedReceipts.Last().Item1);
        }

        [Fact]
        public void AnAttendantWhoClosedThePanelLogsInAgainAndIdlenessVoidsTheAbandonedReceipt()
        {
            var states = StartTests.LogIn(kiosk);
            var cashRegister = kiosk.Container.Resolve<LorleRelRegisterService>();
            ScanOnto(cashRegister, "5900000000024");
            Press(OpenAttendantPanel().Close);
            StartTests.Scan(kiosk, AttendantBarcode);
            Press(StartTests.Active<LoginPasswordAuthViewModel>(kiosk).CancelVerify);

            // The customer leaves on the tender screen; the idleness detector, which skips idleness while an attendant is
            // verified, raises its alert from its timer's thread.
            Assert.False(kiosk.Container.Resolve<IAttendantService>().IsAttendantVerified("LocalRequest"));
            Press(() => Receipt.Pay());
            StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Settled(states, ScoStateType.ReceiptPayment);
            System.Threading.Tasks.Task.Run(() => kiosk.Container.Resolve<IAlertService>().Invoke(new Alert("MachineIdle", new NonTranslatableString("idle"), DateTime.Now)));
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question1").No);
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question2").Yes);
            StartTests.Active<AwaitingForAttendantViewModel>(kiosk);
            StartTests.Scan(kiosk, AttendantBarcode);
            var login = StartTests.Active<LoginPasswordAuthViewModel>(kiosk);
            Press(() => login.ExternalOnSelected("admin", "1234"));
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.attendantQuestion").Yes);

            WaitUntil(() => cashRegister.Receipt == null);
            Assert.Equal("voided", kiosk.CashRegister.ClosedReceipts.Last().Item1);
            // The attendant takes the abandoned goods off the bagging area; the lane waits for the next customer.
            var baggingArea = global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"];
            ((Devices.Interfaces.Scales.IScaleManipulator)baggingArea).IncrementWeight(-((Devices.Interfaces.Scales.ISecurityScale)baggingArea).GetWeight());
            Settled(states, ScoStateType.AwaitingCustomer);
        }

        [Fact]
        public void EachAttendantPanelTabIsShownOnce()
        {
            var panel = OpenAttendantPanel();
            var tabs = panel.Items.Select(tab => tab.GetType().Name).ToList();
            Press(panel.Close);

            Assert.Equal(new[] { "SecurityScaleAttendantPanelPluginViewModel", "AttendantReceiptPanelViewModel", "AttendantWorkstationPanelViewModel" }, tabs);
        }

        private static string AttendantBarcode => ((Core.Configuration.ValueNode)Core.Configuration.Config.Root["AttendantBarcode"]).GetString();

        private ReceiptViewModel Receipt => kiosk.Container.Resolve<INavigationService>().Stack.OfType<ReceiptViewModel>().Last();

        /// <summary>The attendant's card scanned and the stand-in cash register's admin logged in: the attendant's panel.</summary>
        private AttendantPanelViewModel OpenAttendantPanel()
        {
            StartTests.Scan(kiosk, AttendantBarcode);
            var login = StartTests.Active<LoginPasswordAuthViewModel>(kiosk);
            Press(() => login.ExternalOnSelected("admin", "1234"));
            return StartTests.Active<AttendantPanelViewModel>(kiosk);
        }

        /// <summary>A button pressed on the UI thread: what it begins there runs after it, as WPF's dispatcher runs it.</summary>
        private static void Press(System.Action press) => Engine.Views.DispatcherExecute.EnsureOnDispatcher(press);

        /// <summary>Waits until the lane is in the state and past its transition (what the transition shows is shown).</summary>
        private static void Settled(IScoStateService states, ScoStateType type) =>
            WaitUntil(() => states.CurrentState.Type == type && states.CurrentState.ActivityPhase == ScoStateActivityPhase.Executing);

        /// <summary>Scans an article and waits until the cash register has added it to the receipt.</summary>
        private void ScanOnto(LorleRelRegisterService cashRegister, string code)
        {
            int count = cashRegister.Receipt?.Positions.Count ?? 0;
            StartTests.Scan(kiosk, code);
            WaitUntil(() => cashRegister.Receipt?.Positions.Count == count + 1);
        }

        private static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }
    }
}
