/*
 * End-to-end tests that drive one running kiosk shared through the xUnit "kiosk" collection. They
 * post JSON to its HTTP listener, scan codes and press view-model buttons on the UI thread, then
 * poll the container's services until the receipt, screens, alerts, scale or lane light reach the
 * expected state. The helpers build on each other: Sell scans a code and polls the register
 * service's receipt, OpenAttendantPanel builds on AttendantLogsIn, and Settled waits for a state
 * type in its Executing phase. Dispose runs after each test and, when a receipt is still open,
 * voids it remotely, empties the bagging area and waits for AwaitingCustomer. Because later tests
 * see what earlier ones left behind, several tests compare counts taken before and after an action
 * rather than absolute totals.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Core.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.SecurityScale.Interfaces;
using Stubs.StatusReceiver;
using Xunit;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>The kiosk's jobs that its shipped files switch on.</summary>
    [Collection("kiosk")]
    public class FlowTests : IDisposable
    {
        /// <summary>
        /// Injected by xUnit for the "kiosk" collection, so every test here drives the same kiosk
        /// and container, and what one test leaves is what the next one starts from.
        /// </summary>
        private readonly Kiosk kiosk;

        public FlowTests(Kiosk kiosk)
        {
            this.kiosk = kiosk;
        }

        [Fact]
        public void TheCashRegistersBannerIsShownToTheCustomer()
        {
            // A fresh Guid makes the banner unique, so the matched MessageViewModel is this test's
            // banner and not one shown by an earlier test.
            string banner = "Promocja " + Guid.NewGuid();
            // Blocking on Result and calling EnsureSuccessStatusCode makes a non-2xx reply fail
            // here, before the test waits for the screen.
            Send(HttpMethod.Post, "showBannerInfo", new { Message = banner, MessageGuid = Guid.NewGuid().ToString() }).Result.EnsureSuccessStatusCode();

            StartTests.Active<MessageViewModel>(kiosk, m => m.Message == banner).Ok();
        }

        [Fact]
        public void AQuestionOffersOnlyYesAndNo()
        {
            // The returned task is not awaited yet, so the dialog stays open and the test can find
            // its view model and answer it.
            var answer = kiosk.Container.Resolve<IModalDialogService>().ShowYesNoDialog(MessageText.Resource("label.idleness.question1"), Recipient.Customer);
            var question = StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question1");

            // The flags are compared in the order Yes, No, Ok, Cancel, Back, and only the first
            // two may be true.
            Assert.Equal(new[] { true, true, false, false, false }, new[] { question.CanYes, question.CanNo, question.CanOk, question.CanCancel, question.CanBack });
            question.No();
            Assert.True(answer.Wait(5000));
            // Pressing No completes the dialog's task with ConfirmResult.Canceled, which is the
            // answer checked here.
            Assert.Equal(ConfirmResult.Canceled, answer.Result);
            // the closed question no longer follows the language
            bool refreshed = false;
            // The |= keeps the flag true once any GeneratedMessageValue notification arrives, even
            // if later notifications name other properties.
            question.PropertyChanged += (sender, args) => refreshed |= args.PropertyName == nameof(MessageViewModel.GeneratedMessageValue);
            var culture = TranslationSource.Instance.CurrentCulture;
            // Switching to de-DE and straight back produces two culture changes, and restoring the
            // culture keeps the shared kiosk's language unchanged for later tests.
            TranslationSource.Instance.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            TranslationSource.Instance.CurrentCulture = culture;
            Assert.False(refreshed);
        }

        /// <summary>
        /// Polls the condition up to 200 times with 100 ms between tries, about 20 seconds, then
        /// checks it once more so a condition that turns true after the last sleep still passes;
        /// otherwise the assertion fails with the given text.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition(), what);
        }

        /// <summary>
        /// Each call makes its own client with a 20-second timeout, targets the kiosk's listener on
        /// the loopback address, and sends the body serialized by Json.NET as UTF-8 JSON; callers
        /// block on the returned task.
        /// </summary>
        private Task<HttpResponseMessage> Send(HttpMethod method, string path, object body) =>
            new HttpClient { Timeout = TimeSpan.FromSeconds(20) }.SendAsync(new HttpRequestMessage(method, $"http://127.0.0.1:{kiosk.ListenerPort}/{path}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            });

        /// <summary>
        /// Counts the receipt positions carrying the code, giving 0 when there is no receipt at all
        /// because of the null-conditional and the ?? fallback.
        /// </summary>
        private int Sold(string code) => kiosk.Container.Resolve<LorleRelRegisterService>().Receipt?.Positions.Count(p => p.Plu == code) ?? 0;

        /// <summary>The article scanned and on the receipt.</summary>
        private void Sell(string code)
        {
            // The count is taken before the scan so that an article already on the receipt still
            // has to add a new position: with 1 before the scan, the wait ends at 2.
            int sold = Sold(code);
            StartTests.Scan(kiosk, code);
            WaitFor(() => Sold(code) > sold, code + " is not sold");
        }

        /// <summary>The attendant cancels the shopping from afar: SelfCheckout.RemoteManagement's remote void, then yes to its question.</summary>
        private void VoidFromAfar()
        {
            // The same command path is used twice: first to start the void, then, with PosAction
            // and an id appended, to answer the question the kiosk asks back.
            const string command = "sco-remote-management/v1/commands/command/{2D9B7A64-51C8-4F0E-8B3A-E7149C6D0A25}";
            var operatorId = new { PosOperatorId = "admin" };
            // The first reply is JSON that carries the question's PosAction.PosActionId, which the
            // second request must echo back.
            var question = JObject.Parse(Send(HttpMethod.Put, command, new { Identity = operatorId }).Result.Content.ReadAsStringAsync().Result);
            string posActionId = (string)question["PosAction"]["PosActionId"];
            // Result 0 is the answer that this test expects the kiosk to report as Accepted.
            var answer = Send(HttpMethod.Put, command + "/PosAction/" + posActionId, new { Identity = operatorId, PosActionResponse = new { PosActionId = posActionId, Result = 0 } });
            Assert.Equal("Accepted", (string)JObject.Parse(answer.Result.Content.ReadAsStringAsync().Result)["Result"]);
            // A completed void shows as the register service's receipt becoming null.
            WaitFor(() => kiosk.Container.Resolve<LorleRelRegisterService>().Receipt == null, "the receipt is not voided");
        }

        /// <summary>
        /// The security scale device is cast so the tests can change its reading by a signed delta
        /// through IncrementWeight.
        /// </summary>
        private static IScaleManipulator BaggingArea => (IScaleManipulator)global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"];

        /// <summary>Each test leaves the lane with no receipt: the attendant cancels any shopping left from afar and the customer takes their things.</summary>
        public void Dispose()
        {
            // When no receipt is open, nothing is done and the lane is left as the test ended it.
            if (kiosk.Container.Resolve<LorleRelRegisterService>().Receipt != null)
            {
                VoidFromAfar();
                // Subtracting the current reading takes everything off the bagging area, for
                // example 300 after a test placed a 300 bag there.
                BaggingArea.IncrementWeight(-kiosk.Container.Resolve<ISecurityScaleService>().GetCurrentWeight());
                // The next test can rely on the lane waiting for a customer only after this wait
                // has passed.
                WaitFor(() => kiosk.Container.Resolve<IScoStateService>().CurrentState.Type == ScoStateType.AwaitingCustomer, "the lane does not wait for a customer");
            }
        }

        [Fact]
        public void EachScreenThatTakesAScanIsListedForTheScanners()
        {
            // The expected names are written in alphabetical order to match the OrderBy, so any
            // screen that gains or loses the scanner changes this list.
            Assert.Equal(
                new[] { "AwaitingCustomerViewModel", "AwaitingForAttendantViewModel", "DocumentPluInputViewModel", "EnterBarcodeViewModel", "IdleViewModel", "LoginPasswordAuthViewModel",
                    "LoyaltyCardInputViewModel", "PaymentViewModel", "PriceCheckerViewModel", "ReceiptViewModel", "ScoLockedViewModel", "WeightManagementViewModel" },
                Core.Types.Singleton<Engine.Utils.ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled.Select(t => t.Name).OrderBy(name => name));
        }

        [Fact]
        public void TheReceiptScreenOffersTheCustomerCommandsAndEachRunsAndIsReaskedOnTheUIThread()
        {
            // LogIn hands back the lane's state service, which the Settled calls below poll.
            var states = StartTests.LogIn(kiosk);
            var commands = kiosk.Container.Resolve<ReceiptButtonsViewModel>().Commands;
            // The order matters to the test: index 0 is manual code entry, index 1 cancels the
            // shopping, and the third command is the one that later opens the own-bag screen.
            Assert.Equal(new[] { "ManualCodeEntry", "VoidTransaction", "{61EC1E08-5D2F-43DC-9FC4-35C2C332625F}" }, commands.Select(c => c.Id));
            // WPF's buttons hear whether their command can run on the UI thread only.
            var reasked = new ConcurrentQueue<bool>();
            // Each CanExecuteChanged raise on the cancel command records whether it happened on
            // the UI thread; the queue is checked at the end of the test.
            EventHandler onUIThread = (sender, e) => reasked.Enqueue(EngineOnMono.OnUIThread);
            commands[1].CanExecuteChanged += onUIThread;

            // Executed directly rather than through Press, and it opens the manual code entry
            // screen.
            commands[0].Execute(null);
            var entry = StartTests.Active<ManualCodeEntryViewModel>(kiosk);
            // Typed into the field that ManualCodeEntryView binds to Code.
            entry.Code = "5900000000062";
            entry.PublishScan();
            // Expecting exactly 1 relies on a fresh receipt, which Dispose guarantees by voiding
            // any receipt left by earlier tests.
            WaitFor(() => Sold("5900000000062") == 1, "the typed code is not sold");

            // Asked whether to cancel the shopping, the customer confirms.
            WaitFor(() => commands[1].CanExecute(null), "the shopping cannot be cancelled");
            var alerts = kiosk.Container.Resolve<IAlertService>();
            int called = 0;
            // Counts only AlertInvoked notifications for AssistanceRequested; Interlocked is used
            // because the callback may run on a thread other than the test's.
            var calling = alerts.Subscribe(c => { if ((c as AlertInvoked)?.Alert.Type == "AssistanceRequested") Interlocked.Increment(ref called); });
            commands[1].Execute(null);
            // The customer's confirmation of the cancel question sends the lane to wait for an
            // attendant rather than voiding the receipt at once.
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.attendantQuestion").Ok);
            // The attendant, called once, comes and confirms it.
            StartTests.Active<AwaitingForAttendantViewModel>(kiosk);
            AttendantLogsIn();
            // The attendant is shown the same question key as the customer, and the receipt is
            // voided only after the attendant confirms it.
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.attendantQuestion").Ok);
            WaitFor(() => kiosk.Container.Resolve<LorleRelRegisterService>().Receipt == null, "the shopping is not cancelled");
            // The last entry of the register's closed receipts records how the receipt ended:
            // "voided" here, "paid" in the payment tests.
            Assert.Equal("voided", kiosk.CashRegister.ClosedReceipts.Last().Item1);
            // The lane waits for the next customer, and the attendant is no longer called.
            StartTests.Active<AwaitingCustomerViewModel>(kiosk);
            WaitFor(() => !alerts.ActiveAlerts.Any(a => a.Type == "AssistanceRequested"), "the attendant is still called");
            calling.Dispose();
            // Exactly one call shows that the customer's request raised the alert once and nothing
            // raised it again.
            Assert.Equal(1, called);

            // The next customer touches the lane and declares an own bag on the empty receipt. The scale sees the bag as
            // unexpected weight until the customer confirms it; then it at once guards the bag as part of the basket.
            Settled(states, ScoStateType.AwaitingCustomer);
            Press(StartTests.Active<AwaitingCustomerViewModel>(kiosk).OpenTransaction);
            WaitFor(() => commands[2].CanExecute(null), "no own bag can be declared");
            commands[2].Execute(null);
            // The own-bag screen is matched by its type name because the test never references
            // that type directly.
            var ownBag = StartTests.Active<IScreen>(kiosk, s => s.GetType().Name == "CustomerOwnBagViewModel");
            var scale = kiosk.Container.Resolve<ISecurityScaleStateMachine>();
            // 300 is weight the scale has not been told about, so it first treats it as an
            // unexpected change.
            BaggingArea.IncrementWeight(300);
            WaitFor(() => scale.CurrentState.Name == "ClearUnexpectedWeightChangeMonitoringState", "the bag is not weighed");
            // Confirm is found and invoked by reflection, for the same reason the screen is
            // matched by name.
            Press(() => ownBag.GetType().GetMethod("Confirm").Invoke(ownBag, null));
            Assert.Equal("UnexpectedWeightChangeMonitoringState", scale.CurrentState.Name);
            // Once confirmed, the whole 300 is recorded as the customer's own bag.
            Assert.Equal(300, kiosk.Container.Resolve<ISecurityScaleService>().CustomerOwnBagWeight);
            // The handler is removed before the checks: NotEmpty proves it was raised at least
            // once, and the absence of false proves every raise came on the UI thread.
            commands[1].CanExecuteChanged -= onUIThread;
            Assert.NotEmpty(reasked);
            Assert.DoesNotContain(false, reasked);
        }

        [Fact]
        public void TheLaneLightFollowsOpenLaneReceiptAndAwaitingAttendant()
        {
            var light = kiosk.Container.Resolve<BeamManager>();
            // Polls the light like WaitFor, but asserts on combined "state: pattern" strings so
            // that a failure names the lane state it was checking.
            Action<string, string> shows = (state, pattern) =>
            {
                for (int i = 0; i < 200 && light.CurrentPattern?.Description.Name != pattern; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(state + ": " + pattern, state + ": " + light.CurrentPattern?.Description.Name);
            };
            StartTests.LogIn(kiosk);
            shows("open", "green_on");
            Sell("5900000000017");
            shows("receipt", "green_blinking");

            // The cash register asks the attendant; the lane waits for one until the register withdraws the question.
            var reply = Send(HttpMethod.Post, "message", new { Message = "Karta pracownika?", MessageGuid = Guid.NewGuid().ToString(), ScoMessage = "ConfirmEmployeeCard", Recipient = Recipient.Attendant });
            StartTests.Active<AwaitingForAttendantViewModel>(kiosk);
            shows("awaiting the attendant", "softalarm");
            Send(HttpMethod.Post, "cancelMessage", new { MessageGuid = Guid.NewGuid().ToString() }).Result.EnsureSuccessStatusCode();
            reply.Result.EnsureSuccessStatusCode();
            shows("receipt again", "green_blinking");
        }

        [Fact]
        public void ACustomerOutOfSightDuringPaymentRaisesOneAlert()
        {
            var alerts = kiosk.Container.Resolve<IAlertService>();
            var states = StartTests.LogIn(kiosk);
            Sell("5900000000024");
            // Pay runs on the UI thread and moves the lane into payment, which Settled then waits
            // out.
            Press(() => Receipt.Pay());
            Settled(states, ScoStateType.ReceiptPayment);

            // Both the non-empty receipt's watch and the payment's raise it.
            int raised = 0;
            // Counts every CustomerOutOfSight invocation, because the test expects two sources to
            // raise it while only one alert stays active.
            var raising = alerts.Subscribe(c => { if ((c as AlertInvoked)?.Alert.Type == "CustomerOutOfSight") Interlocked.Increment(ref raised); });
            kiosk.Camera.Detected = false;
            try
            {
                // Two invocations but a single active alert shows that the second raise joins the
                // existing alert instead of adding a new one.
                WaitFor(() => raised == 2, "the out-of-sight alert is not raised by both");
                Assert.Single(alerts.ActiveAlerts, a => a.Type == "CustomerOutOfSight");
            }
            finally
            {
                // Restored in finally so that later tests see the customer even when this one
                // fails.
                kiosk.Camera.Detected = true;
                raising.Dispose();
            }
            // Bringing the customer back must clear the alert without any other action.
            WaitFor(() => !alerts.ActiveAlerts.Any(a => a.Type == "CustomerOutOfSight"), "the alert stays when the customer is back");
        }

        [Fact]
        public void TheSnapshotTellsASecurityScaleAlertAsASentence()
        {
            // The receiver listens on the kiosk's status port and collects the snapshots it sends;
            // disposing it at the end of the block stops the listening.
            using (var receiver = new StatusReceiver(kiosk.StatusPort))
            {
                StartTests.LogIn(kiosk);
                Sell("5900000000017");
                // Not the milk's weight.
                BaggingArea.IncrementWeight(300);
                // Searches every snapshot received so far, looks only at Alerts values that are
                // arrays, and takes the first alert whose Type starts with SecurityWeight.
                Func<JToken> alert = () => receiver.Received.Select(r => JObject.Parse(r.Value)["Alerts"]).Where(a => a.Type == JTokenType.Array)
                    .SelectMany(a => a).FirstOrDefault(a => ((string)a["Type"]).StartsWith("SecurityWeight"));
                try
                {
                    WaitFor(() => alert() != null, "no security-scale alert in the snapshots");
                }
                finally
                {
                    // The extra weight is removed in finally so that the scale does not keep
                    // alarming for later tests.
                    BaggingArea.IncrementWeight(-300);
                }
                // The message must not contain the raw resource-key prefix, which shows the alert
                // was turned into a sentence rather than left as a key.
                Assert.DoesNotContain("SecurityScale.EventDescription.", (string)alert()["Message"]);
            }
        }

        [Fact]
        public void ACustomerWhoBacksOutOfPaymentScansAgainAndPaysWithCash()
        {
            var states = StartTests.LogIn(kiosk);
            var cashRegister = kiosk.Container.Resolve<LorleRelRegisterService>();
            Sell("5900000000017");
            Sell("5900000000024");
            string[] listed = null;
            // The positions are read through Press on the UI thread, and the read repeats until
            // both codes are listed in the order they were scanned.
            WaitFor(() => { Press(() => listed = Receipt.Positions.Select(p => p.ReceiptPosition.Plu).ToArray()); return listed.SequenceEqual(new[] { "5900000000017", "5900000000024" }); }, "the receipt screen does not list both");

            Press(() => Receipt.Pay());
            var tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Settled(states, ScoStateType.ReceiptPayment);
            // Cancelling the tender choice must bring the lane back to ReceiptIdle, where scanning
            // is allowed again.
            Press(tenders.Cancel);
            Settled(states, ScoStateType.ReceiptIdle);
            Sell("5900000000017");
            Press(() => Receipt.Pay());
            tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            // Selecting the Cash tender alone is enough for the receipt to close as paid.
            Press(() => tenders.OnItemSelected(tenders.Items.Cast<PaymentContentViewModel>().Single(t => t.PaymentId == "Cash")));

            WaitFor(() => cashRegister.Receipt == null, "the receipt is not closed");
            Assert.Equal("paid", kiosk.CashRegister.ClosedReceipts.Last().Item1);
        }

        [Fact]
        public void AnAttendantWhoClosedThePanelLogsInAgainAndIdlenessVoidsTheAbandonedReceipt()
        {
            var states = StartTests.LogIn(kiosk);
            var cashRegister = kiosk.Container.Resolve<LorleRelRegisterService>();
            Sell("5900000000024");
            // The panel is closed at once, so the attendant is logged in only briefly.
            Press(OpenAttendantPanel().Close);
            StartTests.Scan(kiosk, AttendantBarcode);
            // Cancelling verification leaves no verified attendant, which the idleness detector
            // needs in order to act.
            Press(StartTests.Active<LoginPasswordAuthViewModel>(kiosk).CancelVerify);

            // The customer leaves on the tender screen; the idleness detector, which skips idleness while an attendant is
            // verified, raises its alert from its timer's thread.
            Assert.False(kiosk.Container.Resolve<IAttendantService>().IsAttendantVerified("LocalRequest"));
            Press(() => Receipt.Pay());
            StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Settled(states, ScoStateType.ReceiptPayment);
            // The alert is raised from a pool thread, as the detector's timer would raise it, and
            // not from the UI thread.
            Task.Run(() => kiosk.Container.Resolve<IAlertService>().Invoke(new Alert("MachineIdle", new NonTranslatableString("idle"), DateTime.Now)));
            // No to the first idleness question, then Yes to the second, is the path that calls
            // the attendant.
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question1").No);
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.question2").Yes);
            StartTests.Active<AwaitingForAttendantViewModel>(kiosk);
            AttendantLogsIn();
            // The attendant's Yes is what voids the abandoned receipt.
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.idleness.attendantQuestion").Yes);

            WaitFor(() => cashRegister.Receipt == null, "the receipt is not closed");
            Assert.Equal("voided", kiosk.CashRegister.ClosedReceipts.Last().Item1);
            // The attendant takes the abandoned goods off the bagging area; the lane waits for the next customer.
            BaggingArea.IncrementWeight(-kiosk.Container.Resolve<ISecurityScaleService>().GetCurrentWeight());
            Settled(states, ScoStateType.AwaitingCustomer);
        }

        [Fact]
        public void EachAttendantPanelTabIsShownOnce()
        {
            var panel = OpenAttendantPanel();
            // The tab names are collected before the panel is closed, because the panel's items
            // are not needed after that.
            var tabs = panel.Items.Select(tab => tab.GetType().Name).ToList();
            Press(panel.Close);

            // An exact sequence checks both the order and that no tab appears twice.
            Assert.Equal(new[] { "SecurityScaleAttendantPanelPluginViewModel", "AttendantReceiptPanelViewModel", "AttendantWorkstationPanelViewModel" }, tabs);
        }

        [Fact]
        public void TheAttendantClosesTheLaneFromThePanelAndOpensItAgain()
        {
            var states = StartTests.LogIn(kiosk);
            Settled(states, ScoStateType.AwaitingCustomer);
            // CloseLine is taken from the workstation tab of a freshly opened panel.
            Press(Workstation(OpenAttendantPanel()).CloseLine);
            Settled(states, ScoStateType.Closed);

            // Of the scans the closed lane takes only the attendant's card: the article does not reach the register.
            int asked = ArticleQuestions();
            StartTests.Scan(kiosk, "5900000000017");
            var workstation = Workstation(OpenAttendantPanel());
            // On the closed lane the panel must offer opening and not closing.
            Assert.True(workstation.CanOpenLine, "the panel does not offer to open the lane");
            Assert.False(workstation.CanCloseLine);
            Press(workstation.OpenLine);
            Settled(states, ScoStateType.AwaitingCustomer);
            StartTests.Active<AwaitingCustomerViewModel>(kiosk);
            Assert.Equal(asked, ArticleQuestions());
            Assert.Null(kiosk.Container.Resolve<LorleRelRegisterService>().Receipt);
        }

        [Fact]
        public void OnTheBlockedLaneAnArticleScanIsDroppedAndTheAttendantsCardUnblocksIt()
        {
            var states = StartTests.LogIn(kiosk);
            Settled(states, ScoStateType.AwaitingCustomer);
            Press(Workstation(OpenAttendantPanel()).BlockSco);
            StartTests.Active<ScoLockedViewModel>(kiosk);

            int asked = ArticleQuestions();
            StartTests.Scan(kiosk, "5900000000017");
            // The customer scans before the attendant comes: two seconds later the lane is still blocked, and asked nothing.
            Thread.Sleep(2000);
            StartTests.Active<ScoLockedViewModel>(kiosk);
            Assert.Equal(asked, ArticleQuestions());
            // Pressing BlockSco a second time, on the blocked lane, unblocks it.
            Press(Workstation(OpenAttendantPanel()).BlockSco);
            StartTests.Active<AwaitingCustomerViewModel>(kiosk);
            Assert.Equal(ScoStateWorkstationMode.Unlocked, states.CurrentState.WorkstationMode);
            Assert.Equal(asked, ArticleQuestions());
            Assert.Null(kiosk.Container.Resolve<LorleRelRegisterService>().Receipt);
        }

        /// <summary>
        /// Counts the getItemDetails verbs the register has received so far, working on an array
        /// copy of them.
        /// </summary>
        private int ArticleQuestions() => kiosk.CashRegister.Verbs.ToArray().Count(verb => verb == "getItemDetails");

        /// <summary>
        /// Single fails the test unless the panel has exactly one workstation tab.
        /// </summary>
        private static AttendantWorkstationPanelViewModel Workstation(AttendantPanelViewModel panel) => panel.Items.OfType<AttendantWorkstationPanelViewModel>().Single();

        [Fact]
        public void TheAttendantTypesAQuantityAndTheNextArticleIsSoldThatManyTimes()
        {
            Settled(StartTests.LogIn(kiosk), ScoStateType.AwaitingCustomer);
            var receiptPanel = OpenAttendantPanel().Items.OfType<AttendantReceiptPanelViewModel>().Single();
            Press(receiptPanel.AddMultiItem);
            var quantity = StartTests.Active<IntInputViewModel>(kiosk);
            // Typed into the field that IntInputView binds to TextValue.
            quantity.TextValue = "2";
            Press(quantity.DoInput);
            // The article is scanned only after the service reports the custom quantity as taken.
            WaitFor(() => kiosk.Container.Resolve<IAddMultipleArticlesService>().IsCustomQuantitySet(), "the quantity is not taken");

            Sell("5900000000017");
            SelfCheckout.CashRegister.Entities.ReceiptPosition row = null;
            WaitFor(() =>
            {
                // The row is looked up on the UI thread and the lookup repeats until the receipt
                // screen lists the article.
                Press(() => row = Receipt?.Positions.OfType<DefaultReceiptPositionViewModel>().SingleOrDefault(p => p.Plu == "5900000000017")?.ReceiptPosition);
                return row != null;
            }, "the receipt screen does not list the article");
            // What DefaultReceiptPositionView's PositionCountAndUnitValueToLabel shows as "2 x " and the unit price.
            Assert.Equal(2000L, row.Quantity);
        }

        [Fact]
        public void TheReceiptPanelOffersTheVoidsThatTheAttendantsRightsAllow()
        {
            Settled(StartTests.LogIn(kiosk), ScoStateType.AwaitingCustomer);
            Sell("5900000000024");
            // stubs/CashRegisterHost/Users.txt: the cashier may void an entry but not the receipt, the admin both; and a
            // clerk of this test's own may void the receipt but not an entry.
            var users = (System.Collections.Generic.List<string[]>)typeof(CashRegisterHost.CashRegisterHost).GetField("users", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(kiosk.CashRegister);
            // The clerk is added only once because the register host is shared by every test in
            // the collection.
            if (!users.Any(u => u[0] == "clerk"))
            {
                users.Add(new[] { "clerk", "2222", "CARD-CLERK", "VoidTransactionScoRight" });
            }
            // Each tuple gives a login, its password, and whether that user may void the receipt
            // and void an entry.
            foreach (var (login, password, voidsReceipt, voidsEntry) in new[] { ("cashier", "1111", false, true), ("admin", "1234", true, true), ("clerk", "2222", true, false) })
            {
                var panel = OpenAttendantPanel(login, password);
                var receiptPanel = panel.Items.OfType<AttendantReceiptPanelViewModel>().Single();
                // A single position is selected so that CanVoidEntry is evaluated for it.
                Press(() => panel.SelectedPosition = panel.Positions.Single());
                // The login is part of both tuples so that a failure message names the user whose
                // rights were wrong.
                Assert.Equal((login, voidsReceipt, voidsEntry), (login, receiptPanel.CanVoidTransaction, receiptPanel.CanVoidEntry));
                Press(panel.Close);
            }
        }

        [Fact]
        public void OnlyAnAttendantWithTheRightConfirmsTheCustomersAgeAndTheCustomerIsBackOnTheReceiptAndPays()
        {
            StartTests.LogIn(kiosk);
            var alerts = kiosk.Container.Resolve<IAlertService>();
            Sell("5900000000031");
            Press(() => Receipt.Pay());
            // The scanner is off on the age screen: the customer cancels it, and the attendant comes to the receipt screen.
            Press(StartTests.Active<AgeVerificationViewModel>(kiosk).Cancel);
            StartTests.Active<ReceiptViewModel>(kiosk);
            Assert.Contains(alerts.ActiveAlerts, a => a.Type == "AgeConfirmationRequired");
            // stubs/CashRegisterHost/Users.txt: the cashier has no VerifyAgeScoRight, the admin has every right.
            var panel = OpenAttendantPanel("cashier", "1111");
            // Without the age right, the cashier's panel must not offer age verification.
            Assert.False(panel.Items.OfType<AttendantReceiptPanelViewModel>().Single().CanAgeVerification);
            Press(panel.Close);
            var receiptPanel = OpenAttendantPanel().Items.OfType<AttendantReceiptPanelViewModel>().Single();
            Assert.True(receiptPanel.CanAgeVerification);

            // The question waits for the attendant, who logs in and answers it.
            Press(receiptPanel.AgeVerification);
            StartTests.Active<AwaitingForAttendantViewModel>(kiosk);
            AttendantLogsIn();
            Press(StartTests.Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "label.isCustomerAdult").Yes);
            StartTests.Active<ReceiptViewModel>(kiosk);
            WaitFor(() => !alerts.ActiveAlerts.Any(a => a.Type == "AssistanceRequested"), "the attendant is still called");

            Press(() => Receipt.Pay());
            var tenders = StartTests.Active<SelectionViewModel<PaymentSelectionProvider>>(kiosk);
            Press(() => tenders.OnItemSelected(tenders.Items.Cast<PaymentContentViewModel>().Single(t => t.PaymentId == "Cash")));
            WaitFor(() => kiosk.Container.Resolve<LorleRelRegisterService>().Receipt == null, "the receipt is not closed");
            Assert.Equal("paid", kiosk.CashRegister.ClosedReceipts.Last().Item1);
        }

        /// <summary>
        /// Read from the configuration root, so the tests scan the same attendant card the kiosk
        /// expects.
        /// </summary>
        private static string AttendantBarcode => ((Core.Configuration.ValueNode)Core.Configuration.Config.Root["AttendantBarcode"]).GetString();

        /// <summary>The receipt screen (under the security scale's panel when that asks for the bagging area), read on the UI thread that changes the screens.</summary>
        private ReceiptViewModel Receipt
        {
            get
            {
                ReceiptViewModel receipt = null;
                // Takes the last ReceiptViewModel on the navigation stack, reading the stack on
                // the UI thread; the result is null when the stack holds none.
                Press(() => receipt = kiosk.Container.Resolve<INavigationService>().Stack.OfType<ReceiptViewModel>().LastOrDefault());
                return receipt;
            }
        }

        /// <summary>The attendant's card scanned and a user of the stand-in cash register (its admin unless named) logged in.</summary>
        private void AttendantLogsIn(string user = "admin", string password = "1234")
        {
            StartTests.Scan(kiosk, AttendantBarcode);
            var login = StartTests.Active<LoginPasswordAuthViewModel>(kiosk);
            // Logs in through ExternalOnSelected on the UI thread, with the user and password
            // given.
            Press(() => login.ExternalOnSelected(user, password));
        }

        /// <summary>
        /// The panel is returned only once it is the active screen after the login.
        /// </summary>
        private AttendantPanelViewModel OpenAttendantPanel(string user = "admin", string password = "1234")
        {
            AttendantLogsIn(user, password);
            return StartTests.Active<AttendantPanelViewModel>(kiosk);
        }

        /// <summary>A button pressed on the UI thread: what it begins there runs after it, as WPF's dispatcher runs it.</summary>
        private static void Press(System.Action press) => Engine.Views.DispatcherExecute.EnsureOnDispatcher(press);

        /// <summary>Waits until the lane is in the state and past its transition (what the transition shows is shown).</summary>
        private static void Settled(IScoStateService states, ScoStateType type) =>
            WaitFor(() => states.CurrentState.Type == type && states.CurrentState.ActivityPhase == ScoStateActivityPhase.Executing, $"the lane is not settled in {type}");
    }
}
