using System;
using System.Net.Http;
using System.Text;
using Autofac;
using Caliburn.Micro;
using Newtonsoft.Json;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Engine.Interfaces.Events;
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
            kiosk.Container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode("ATTENDANT-0001", ScannedPluInputMode.Scanner)));

            StartTests.Active<LoginPasswordAuthViewModel>(kiosk);
        }
    }
}
