/*
 * Drives the scale monitor with an emulated scale, and the weight-learning service against a local
 * server, checking what each publishes or answers. The monitor test makes one change at a time and
 * waits for the matching event. The learning test records an accepted weight and then asks for it
 * back, both directly over REST and through the service.
 */
using System;
using System.Collections.Concurrent;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.UniversalController;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Entities;
using SelfCheckout.SecurityScale.UniversalController.Services;
using WeightLearning;
using Xunit;

namespace SelfCheckout.SecurityScale.Tests
{
    public class UniversalControllerTests
    {
        [Fact]
        public void ScaleMonitorPublishesTheWeightAndTheErrorsOfTheScale()
        {
            var scale = new SecurityScaleEmulator();
            // A 10 ms read interval keeps each awaited event close behind the change that causes
            // it.
            var monitor = new ScaleMonitor(new ScaleMonitorConfiguration { TimeToWaitBetweenTwoReads = 10 }, scale);
            var events = new BlockingCollection<ScaleStateChangedEvent>();
            using (monitor.Subscribe(events.Add))
            {
                scale.IncrementWeight(250);
                Assert.True(Scale.WaitFor(events, e => e.Error == ScaleErrorCode.NoError && e.LastKnownWeight == 250));

                scale.SetErrorCode(ScaleErrorCode.ScaleOverloaded);
                Assert.True(Scale.WaitFor(events, e => e.Error == ScaleErrorCode.ScaleOverloaded && e.LastKnownWeight == 250));

                scale.SetErrorCode(ScaleErrorCode.NoWaitPossible);
                // While NoWaitPossible is set, the event carries 0 as the weight. Clearing the
                // error brings back the 250 still on the emulator.
                Assert.True(Scale.WaitFor(events, e => e.Error == ScaleErrorCode.NoWaitPossible && e.LastKnownWeight == 0));

                scale.SetErrorCode(ScaleErrorCode.NoError);
                Assert.True(Scale.WaitFor(events, e => e.Error == ScaleErrorCode.NoError && e.LastKnownWeight == 250));
            }
        }

        [Fact]
        public void TheWeightPerItemIsLearnedAndChecked()
        {
            using (var server = new WeightLearningServer(Lane.FreePort()))
            {
                var restService = new WeightManagementRestService(new WebServiceConfig { Url = server.Url });
                var service = new WeightManagementService(new TaskExecutor(), restService);
                var twoCans = Receipt.AddRequest("5901234123457", 2000);

                service.SignalWeightAccepted(twoCans, 500);
                // Learning goes through the TaskExecutor, so the test polls the REST service for
                // up to 5000 ms until it accepts 250 for that code. That is half of the 500 given
                // for the two-can request.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => restService.IsWeightAcceptable("5901234123457", 250).IsAcceptable, 5000));

                Assert.True(service.IsWeightAcceptable(twoCans, 500).IsAcceptable);
            }
        }
    }
}
