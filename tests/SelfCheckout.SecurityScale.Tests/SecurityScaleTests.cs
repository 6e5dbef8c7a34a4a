using System.Collections.Generic;
using System.Linq;
using Autofac;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels.Commands;
using Xunit;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>SelfCheckout.SecurityScale's service, context and state machine on SelfCheckout.SecurityScale.UniversalController's controller, driven by the engine's packing-zone hooks.</summary>
    public class SecurityScaleTests
    {
        /// <summary>
        /// The PLU scanned in every test.
        /// </summary>
        private const string Beans = "5900000000048";

        [Fact]
        public void APlacedItemIsAddedToTheBasketAndARemovedOneTakenOut()
        {
            using (var kiosk = new Kiosk())
            {
                // Stores the learned weight that the item check compares placed weights against.
                Learn(kiosk, Beans, 410);
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                Assert.Equal("UnexpectedWeightChangeMonitoringState", kiosk.State);
                Assert.NotNull(kiosk.Last<SecurityScaleTransactionStartEvent>());

                var beans = new List<ReceiptPosition> { Receipt.Position(Beans, 1000, Food()) };
                kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(beans, PluInputMode.Scanner));
                Assert.Equal("CheckItemMonitoringState", kiosk.State);
                // Two wrong weights, each alerting, then the right one, which leaves no alert.
                foreach (var wrong in new[] { 250, 100 })
                {
                    // The scale reads 250, then 350. Each not-found event's DeltaWeight is
                    // measured from the empty scale, so it equals the whole scale weight each
                    // time.
                    kiosk.Put(wrong);
                    Assert.True(System.Threading.SpinWait.SpinUntil(() => { kiosk.Service.ProbeForWeightChange(); return kiosk.Last<SecurityScaleItemWeightNotFoundEvent>()?.DeltaWeight == kiosk.Scale.GetWeight(); }, 10000), kiosk.ToString());
                }
                // Adding 60 g makes 410, the learned weight, so the item is accepted and the
                // basket holds 410 g.
                kiosk.Put(60);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"));
                Assert.Equal(410, kiosk.Last<SecurityScaleReceiptItemAddedEvent>().Weight);
                Assert.Empty(kiosk.AlertTypes);
                Assert.Equal(410, kiosk.Context.Transaction.Basket.Weight);

                // Voiding moves to the void check, which waits for the item's weight to come off.
                kiosk.Strategy.OnRemoveArticle(Guard(), new TransactionArticleRemovedScoStateTransitionTrigger(beans));
                Assert.Equal("VoidItemsMonitoringState", kiosk.State);
                kiosk.Put(-410);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"));
                Assert.Equal(0, kiosk.Context.Transaction.Basket.Weight);

                // Closing the transaction leaves the machine watching for the scale to be cleared.
                kiosk.Strategy.OnTransactionFinished(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionClosed));
                Assert.Equal("ClearWeightMonitoringState", kiosk.State);
                Assert.Equal("default", kiosk.Light);
            }
        }

        [Fact]
        public void TwoVoidedCansOfDifferentWeightsAreRecognisedWhenTakenOutTogether()
        {
            using (var kiosk = new Kiosk())
            {
                Learn(kiosk, Beans, 420);
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                var beans = new List<ReceiptPosition> { Receipt.Position(Beans, 1000, Food()) };
                // 400 and 440 are each accepted against the learned 420, and the basket sums the
                // placed weights rather than the learned one.
                foreach (var weight in new[] { 400, 440 })
                {
                    kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(beans, PluInputMode.Scanner));
                    kiosk.Put(weight);
                    Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                }

                Assert.Equal(840, kiosk.Context.Transaction.Basket.Weight);
                // Both positions are voided in one trigger, and the 840 g comes off in one step.
                kiosk.Strategy.OnRemoveArticle(Guard(), new TransactionArticleRemovedScoStateTransitionTrigger(beans.Concat(beans).ToList()));
                Assert.Equal("VoidItemsMonitoringState", kiosk.State);
                kiosk.Put(-840);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                Assert.Equal(0, kiosk.Context.Transaction.Basket.Weight);
            }
        }

        [Fact]
        public void AnItemNotPlacedAsksTheCustomerAndAnUnknownWeightCallsTheAttendantWhoConfirmsItAndItIsLearned()
        {
            using (var kiosk = new Kiosk())
            {
                // No weight was learned for the beans here, and the register's receipt holds the
                // scanned position.
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                var beans = Receipt.Position(Beans, 1000, Food());
                kiosk.CashRegister.Values["Receipt"] = Receipt.Of(beans);
                kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(new List<ReceiptPosition> { beans }, PluInputMode.Scanner));
                // Probing while nothing is placed makes the check-item state publish a customer
                // prompt, which Kiosk.Handle records.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { kiosk.Service.ProbeForWeightChange(); lock (kiosk.CustomerMessages) return kiosk.CustomerMessages.Any(m => m.StartsWith("SecurityScaleMessage.CheckItemMonitoringState.Customer")); }, 5000), kiosk.ToString());
                Assert.Equal("CheckItemMonitoringState", kiosk.State);

                kiosk.Put(250);
                // 250 g matches no learned weight, so the attendant is alerted with a blinking red
                // light.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { kiosk.Service.ProbeForWeightChange(); return kiosk.Last<SecurityScaleItemWeightNotFoundEvent>() != null; }, 10000), kiosk.ToString());
                Assert.Equal(new[] { "SecurityWeightMismatch" }, kiosk.AlertTypes);
                Assert.Equal("red_blinking", kiosk.Light);

                var commands = kiosk.Container.Resolve<SecurityScaleCommandFactory>();
                // The attendant's confirm command takes the weight on the scale as the item's
                // weight.
                commands.CreateConfirmBagScaleWeightCommand().Execute(null);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"));
                Assert.Equal(250, kiosk.Context.Transaction.Basket.Weight);
                Assert.Empty(kiosk.AlertTypes);
                Assert.Equal("default", kiosk.Light);
                // The confirmed weight is learned: asked as SelfCheckout.SecurityScale.UniversalController asks for the next can, the learning server accepts 250 g.
                var learning = new UniversalController.Services.WeightManagementRestService(new UniversalController.Configurations.WebServiceConfig { Url = kiosk.Learning.Url });
                // The question is repeated for up to 5 s in case the weight is committed after the
                // state change.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => learning.IsWeightAcceptable(Beans, 250).IsAcceptable, 5000));
            }
        }

        [Fact]
        public void AnUnexpectedWeightChangeAlertsUntilTheWeightIsRestored()
        {
            using (var kiosk = new Kiosk())
            {
                kiosk.CashRegister.Values["Receipt"] = Receipt.Of(Receipt.Position(Beans, 1000, Food()));
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                // 300 g placed with nothing scanned is an unexpected add.
                kiosk.Put(300);
                Assert.True(kiosk.ProbeUntil("ClearUnexpectedWeightChangeMonitoringState"), kiosk.ToString());
                Assert.Equal(300, kiosk.Last<SecurityScaleUnexpectedAddEvent>().DeltaWeight);
                Assert.Equal(new[] { "SecurityWeightUnexpectedChange" }, kiosk.AlertTypes);
                Assert.Equal("softalarm", kiosk.Light);

                // Taking the same weight off restores the expected total and clears the alert.
                kiosk.Put(-300);
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"));
                Assert.Empty(kiosk.AlertTypes);
                Assert.Equal("default", kiosk.Light);
            }
        }

        [Fact]
        public void ATooHeavyOwnBagIsLeftToTheAttendant()
        {
            using (var kiosk = new Kiosk())
            {
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                // 800 g is flagged as over the own-bag limit rather than accepted.
                kiosk.Put(800);
                kiosk.Service.SignalCustomerOwnBag();
                Assert.True(kiosk.Last<SecurityScaleCustomerOwnBagEvent>().IsMaxBagWeightExceeded);
                Assert.Equal(new[] { "CustomerOwnBagTooHeavy" }, kiosk.AlertTypes);
                Assert.Equal("red_on", kiosk.Light);

                var commands = kiosk.Container.Resolve<SecurityScaleCommandFactory>();
                // Rejecting records the 800 g in an event. The confirm that follows takes 800 g as
                // the own bag's weight and clears the alert and the light.
                commands.CreateRejectCustomerOwnBagCommand().Execute(null);
                Assert.Equal(800, kiosk.Last<SecurityScaleCustomerOwnBagRejectedEvent>().OwnBagWeight);
                commands.CreateConfirmCustomerOwnBagCommand().Execute(null);
                Assert.Equal(800, kiosk.Service.CustomerOwnBagWeight);
                Assert.Empty(kiosk.AlertTypes);
                Assert.Equal("default", kiosk.Light);
            }
        }

        [Fact]
        public void AnInitialBasketIsAcceptedBeforeTheScaleIsGuarded()
        {
            using (var kiosk = new Kiosk())
            {
                kiosk.CashRegister.Values["Receipt"] = Receipt.Of(Receipt.Position(Beans, 1000, Food()));
                // A receipt that already has items starts in the initial-basket state instead of
                // normal monitoring.
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpenedWithNonEmptyReceipt));
                Assert.Equal("InitialBasketAcceptanceMonitoringState", kiosk.State);
                Assert.NotNull(kiosk.Last<SecurityScaleTransactionStartWithInitialBasketEvent>());

                kiosk.Put(700);
                // ConfirmWeight accepts what is on the scale (700 g here) and moves the state at
                // once, without probing.
                kiosk.Service.ConfirmWeight();
                Assert.Equal("UnexpectedWeightChangeMonitoringState", kiosk.State);
                Assert.NotNull(kiosk.Last<SecurityScaleWeightReconciledEvent>());
            }
        }

        [Fact]
        public void TheAttendantsScaleCommandsRunWithoutTheScreens()
        {
            using (var kiosk = new Kiosk())
            {
                var commands = kiosk.Container.Resolve<SecurityScaleCommandFactory>();
                kiosk.Put(120);
                // Soft zero tares the 120 g on the scale, so the 30 g put on next is read back as
                // 30, not 150.
                commands.CreateSoftZeroCommand().Execute(null);
                Assert.NotNull(kiosk.Last<SecurityScaleTareEvent>());
                kiosk.Put(30);
                kiosk.Container.Resolve<ReadCurrentWeightCommand>().Execute(null);
                Assert.Equal(30, kiosk.Service.ScaleRealWeight);

                // The 30 g comes off before the transaction opens, so the scale is back at the
                // tared zero.
                kiosk.Put(-30);
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                var beans = new List<ReceiptPosition> { Receipt.Position(Beans, 1000, Food()) };
                kiosk.CashRegister.Values["Receipt"] = Receipt.Of(beans.ToArray());
                kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(beans, PluInputMode.Scanner));
                var voided = new List<object>();
                // Fake calls this Func on each VoidReceiptPosition call, so voided counts the
                // calls and each call gets a completed task.
                kiosk.Articles.Values["VoidReceiptPosition"] = (System.Func<object>)(() => { lock (voided) voided.Add(null); return System.Threading.Tasks.Task.FromResult(0); });
                // Interrupting the pending add, given the adding event and its positions, abandons
                // it and voids the position exactly once.
                commands.CreateInterruptPendingOperationCommand().Execute(new SecurityScaleCommandContext { Event = kiosk.Last<SecurityScaleReceiptItemAddingEvent>(), ReceiptPositions = beans });
                Assert.NotNull(kiosk.Last<SecurityScaleAbandonReceiptAddItemEvent>());
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (voided) return voided.Count == 1; }, 5000));

                // The engine's removal of the voided position lets the machine return to normal
                // monitoring.
                kiosk.Strategy.OnRemoveArticle(Guard(), new TransactionArticleRemovedScoStateTransitionTrigger(beans));
                Assert.True(kiosk.ProbeUntil("UnexpectedWeightChangeMonitoringState"), kiosk.ToString());
            }
        }

        [Fact]
        public void TheAttendantPanelDescribesAPendingItemWhoseNameHasABrace()
        {
            using (var kiosk = new Kiosk())
            {
                // Registers the description template under the adding event's resource key for the
                // current culture.
                Engine.Localization.TranslationSource.ResManager.AddString("Adding the item: {0}.", "SecurityScale.EventDescription.SecurityScaleReceiptItemAddingEvent", Engine.Localization.TranslationSource.Instance.CurrentCulture);
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                // The article name contains braces, which have to reach the panel as text and not
                // be read as a format item.
                var beans = new Article(1, "Beans {bio}", ProductTypeCode.Food, "pcs", false, "", 0, 0, 0, false, false, 0, false, 199, string.Empty, false, false, 199);
                kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(new List<ReceiptPosition> { Receipt.Position(Beans, 1000, beans) }, PluInputMode.Scanner));

                Fake session;
                var panel = new Engine.ViewModels.AttendantPanelViewModel(Fake.Of<Engine.Interfaces.AttendantServices.IAttendantSession>(out session),
                    new[] { kiosk.Container.Resolve<ViewModels.SecurityScaleAttendantPanelPluginViewModel>() }, kiosk.Container.Resolve<CashRegister.LorleRelRegisterService>());
                var scale = panel.Items.OfType<ViewModels.SecurityScaleAttendantPanelPluginViewModel>().Single();
                // The panel's newest entry is the adding event, with {0} filled by the name
                // followed by the PLU.
                Assert.StartsWith("Adding the item: Beans {bio} (PLU = " + Beans, scale.EventHistory.First().ErrorMessage);
            }
        }

        [Fact]
        public void AfterTheAttendantClearsAnItemsWeightsThePanelStillOffersTheNewestEventsCommands()
        {
            using (var kiosk = new Kiosk(garvoTix: true))
            {
                new System.Net.WebClient().DownloadString(kiosk.Scoaad.Url + "StoreWeight/" + Beans + "/410/1");
                kiosk.Container.Resolve<ViewModels.Commands.ClearAllWeightsCommand>().Execute(Beans);
                kiosk.Strategy.OnTransactionOpened(Guard(), new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.TransactionOpened));
                kiosk.Strategy.OnAddArticle(Guard(), new TransactionArticleAddedScoStateTransitionTrigger(new List<ReceiptPosition> { Receipt.Position(Beans, 1000, Food()) }, PluInputMode.Scanner));

                Fake session;
                var panel = new Engine.ViewModels.AttendantPanelViewModel(Fake.Of<Engine.Interfaces.AttendantServices.IAttendantSession>(out session),
                    new[] { kiosk.Container.Resolve<ViewModels.SecurityScaleAttendantPanelPluginViewModel>() }, kiosk.Container.Resolve<CashRegister.LorleRelRegisterService>());
                // Even with the weights cleared, the newest history entry is the adding event, and
                // it still offers commands.
                var newest = panel.Items.OfType<ViewModels.SecurityScaleAttendantPanelPluginViewModel>().Single().EventHistory.First();
                Assert.IsType<SecurityScaleReceiptItemAddingEvent>(newest.Event);
                Assert.NotEmpty(newest.AvailableCommands);
            }
        }

        internal static void Learn(Kiosk kiosk, string plu, int weight)
        {
            new System.Net.WebClient().UploadString(kiosk.Learning.Url + "v1/weight/commit/" + plu + "/" + weight + "/1", "PUT", string.Empty);
        }

        internal static Article Food(int securityWeight = 0)
        {
            // Returns a food article with the given security weight; its other fields come from
            // Receipt.Article.
            return Receipt.Article(securityWeight: securityWeight, type: ProductTypeCode.Food);
        }

        internal static IScoStateProcessingRegistrationGuard Guard()
        {
            Fake fake;
            // The guard's ProcessingState answers with a fake IScoState, and every other member
            // returns its default.
            var guard = Fake.Of<IScoStateProcessingRegistrationGuard>(out fake);
            Fake state;
            fake.Values["ProcessingState"] = Fake.Of<IScoState>(out state);
            return guard;
        }
    }
}
