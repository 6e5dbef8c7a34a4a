/*
 * Drives the kiosk's HTTP listener over loopback as the cash register would, then checks both the
 * screen each request opens and the JSON it answers with. A test posts to a route without waiting,
 * finds the matching view model through StartTests.Active, acts on it as a customer would, and
 * only then reads the reply that the held request returns. All tests share the one Kiosk fixture
 * of the "kiosk" collection, so a screen left by one test is where the next one starts. The
 * restart test swaps Caliburn's PlatformProvider for its own and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Communication;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using Xunit;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// The listener the startup item started, called on 127.0.0.1 as the cash register calls it.
    /// </summary>
    [Collection("kiosk")]
    public class ListenerTests
    {
        private readonly Kiosk kiosk;
        private readonly HttpClient http;

        public ListenerTests(Kiosk kiosk)
        {
            this.kiosk = kiosk;
            // The 20-second timeout bounds the requests the listener holds open until a screen is
            // answered, so a test that never answers gets an exception from .Result instead of
            // hanging.
            http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{kiosk.ListenerPort}/"), Timeout = TimeSpan.FromSeconds(20) };
        }

        /// <summary>
        /// The task is returned unawaited so the request stays pending while the test drives the
        /// screen it opened; Json or Text read it later.
        /// </summary>
        private Task<HttpResponseMessage> Post(string path, object body) =>
            http.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Json blocks on the response and parses the body without checking the status code, so an
        /// error body that is not JSON fails as a parse exception.
        /// </summary>
        private static JObject Json(Task<HttpResponseMessage> response) => JObject.Parse(response.Result.Content.ReadAsStringAsync().Result);

        /// <summary>
        /// Text throws on a non-success status before reading the body; the routes checked with it
        /// must answer with an empty body.
        /// </summary>
        private static string Text(Task<HttpResponseMessage> response) => response.Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;

        /// <summary>
        /// Waits for a MessageViewModel whose Message equals the posted text, for as long as
        /// StartTests.Active polls, about ten seconds.
        /// </summary>
        private MessageViewModel Message(string text) => StartTests.Active<MessageViewModel>(kiosk, m => m.Message == text);

        [Fact]
        public void MessageIsShownAnsweredAndRepeatedFromTheReplay()
        {
            // The same object, with the same MessageGuid, is posted twice; the second reply must
            // repeat the first answer without the test answering again, and the message must not
            // be the current screen.
            var message = new { Message = "Karta lojalnościowa?", MessageGuid = Guid.NewGuid().ToString() };
            var reply = Post("message", message);
            var shown = Message(message.Message);
            shown.Yes();
            // The reply only completes after Yes() is called; "res" carries the chosen BasicOption
            // as an integer.
            Assert.Equal((int)BasicOption.OptionYes, (int)Json(reply)["res"]);

            Assert.Equal((int)BasicOption.OptionYes, (int)Json(Post("message", message))["res"]);
            Assert.NotEqual(message.Message, (kiosk.Container.Resolve<INavigationService>().CurrentItem as MessageViewModel)?.Message);
        }

        /// <summary>
        /// One row gives the message kind and option list as numbers, the other as names; both must
        /// yield the ScoMessage.ConfirmEmployeeCard key with Yes allowed.
        /// </summary>
        [Theory]
        [InlineData(8, 0)]
        [InlineData("ConfirmEmployeeCard", "ListYesNo")]
        public void MessageTakesItsKindAndOptionsByNumberOrByName(object scoMessage, object list)
        {
            string text = $"Karta pracownika ({scoMessage})?";
            var reply = Post("message", new { Message = text, MessageGuid = Guid.NewGuid().ToString(), ScoMessage = scoMessage, List = list });
            var shown = Message(text);
            // Comparing both values as one array reports both mismatches in a single failure.
            Assert.Equal(new[] { "ScoMessage.ConfirmEmployeeCard", "True" }, new[] { shown.LocalizedMessageKey, shown.CanYes.ToString() });
            shown.Yes();
            Assert.Equal((int)BasicOption.OptionYes, (int)Json(reply)["res"]);
        }

        [Fact]
        public void MessageIsCancelled()
        {
            var reply = Post("message", new { Message = "Czekaj", MessageGuid = Guid.NewGuid().ToString() });
            Message("Czekaj");
            // The cancel is posted with a new MessageGuid rather than the shown message's, yet the
            // first post's held reply must then complete.
            Assert.Equal("", Text(Post("cancelMessage", new { MessageGuid = Guid.NewGuid().ToString() })));
            // A cancelled message answers as its only option was chosen.
            Assert.Equal((int)BasicOption.Ok, (int)Json(reply)["res"]);
        }

        [Fact]
        public void DataIsAskedAndAnsweredOrCancelled()
        {
            // The first request is answered by typing into the numeric screen; "review" carries
            // the accepted text.
            var reply = Post("dataneeded", new { Message = "Kod PIN", MessageGuid = Guid.NewGuid().ToString() });
            var pin = StartTests.Active<NumericInputViewModel>(kiosk);
            pin.TextValue = "1234";
            pin.Accept();
            Assert.Equal("1234", (string)Json(reply)["review"]);

            // The second request is cancelled instead, so its reply carries Cancel and an empty
            // "review".
            reply = Post("dataneeded", new { Message = "Kod PIN", MessageGuid = Guid.NewGuid().ToString() });
            StartTests.Active<NumericInputViewModel>(kiosk);
            Assert.Equal("", Text(Post("cancelInput", new { MessageGuid = Guid.NewGuid().ToString() })));
            Assert.Equal((int)BasicOption.Cancel, (int)Json(reply)["res"]);
            Assert.Equal("", (string)Json(reply)["review"]);
        }

        [Fact]
        public void CustomerIsEdited()
        {
            // The posted customer has only a fiscal number, with Required set in AdditionalData;
            // the reply must return it together with the name typed on screen, under camelCase
            // keys.
            var reply = Post("EditCustomer", new { Customer = new { FiscalNumber = "5261040828" }, AdditionalData = new Dictionary<string, string> { ["Required"] = "true" }, MessageGuid = Guid.NewGuid().ToString() });
            var screen = StartTests.Active<ProvideCustomerViewModel>(kiosk);
            // Typed into the field that ProvideCustomerView binds to Form.FirstName.Value.
            screen.Form.FirstName.Value = "Jan";
            // Confirm() ends the held request, which then answers Accept.
            screen.Confirm();
            JObject answer = Json(reply);
            Assert.Equal((int)BasicOption.Accept, (int)answer["res"]);
            Assert.Equal("5261040828", (string)answer["customer"]["fiscalNumber"]);
            Assert.Equal("Jan", (string)answer["customer"]["firstName"]);
        }

        [Fact]
        public void StatusMessageIsShown()
        {
            // Unlike "message", this route answers at once with an empty body; the screen is
            // waited for afterwards.
            Assert.Equal("", Text(Post("showStatusMessage", new { Message = "Proszę czekać", MessageGuid = Guid.NewGuid().ToString() })));
            Message("Proszę czekać");
        }

        [Fact]
        public void HeartbeatIsAnsweredOrHeld()
        {
            // heartbeat/false answers at once; heartbeat/true must still be pending after two
            // seconds, so any exception from the timeout passes.
            Assert.Equal("", Text(http.GetAsync("heartbeat/false")));
            // A separate client is needed for the short 2-second timeout; it has no base address,
            // hence the full URL.
            var held = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
            Assert.ThrowsAny<Exception>(() => held.GetAsync($"http://127.0.0.1:{kiosk.ListenerPort}/heartbeat/true").Result);
        }

        [Fact]
        public void RestartStartsRestartByPidAndShutsDown()
        {
            // The route names the program's own exe (the entry assembly), which the domain xunit runs the tests
            // in lacks: restartByPid, run here once with nothing to restart, becomes it.
            string restartByPid = Path.Combine(kiosk.Folder, "tools", "restartByPid.exe");
            // Only the first run in this domain needs this; afterwards the domain already has an
            // entry assembly.
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.ExecuteAssembly(restartByPid, new string[0]);
            }
            // UiThread keeps what BeginOnUIThread is given instead of running it, so the shutdown
            // the route hands to the UI thread does not run in the test process.
            var ui = new UiThread();
            var platform = PlatformProvider.Current;
            PlatformProvider.Current = ui;
            try
            {
                var restart = http.GetAsync("restart").Result;
                // The response body becomes the failure message, so a server error shows its text.
                Assert.True(restart.IsSuccessStatusCode, restart.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                PlatformProvider.Current = platform;
            }

            string log = Path.Combine(kiosk.Folder, "tools", "RestartByPid.log");
            // Polls up to 100 times at 100 ms, about ten seconds, for restartByPid's start line;
            // ReadAllText throws if the log does not exist yet.
            for (int i = 0; i < 100 && !File.ReadAllText(log).Contains("RestartApp [Start]"); i++)
            {
                Thread.Sleep(100);
            }
            // The line must name this process's id and the entry assembly's path: the process to
            // wait for and the exe to start again.
            Assert.Contains($"RestartApp [Start] [{Process.GetCurrentProcess().Id}] [{System.Reflection.Assembly.GetEntryAssembly().Location}]", File.ReadAllText(log));
            // It waits for this process to end and would then start the entry exe again: it is stopped.
            foreach (Process restart in Process.GetProcesses().Where(p => p.Id != Process.GetCurrentProcess().Id && File.Exists($"/proc/{p.Id}/cmdline") && File.ReadAllText($"/proc/{p.Id}/cmdline").Contains(restartByPid)))
            {
                // Processes are found by reading /proc/<id>/cmdline for the restartByPid path, so
                // this step works only where /proc exists; this process is excluded by id.
                restart.Kill();
            }
            // StartsWith on the full name also matches types nested in CashRegisterListenerModule,
            // so an action from a lambda declared there counts.
            Assert.Contains(ui.Queued, action => action.Method.DeclaringType.FullName.StartsWith(typeof(CashRegisterListenerModule).FullName));
        }

        [Fact]
        public void PluginRoutesAreServedOnTheSameHost()
        {
            // The route comes from the StatusReport plug-in, so the test first checks that the
            // shipped configuration enables it.
            Assert.Contains("SelfCheckout.Plugins.StatusReport", kiosk.Plugins);
            Func<long> netWeight = () =>
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "sco-status-report/v1/");
                request.Headers.Accept.ParseAdd("application/json");
                // Each call sends a fresh request asking for JSON and reads
                // customerScale.netWeight from the body.
                return (long)Json(http.SendAsync(request))["customerScale"]["netWeight"];
            };
            // The shipped configuration has the customer scale monitored: the report follows its weight.
            long before = netWeight();
            ((Devices.Interfaces.Scales.IScaleManipulator)global::CashRegister.Engine.Devices.Devices.Instance["CustomerScale"]).IncrementWeight(250);
            // Polls until the weight differs from before, at most 50 times 100 ms, then requires
            // exactly before + 250.
            for (int i = 0; i < 50 && netWeight() == before; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(before + 250, netWeight());
        }

        /// <summary>The WPF UI thread, which does not run here: keeps what is handed to it.</summary>
        private class UiThread : IPlatformProvider
        {
            /// <summary>
            /// Every call except BeginOnUIThread is passed unchanged to Caliburn's default
            /// provider.
            /// </summary>
            private readonly DefaultPlatformProvider platform = new DefaultPlatformProvider();

            /// <summary>
            /// Nothing here runs the queued actions; the restart test only inspects them.
            /// </summary>
            public List<System.Action> Queued { get; } = new List<System.Action>();

            public bool InDesignMode => false;

            public void BeginOnUIThread(System.Action action) => Queued.Add(action);

            public Task OnUIThreadAsync(System.Action action) => platform.OnUIThreadAsync(action);

            public void OnUIThread(System.Action action) => platform.OnUIThread(action);

            public object GetFirstNonGeneratedView(object view) => platform.GetFirstNonGeneratedView(view);

            public void ExecuteOnFirstLoad(object view, Action<object> handler) => platform.ExecuteOnFirstLoad(view, handler);

            public void ExecuteOnLayoutUpdated(object view, Action<object> handler) => platform.ExecuteOnLayoutUpdated(view, handler);

            public System.Action GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult) => platform.GetViewCloseAction(viewModel, views, dialogResult);
        }
    }
}
