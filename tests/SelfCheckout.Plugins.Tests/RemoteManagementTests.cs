/*
 * Tests the remote management plug-in in a Kiosk, reading the status it pushes to a receiver on
 * StatusPort and sending commands as HTTP PUTs to its Nancy modules. A command is addressed by id
 * under sco-remote-management/v1/commands/command/. The first PUT answers with a PosAction, and a
 * second PUT to that PosAction's path with Result 0 completes the command. The tests check the
 * status fields pushed for state, light, alert and receipt changes, and the engine calls a
 * completed command makes. They also check that unknown and overlapping commands are rejected, and
 * that a command whose step throws leaves the lane free for the next one.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using Autofac;
using Core.Resources;
using Newtonsoft.Json.Linq;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Patterns;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces;
using Stubs.StatusReceiver;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class RemoteManagementTests
    {
        /// <summary>
        /// Command id used in PUT paths and expected in the status HRef; the
        /// AgeVerificationRequired alert raised in the tests makes this command available.
        /// </summary>
        private const string AgeVerification = "{8F6E2C1A-3B7D-4E59-9A41-6C2D0B7E5F13}";

        /// <summary>
        /// Waits up to 100 × 50 ms = 5 s until the receiver holds count messages, then requires
        /// exactly count, so an extra push fails the test; returns the last body, parsed as JSON,
        /// after checking it went to the status path.
        /// </summary>
        private static JObject Received(StatusReceiver receiver, int count)
        {
            for (var i = 0; i < 100 && receiver.Received.Count < count; i++)
                Thread.Sleep(50);
            Assert.Equal(count, receiver.Received.Count);
            Assert.Equal("/sco-remote-management/v1/status", receiver.Received.Last().Key);
            return JObject.Parse(receiver.Received.Last().Value);
        }

        [Fact]
        public void PushesTheStatusOnStateLightAlertAndReceiptChanges()
        {
            using (var kiosk = new Kiosk("SelfCheckout.RemoteManagement"))
            using (var receiver = new StatusReceiver(kiosk.StatusPort))
            {
                // Port 8090 only shows up in the command HRefs the status carries; this test never
                // starts the listener.
                kiosk.Container.Resolve<IScoRemoteManagementService>().Start(new ListenerConfiguration { Port = 8090 });
                kiosk.StateService.Push(SecurityCameraTests.StateChange(ScoStateType.ReceiptIdle, ScoStateTransitionTriggerType.TransactionOpened));
                // Before the cash register service has arrived on its stream, a state change
                // produces no push.
                Assert.Empty(receiver.Received);

                kiosk.CashRegister.Values["Identity"] = new CashRegisterIdentity("3.0", "7", "12", "127.0.0.1");
                // Pushes the service proxy on its own stream; its Identity now answers with the
                // identity whose 7 is reported below as ScoId.
                kiosk.CashRegister.Push(kiosk.CashRegisterService);
                kiosk.StateService.Push(SecurityCameraTests.StateChange(ScoStateType.ReceiptIdle, ScoStateTransitionTriggerType.TransactionOpened));
                var status = Received(receiver, 1);
                Assert.Equal("7", (string)status["ScoId"]);
                Assert.Equal("ReceiptIdle", (string)status["State"]);

                // The pattern's single red bulb is expected back as Red and Blinking in the second
                // push.
                kiosk.Beams.Push(new BeamPatternChange(new BeamPatternDescription("Help", new[] { new BeamPatternDescription.BeamBulbDescription(BeamColor.Red, 500) })));
                Assert.Equal(JToken.Parse("[{'Color':'Red','State':'Blinking'}]"), Received(receiver, 2)["Lights"]["Bulbs"]);

                // The alert also makes the remote age verification available: one push for each change.
                var alert = new Alert("AgeVerificationRequired", new NonTranslatableString("18+"), DateTime.Now);
                kiosk.AlertService.Push<AlertChange>(new AlertInvoked(alert, new[] { alert }));
                // A count of 4 means this alert brought two pushes, and the last one holds both
                // the alert and the HRef built from port 8090 and the command id.
                status = Received(receiver, 4);
                Assert.Equal("AgeVerificationRequired", (string)status["Alerts"][0]["Type"]);
                Assert.Equal("18+", (string)status["Alerts"][0]["Message"]);
                Assert.Equal("http://127.0.0.1:8090/sco-remote-management/v1/commands/command/" + AgeVerification, (string)status["StateCommands"][0]["HRef"]);

                // The Receipt value is read from the Fake at the next push, and its 250 and 1000
                // are expected back as TotalDiscountValue and NativePaymentTotalValue.
                kiosk.CashRegister.Values["Receipt"] = new Receipt(DateTime.Now, new ReceiptPosition[0], 1, 250, 1000, ReceiptPaymentsFactory.Empty, DateTime.Now, 1, null,
                    true, false, false, true, false, null, new PromotionRealizationReport(new System.Collections.Generic.List<PromotionRealization>()));
                kiosk.StateService.Push(SecurityCameraTests.StateChange(ScoStateType.ReceiptPayment, ScoStateTransitionTriggerType.PaymentRequested));
                status = Received(receiver, 5);
                Assert.Equal("ReceiptPayment", (string)status["State"]);
                Assert.Equal(1000, (long)status["Receipt"]["NativePaymentTotalValue"]);
                Assert.Equal(250, (long)status["Receipt"]["TotalDiscountValue"]);
            }
        }

        /// <summary>
        /// PUTs JSON to a command path and parses the reply; WebClient throws WebException on an
        /// error status, which one test relies on.
        /// </summary>
        private static JObject Put(Kiosk kiosk, string path, string body)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(client.UploadString(kiosk.Url + "sco-remote-management/v1/commands/" + path, "PUT", body));
            }
        }

        [Fact]
        public void RemoteCommandRunsAndContinuesWithAPosAction()
        {
            using (var kiosk = new Kiosk("SelfCheckout.RemoteManagement"))
            {
                kiosk.StartListener();
                var alert = new Alert("AgeVerificationRequired", new NonTranslatableString("18+"), DateTime.Now);
                kiosk.AlertService.Push<AlertChange>(new AlertInvoked(alert, new[] { alert }));

                // The first PUT does not run the command; it answers with a YesNoQuestion
                // PosAction, which must be answered before the command runs.
                var started = Put(kiosk, "command/" + AgeVerification, "{'Identity':{'PosOperatorId':'5'}}");
                Assert.Equal("PosAction", (string)started["Result"]);
                Assert.Equal("YesNoQuestion", (string)started["PosAction"]["Type"]);
                var posActionId = (string)started["PosAction"]["PosActionId"];
                // While the command waits for its PosAction, the same step asked again is answered as before.
                Assert.Equal(posActionId, (string)Put(kiosk, "command/" + AgeVerification, "{'Identity':{'PosOperatorId':'5'}}")["PosAction"]["PosActionId"]);

                var body = "{'Identity':{'PosOperatorId':'5'},'PosActionResponse':{'PosActionId':'" + posActionId + "','Result':0}}";
                // Result 0 under the same PosActionId answers the question; the command then
                // finishes Accepted and calls the articles service exactly once.
                var finished = Put(kiosk, "command/" + AgeVerification + "/PosAction/" + posActionId, body);
                Assert.Equal("Accepted", (string)finished["Result"]);
                Assert.Equal(1, kiosk.ArticlesService.CallCount("SignalCustomerAgeVerifiedPositively"));
            }
        }

        [Fact]
        public void RemoteVoidMovesTheLaneAsTheEnginesVoid()
        {
            using (var kiosk = new Kiosk("SelfCheckout.RemoteManagement"))
            {
                kiosk.StartListener();
                kiosk.CashRegister.Values["VoidTransaction"] = new CashRegister.Responses.VoidTransactionResult { Success = true };
                object trigger = null;
                // A function in Values receives the call's arguments; this one captures the first,
                // the transition trigger, and also returns it as the call's result.
                kiosk.StateService.Values["RequestTransition"] = (Func<object[], object>)(args => trigger = args[0]);
                const string voidTransaction = "{2D9B7A64-51C8-4F0E-8B3A-E7149C6D0A25}";

                // The void command also begins with a PosAction, which must be answered before it
                // runs.
                var posActionId = (string)Put(kiosk, "command/" + voidTransaction, "{'Identity':{'PosOperatorId':'5'}}")["PosAction"]["PosActionId"];
                var body = "{'Identity':{'PosOperatorId':'5'},'PosActionResponse':{'PosActionId':'" + posActionId + "','Result':0}}";
                Assert.Equal("Accepted", (string)Put(kiosk, "command/" + voidTransaction + "/PosAction/" + posActionId, body)["Result"]);
                // The remote void must request the same TransactionVoided transition as the
                // engine's own void.
                Assert.Equal(ScoStateTransitionTriggerType.TransactionVoided, trigger);
            }
        }

        [Fact]
        public void RejectsAnUnknownCommandAndASecondCommandWhileOneIsPending()
        {
            using (var kiosk = new Kiosk("SelfCheckout.RemoteManagement"))
            {
                kiosk.StartListener();
                // An id that names no command is rejected with UnknownCommand, so no command is
                // left pending.
                var unknown = Put(kiosk, "command/nope", "{'Identity':{'PosOperatorId':'5'}}");
                Assert.Equal("Rejected", (string)unknown["Result"]);
                Assert.Equal("UnknownCommand", (string)unknown["RejectionReason"]);

                Assert.Equal("PosAction", (string)Put(kiosk, "command/" + AgeVerification, "{'Identity':{'PosOperatorId':'5'}}")["Result"]);
                // The age verification command is still waiting for its PosAction answer, so this
                // void command is turned away.
                var second = Put(kiosk, "command/{2D9B7A64-51C8-4F0E-8B3A-E7149C6D0A25}", "{'Identity':{'PosOperatorId':'5'}}");
                Assert.Equal("OnlyOneOperationAtTheSameTimeAllowed", (string)second["RejectionReason"]);
            }
        }

        [Fact]
        public void ACommandWhoseStepFailsDoesNotBlockTheNextCommand()
        {
            using (var kiosk = new Kiosk("SelfCheckout.RemoteManagement"))
            {
                kiosk.StartListener();
                // From here on, VoidTransaction throws when the command reaches its step.
                kiosk.CashRegister.Values["VoidTransaction"] = (Func<object[], object>)(args => throw new InvalidOperationException("the cash register does not answer"));
                const string voidTransaction = "{2D9B7A64-51C8-4F0E-8B3A-E7149C6D0A25}";

                var posActionId = (string)Put(kiosk, "command/" + voidTransaction, "{'Identity':{'PosOperatorId':'5'}}")["PosAction"]["PosActionId"];
                var body = "{'Identity':{'PosOperatorId':'5'},'PosActionResponse':{'PosActionId':'" + posActionId + "','Result':0}}";
                // The failing step comes back as an HTTP error status, which WebClient throws as
                // WebException.
                Assert.Throws<WebException>(() => Put(kiosk, "command/" + voidTransaction + "/PosAction/" + posActionId, body));

                // A new command that starts with a PosAction shows the failed one no longer counts
                // as pending.
                Assert.Equal("PosAction", (string)Put(kiosk, "command/" + AgeVerification, "{'Identity':{'PosOperatorId':'5'}}")["Result"]);
            }
        }
    }
}
