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
            Func<ReceiptViewModel> receipt = () => kiosk.Container.Resolve<INavigationService>().Stack.OfType<ReceiptViewModel>().Last();
            ScanOnto(cashRegister, "5900000000017");
            ScanOnto(cashRegister, "5900000000024");

            receipt().Pay();
            StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk).Cancel();
            WaitUntil(() => states.CurrentState.Type == ScoStateType.ReceiptIdle);
            ScanOnto(cashRegister, "5900000000017");
            receipt().Pay();
            var tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            tenders.OnItemSelected(tenders.Items.Cast<PaymentContentViewModel>().Single(t => t.PaymentId == "Cash"));

            WaitUntil(() => cashRegister.Receipt == null);
            Assert.Equal("paid", kiosk.CashRegister.ClosedReceipts.Last().Item1);
            Assert.Equal(349 + 499 + 349, kiosk.CashRegister.ClosedReceipts.Last().Item2["NativePaymentTotalValue"].ToObject<long>());
        }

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
