/*
 * Activates single states of the universal controller on a test lane, changes the emulated scale
 * and probes each state until it fires, then checks the trigger and the event it reports. Other
 * tests drive WeighingController and SecurityScaleService directly. They cover taring with retries
 * on a scale that fails a set number of times, reading the weight of a faulty scale, and counting
 * failed reads before the attendant is called. The lane's context collects the fired triggers, and
 * the tests read them in the order they arrived.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CashRegister.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.UniversalController;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using Xunit;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>The universal controller's states (SelfCheckout.SecurityScale.UniversalController) as the state machine activates and probes them.</summary>
    public class WeighingStatesTests
    {
        [Fact]
        public void AnOverloadedScaleDuringTheItemCheckIsAnUnexpectedIncrease()
        {
            using (var lane = new Lane())
            {
                var checkItem = lane.Factory.CreateCheckItemMonitoringState(SecurityLevel.Full);
                checkItem.Activate(lane.Context, new SecurityScaleReceiptItemAddingEvent(0, Receipt.AddRequest("5900000000031", 1000)));
                // An overload during the item check counts as an unexpected increase and is
                // reported with the overload event rather than a weight delta.
                lane.Scale.SetErrorCode(ScaleErrorCode.ScaleOverloaded);

                var fired = lane.ProbeUntilFired(checkItem);
                Assert.Equal(SecurityScaleStateTrigger.UnexpectedWeightIncrease, fired.Item1);
                Assert.IsType<SecurityScaleWeightOverloadedEvent>(fired.Item2);
            }
        }

        [Fact]
        public void TheGuardReportsWeightChangesBeyondTheIgnoredOnes()
        {
            using (var lane = new Lane())
            {
                var guard = lane.Factory.CreateUnexpectedWeightChangeMonitoringState(SecurityLevel.Full);
                guard.Activate(lane.Context, new SecurityScaleTransactionStartEvent());
                lane.Put(8);
                // A change of 8 fires nothing on a direct check.
                guard.CheckForWeightChange(lane.Context);
                Assert.Empty(lane.Context.Fired);

                lane.Put(300);
                var added = lane.ProbeUntilFired(guard);
                Assert.Equal(SecurityScaleStateTrigger.UnexpectedWeightIncrease, added.Item1);
                // The delta is 308, not 300, because the unreported 8 still counts in the change
                // since activation.
                Assert.Equal(308, ((SecurityScaleUnexpectedAddEvent)added.Item2).DeltaWeight);

                // Adding the 308 as unrelated weight makes it expected, so only the later removal
                // of 200 is reported.
                lane.Context.AddUnrelatedWeight(308);
                lane.Put(-200);
                var removed = lane.ProbeUntilFired(guard, 2);
                Assert.Equal(SecurityScaleStateTrigger.UnexpectedWeightDecrease, removed.Item1);
                Assert.Equal(200, ((SecurityScaleUnexpectedRemoveEvent)removed.Item2).DeltaWeight);
            }
        }

        [Fact]
        public void AnEmptiedScaleEndsTheNotEmptyMonitoring()
        {
            using (var lane = new Lane())
            {
                lane.Put(200);
                var notEmpty = lane.Factory.CreateScaleNotEmptyMonitoringState(SecurityLevel.Full);
                notEmpty.Activate(lane.Context, new SecurityScaleNotEmptyEvent());
                // The 200 already on the scale at activation is not a change, so this check fires
                // nothing.
                notEmpty.CheckForWeightChange(lane.Context);
                Assert.Empty(lane.Context.Fired);

                lane.Put(-200);
                // Removing the 200 empties the scale, which ends the monitoring with NoActivity.
                var fired = lane.ProbeUntilFired(notEmpty);
                Assert.Equal(SecurityScaleStateTrigger.NoActivity, fired.Item1);
                Assert.IsType<SecurityScaleWeightReconciledEvent>(fired.Item2);
            }
        }

        [Fact]
        public void TheAttendantsConfirmationGuardsAnOpenReceiptAndEndsOtherwise()
        {
            using (var lane = new Lane())
            {
                var assistance = lane.Factory.CreateAttendantAssistanceActivityState(SecurityLevel.Full);
                assistance.Activate(lane.Context, new SecurityScaleErrorGeneralEvent("scale"));
                // With no receipt set on the cash register, the confirmation fires NoActivity.
                assistance.ConfirmWeight(lane.Context);

                lane.CashRegister.Values["Receipt"] = new SelfCheckout.CashRegister.Entities.Receipt(DateTime.Now,
                    new List<ReceiptPosition> { Receipt.Position("5900000000017", 1000) }, 1, 0, 199,
                    new ReceiptPayments(new List<ReceiptPayment>(), new List<ReceiptPaymentAsDiscount>(), 0, 0), DateTime.Now, 1, null,
                    true, false, false, true, false, null, new PromotionRealizationReport(new List<PromotionRealization>()));
                // A receipt with one position is now present, so the same confirmation fires
                // WeightReconciled instead.
                assistance.ConfirmWeight(lane.Context);

                Assert.Equal(new[] { SecurityScaleStateTrigger.NoActivity, SecurityScaleStateTrigger.WeightReconciled }, lane.Context.Fired.Select(f => f.Item1).ToArray());
            }
        }

        [Fact]
        public void TareIsRepeatedAsOftenAsAskedAndReportsTheScaleError()
        {
            var scale = new FlakyScale { TareFailures = 1 };
            var controller = new WeighingController(Fake.Of<ISecurityScaleStateMachine>(out _), new ScaleMonitor(new ScaleMonitorConfiguration { TimeToWaitBetweenTwoReads = 10 }, scale));

            // Tare(0) makes one attempt. The single scripted failure ends it, and its
            // ScaleOverloaded code comes back in the result.
            var failed = controller.Tare(0);
            Assert.Equal(OperationResult.OperationStateType.Failed, failed.OperationState);
            Assert.Equal((int)ScaleErrorCode.ScaleOverloaded, failed.Errors.Single().ErrorCode);

            scale.TareFailures = 1;
            // With one retry allowed, the first attempt fails and the second succeeds. Tares is
            // therefore 3: one from the earlier call plus two here.
            var tared = controller.Tare(1);
            Assert.Equal(OperationResult.OperationStateType.Success, tared.OperationState);
            Assert.Equal(3, scale.Tares);
        }

        [Fact]
        public void ReadingTheWeightOfAFailingScaleIsADeviceError()
        {
            using (var lane = new Lane())
            {
                var controller = new WeighingController(Fake.Of<ISecurityScaleStateMachine>(out _), lane.Monitor);
                lane.Put(120);
                Assert.Equal(120, controller.GetCurrentWeight().Weight);

                lane.Scale.SetErrorCode(ScaleErrorCode.GeneralError);
                // The monitor polls, so the error reaches the controller only after a later read.
                // The spin waits up to 5000 ms for GetCurrentWeight to throw with GeneralError.
                Assert.True(SpinWait.SpinUntil(() => { try { controller.GetCurrentWeight(); return false; } catch (SecurityScaleDeviceError e) { return e.Errors.Single().ErrorCode == (int)ScaleErrorCode.GeneralError; } }, 5000));
            }
        }

        [Fact]
        public void AScaleThatStaysFaultyCallsTheAttendantOnTheThirdFailedRead()
        {
            using (var lane = new Lane())
            {
                var service = new SecurityScaleService(new WeighingController(Fake.Of<ISecurityScaleStateMachine>(out _), lane.Monitor), lane.Context,
                    Fake.Of<LorleRelRegisterService>(out _), Fake.Of<IEventService>(out _), new TaskExecutor());
                var read = new BlockingCollection<ScaleErrorCode>();
                using (lane.Monitor.Subscribe(e => read.Add(e.Error)))
                {
                    lane.Scale.SetErrorCode(ScaleErrorCode.GeneralError);
                    // Waiting until the monitor has published the error makes every following read
                    // see the faulty scale. The subscription is disposed before the reads start.
                    Assert.True(Scale.WaitFor(read, e => e == ScaleErrorCode.GeneralError));
                }

                service.GetCurrentWeight();
                service.GetCurrentWeight();
                Assert.Empty(lane.Context.Fired);
                // The first two failed reads fire nothing, and the third fires AssistanceRequired
                // exactly once.
                service.GetCurrentWeight();
                Assert.Equal(SecurityScaleStateTrigger.AssistanceRequired, lane.Context.Fired.Single().Item1);
            }
        }

        /// <summary>
        /// Scale stub whose Tare fails a set number of times; GetWeight always returns 0.
        /// </summary>
        private class FlakyScale : ISecurityScale
        {
            public int TareFailures { get; set; }
            public int Tares { get; private set; }

            public int GetWeight() => 0;

            public int Tare()
            {
                Tares++;
                // Tares is counted before the check, so failed attempts count too. The
                // post-decrement throws only while the count was still positive, so TareFailures =
                // 1 fails exactly the next call. After that the count goes negative and every call
                // succeeds.
                if (TareFailures-- > 0)
                    throw new ScaleException(ScaleErrorCode.ScaleOverloaded);
                return 0;
            }

            public void Init(Core.Configuration.Node node) { }
            public void Dispose() { }
        }
    }
}
