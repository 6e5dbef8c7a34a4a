/*
 * Tests the security camera plug-in, loaded by PluginManager, against a detection server on the
 * Kiosk's DetectPort, driving it with state changes pushed through the StateService Fake. During
 * payment with the customer out of sight, it raises a CustomerOutOfSight alert, a sound and a
 * light, and all three are undone once the server reports detection. With no Sources in the
 * config, payment raises no alert. While awaiting a customer, detection leads to one transition
 * request. StateChange builds the state-processing change the Fakes carry and is shared with the
 * remote management tests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Xml.Linq;
using Autofac;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;
using Stubs.DetectionServer;
using Xunit;

namespace SelfCheckout.Plugins.Tests
{
    public class SecurityCameraTests
    {
        /// <summary>
        /// A Fake IScoState whose Type answers the given type and whose ActivityPhase answers
        /// Executing; every other member answers a default.
        /// </summary>
        private static IScoState State(ScoStateType type)
        {
            var state = Fake.Of<IScoState>(out var fake);
            fake.Values["Type"] = type;
            fake.Values["ActivityPhase"] = ScoStateActivityPhase.Executing;
            return state;
        }

        /// <summary>
        /// Wraps the state in a ScoStateProcessing, using a guard Fake whose ProcessingState
        /// returns it, with a generic trigger of the given type.
        /// </summary>
        internal static ScoStateChange StateChange(ScoStateType type, ScoStateTransitionTriggerType trigger)
        {
            var guard = Fake.Of<IScoStateProcessingRegistrationGuard>(out var fakeGuard);
            fakeGuard.Values["ProcessingState"] = State(type);
            return new ScoStateProcessing(new GenericScoStateTransitionTrigger(trigger), guard);
        }

        /// <summary>
        /// Polls the condition up to 100 × 50 ms = 5 s, then fails the test if it is still false.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        /// <summary>The camera plug-in loaded and started by PluginManager, watching the stand-in detection server.</summary>
        private static Kiosk Start(DetectionServerHolder server, List<bool> lights)
        {
            var kiosk = new Kiosk("SelfCheckout.SecurityCamera");
            // Created after the Kiosk because it listens on the Kiosk's DetectPort; the holder
            // lets the caller's using dispose it even though it is made inside Start.
            server.Server = new DetectionServer(kiosk.DetectPort);
            kiosk.CashRegister.Values["Identity"] = new CashRegisterIdentity("3.0", "7", "12", "127.0.0.1");
            // The identity and the beam subscriber are in place before StartPlugins starts the
            // plug-in.
            kiosk.Container.Resolve<ISecurityCameraBeamService>().Subscribe(e => { lock (lights) lights.Add(e.Active); });
            kiosk.PluginManager.StartPlugins(kiosk.Container);
            return kiosk;
        }

        private class DetectionServerHolder : IDisposable
        {
            public DetectionServer Server;

            public void Dispose() => Server?.Dispose();
        }

        [Fact]
        public void CustomerOutOfSightDuringPaymentRaisesAlertSoundAndLightUntilBackInSight()
        {
            var lights = new List<bool>();
            using (var server = new DetectionServerHolder())
            using (var kiosk = Start(server, lights))
            {
                kiosk.Auditory.Values["PlayInformation"] = Fake.Of<ICustomerAuditoryInformationPlaybackHandle>(out var playback);
                Fake revoker = null;
                Alert alert = null;
                // Invoke captures the alert and hands back a new revoker Fake, which is read later
                // to check Revoke.
                kiosk.AlertService.Values["Invoke"] = (Func<object[], object>)(args => { alert = (Alert)args[0]; return Fake.Of<IAlertRevoker>(out revoker); });

                kiosk.StateService.Push(StateChange(ScoStateType.ReceiptPayment, ScoStateTransitionTriggerType.PaymentRequested));
                WaitFor(() => alert != null);
                Assert.Equal("CustomerOutOfSight", alert.Type);
                Assert.Equal(1, kiosk.Auditory.CallCount("PlayInformation"));
                // The server saw a request for register number 7, taken from the cash register
                // identity set in Start.
                Assert.Contains("7", server.Server.Requests);
                // lights collects the Active flag of each beam event, and only the latest one is
                // checked.
                lock (lights) Assert.Equal(true, lights[lights.Count - 1]);

                // From now on the server reports the customer as detected.
                server.Server.Detected = true;
                WaitFor(() => revoker.CallCount("Revoke") == 1);
                Assert.Equal(1, playback.CallCount("Stop"));
                lock (lights) Assert.Equal(false, lights[lights.Count - 1]);
            }
        }

        [Fact]
        public void WithoutSourcesThePaymentStartsWatchedByNoCamera()
        {
            using (var kiosk = new Kiosk("SelfCheckout.SecurityCamera"))
            {
                // Edits the working folder's Config.xml after the Kiosk wrote it but before
                // StartPlugins starts the plug-in.
                var config = XDocument.Load("Config.xml");
                config.Descendants("Sources").Remove();
                config.Save("Config.xml");
                kiosk.Container.Resolve<ISecurityCameraBeamService>().Subscribe(e => { });
                kiosk.PluginManager.StartPlugins(kiosk.Container);

                kiosk.StateService.Push(StateChange(ScoStateType.ReceiptPayment, ScoStateTransitionTriggerType.PaymentRequested));
                Assert.Equal(0, kiosk.AlertService.CallCount("Invoke"));
            }
        }

        [Fact]
        public void CustomerComingIntoSightOpensATransactionAfterTheTimeout()
        {
            var lights = new List<bool>();
            using (var server = new DetectionServerHolder())
            using (var kiosk = Start(server, lights))
            {
                // CurrentState answers AwaitingCustomer whenever the plug-in reads it.
                kiosk.StateService.Values["CurrentState"] = State(ScoStateType.AwaitingCustomer);
                kiosk.StateService.Push(StateChange(ScoStateType.AwaitingCustomer, ScoStateTransitionTriggerType.TransactionClosed));
                WaitFor(() => server.Server.Requests.Count > 0);
                // An attendant mode change arrives between the two AwaitingCustomer changes;
                // Fake.OfClass supplies the abstract mode.
                kiosk.StateService.Push(new ScoAttendantModeChange(Fake.OfClass<ScoStateAttendantMode>()));
                kiosk.StateService.Push(StateChange(ScoStateType.AwaitingCustomer, ScoStateTransitionTriggerType.WorkstationOpened));
                // With nobody detected yet, 300 ms pass without any transition request.
                Thread.Sleep(300);
                Assert.Equal(0, kiosk.StateService.CallCount("RequestTransition"));

                server.Server.Detected = true;
                // Detection then has to lead to exactly one request within WaitFor's 5 s.
                WaitFor(() => kiosk.StateService.CallCount("RequestTransition") == 1);
            }
        }
    }
}
