using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Newtonsoft.Json;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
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
        public void AQuestionOffersOnlyYesAndNo()
        {
            var answer = kiosk.Container.Resolve<IModalDialogService>().ShowYesNoDialog(MessageText.Resource("label.idleness.question1"), Recipient.Customer);
            var question = StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question1");

            Assert.Equal(new[] { true, true, false, false, false }, new[] { question.CanYes, question.CanNo, question.CanOk, question.CanCancel, question.CanBack });
            question.No();
            Assert.True(answer.Wait(5000));
            Assert.Equal(ConfirmResult.Canceled, answer.Result);
        }
    }
}
