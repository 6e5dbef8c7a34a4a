using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using Xunit;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>SelfCheckout.SecurityScale on SelfCheckout.GarvoTix: its states and light pole driven by the security-scale service stand-in.</summary>
    public class GarvoTixTests
    {
        [Fact]
        public void TheGarvoTixPluginChecksItemsAndWeightChangesWithTheServiceAndLightsItsPole()
        {
            using (var kiosk = new Kiosk(garvoTix: true))
            {
                Assert.True(Lit(kiosk, 4, 0));
                new System.Net.WebClient().DownloadString(kiosk.Scoaad.Url + "StoreWeight/5900000000048/410/1");
                kiosk.CashRegister.Values["Receipt"] = Receipt.Of(Receipt.Position("5900000000048", 1000, SecurityScaleTests.Food()));
                kiosk.Strategy.OnTransactionOpened(SecurityScaleTests.Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                Assert.Equal("UnexpectedWeightChangeMonitoringState", kiosk.State);
                lock (kiosk.Scoaad.Requests) Assert.Contains("StartTransaction", kiosk.Scoaad.Requests);

                var beans = new List<ReceiptPosition> { Receipt.Position("5900000000048", 1000, SecurityScaleTests.Food()) };
                kiosk.Strategy.OnAddArticle(SecurityScaleTests.Guard(), new TransactionArticleAddedScoStateTransitionTrigger(beans, PluInputMode.Scanner));
                Assert.Equal("CheckItemMonitoringState", kiosk.State);
                Assert.True(Lit(kiosk, 1, 1)); // idle in the item check: the attendant is called
                kiosk.Scoaad.Put(412);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                Assert.Equal(412, kiosk.Last<SecurityScaleReceiptItemAddedEvent>().Weight);
                Assert.Equal(412, kiosk.Scoaad.BagWeight);
                Assert.True(Lit(kiosk, 4, 0));

                // An extra 300 g with no scan is an unexpected add. Taking it off again restores
                // the steady green.
                kiosk.Scoaad.Put(300);
                Assert.True(kiosk.ProbeUntil("ClearUnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                Assert.Equal(300, kiosk.Last<SecurityScaleUnexpectedAddEvent>().DeltaWeight);
                Assert.True(Lit(kiosk, 2, 1));

                kiosk.Scoaad.Put(-300);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                Assert.True(Lit(kiosk, 4, 0));
            }
        }

        /// <summary>Waits until the pole shows the colour (4 green, 2 yellow, 1 red) and blinking pattern.</summary>
        private static bool Lit(Kiosk kiosk, int color, int blinking)
        {
            var lights = kiosk.Scoaad.Lights;
            Tuple<int, int> light = null;
            // Polls for up to 5 s under the lights lock and returns false on timeout. Tuple
            // equality compares both values, so (1, 1) does not match (1, 0).
            return System.Threading.SpinWait.SpinUntil(() => { lock (lights) return lights.TryGetValue("lane1", out light) && light.Equals(Tuple.Create(color, blinking)); }, 5000);
        }
    }
}
