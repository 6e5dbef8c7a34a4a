using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.UniversalController;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Services;
using WeightLearning;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>
    /// The universal controller's parts on one lane: SelfCheckout.Devices's scale emulator read by a ScaleMonitor, the
    /// weight-learning stand-in on 127.0.0.1, the state factory, and a context for the states.
    /// </summary>
    internal class Lane : IDisposable
    {
        public SecurityScaleEmulator Scale { get; } = new SecurityScaleEmulator();
        public ScaleMonitor Monitor { get; }
        public WeightLearningServer Server { get; } = new WeightLearningServer(FreePort());
        public UniversalWeighingControllerBehaviorsConfiguration Behaviors { get; } = new UniversalWeighingControllerBehaviorsConfiguration();
        public EventAggregator Aggregator { get; } = new EventAggregator();
        public Fake CashRegister;
        public SecurityScaleStateFactory Factory { get; }
        public FakeContext Context { get; } = new FakeContext();

        public Lane()
        {
            // TimeToWaitBetweenTwoReads is set to 10 so that weight changes reach subscribers soon
            // after Put.
            Monitor = new ScaleMonitor(new ScaleMonitorConfiguration { TimeToWaitBetweenTwoReads = 10 }, Scale);
            // The idle time before the item check reports a zero weight is shortened so that tests
            // of that case do not wait long.
            Behaviors.CheckItem.IdleTimeBeforeReportingZeroWeight = 300;
            Fake payments;
            Factory = new SecurityScaleStateFactory(Behaviors, Aggregator, Fake.Of<LorleRelRegisterService>(out CashRegister), Fake.Of<IPaymentService>(out payments),
                new WeightManagementService(new TaskExecutor(), new WeightManagementRestService(new WebServiceConfig { Url = Server.Url })), Monitor);
        }

        /// <summary>Puts weight on the scale (or takes it off) and waits until the monitor has read it.</summary>
        public void Put(int weight)
        {
            var read = new BlockingCollection<int>();
            var expected = Scale.GetWeight() + weight;
            Scale.IncrementWeight(weight);
            // The monitor adds each read's LastKnownWeight to the collection. WaitFor drops
            // earlier readings until one equals the expected total (e.g. 0 + 250 = 250), and the
            // subscription ends when the wait does.
            using (Monitor.Subscribe(e => read.Add(e.LastKnownWeight)))
            {
                Xunit.Assert.True(SelfCheckout.SecurityScale.Tests.Scale.WaitFor(read, w => w == expected), $"the monitor did not read {expected} g");
            }
        }

        /// <summary>Probes the state (as the service's 1 s loop does) until the context was told something.</summary>
        public Tuple<SecurityScaleStateTrigger, SecurityScaleEvent> ProbeUntilFired(ISecurityScaleState state, int count = 1)
        {
            var until = DateTime.Now.AddSeconds(10);
            // Each pass calls CheckForWeightChange on the given state with the fake context, every
            // 20 ms for up to 10 s.
            while (Context.Fired.Count < count && DateTime.Now < until)
            {
                state.CheckForWeightChange(Context);
                System.Threading.Thread.Sleep(20);
            }

            // count is 1-based: count 2 returns Fired[1], the second trigger. Returns null when
            // fewer triggers were fired in time.
            return Context.Fired.Count < count ? null : Context.Fired[count - 1];
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The listener is stopped at once
            // so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
