/*
 * Runs ClientManager against a local CashServer over TCP. Calls go through the method interface,
 * while deposit results and connection loss arrive as callbacks on the Events adapter. Each test
 * therefore waits on the adapter's reset events with a timeout. The three tests cover a full
 * session, loss of the server's watchdog, and a port with no listener.
 */
using System.Net;
using System.Threading;
using com.wn.retail.cm.posif;
using Stubs.CashServer;
using Xunit;

namespace PosIf.Tests
{
    public class CashManagementClientTests
    {
        /// <summary>
        /// Keeps the last deposit and signals each awaited callback. Deposit is assigned before
        /// Deposited is set, so a thread woken by the event sees the value.
        /// </summary>
        private sealed class Events : CashEventsAdapter
        {
            public DepositInfo Deposit;
            public readonly ManualResetEvent Deposited = new ManualResetEvent(false), Disconnected = new ManualResetEvent(false);

            public override void depositDone(SystemInfo info, DepositInfo deposit)
            {
                Deposit = deposit;
                Deposited.Set();
            }

            public override void disconnected() { Disconnected.Set(); }
        }

        /// <summary>
        /// Wraps a value in the one-entry CurrencyAmount array that the start methods take.
        /// </summary>
        private static CurrencyAmount[] Amount(long amount) { return new[] { new CurrencyAmount(0, amount) }; }

        [Fact]
        public void ConnectsDepositsAndDispenses()
        {
            var events = new Events();
            using (var server = new CashServer(1000, 1, 1))
            {
                var client = new ClientManager(events);
                client.connect("127.0.0.1", server.Port, new ClientId(SessionType.POS, "SCO-7"));
                Assert.Equal("SCO-7", server.Terminal);
                LorleRelMethods methods = client.getMethodInterface();

                methods.startDeposit(0, Amount(500), java.util.EnumSet.noneOf(typeof(DepositOption)), "d1", new DenominationCount[0]);
                Assert.True(events.Deposited.WaitOne(5000));
                Assert.Equal(500, events.Deposit.getAmountDetail().getCurrencyAmounts()[0].getAmount());

                methods.startDispense(0, Amount(1200), new DenominationCount[0], java.util.EnumSet.noneOf(typeof(DispenseOption)), "p1");
                // A second dispense, of 301, after the one of 1200 is refused by the server. It
                // surfaces as a MethodException marked as a remote error, and the client stays
                // READY.
                var refused = Assert.Throws<MethodException>(() =>
                    methods.startDispense(0, Amount(301), new DenominationCount[0], java.util.EnumSet.noneOf(typeof(DispenseOption)), "p2"));
                Assert.True(refused.isRemoteError());
                Assert.Same(ClientStatus.READY, client.getClientStatus());
                client.beginUserMethod(false); // another call in progress
                // getClientStatus must answer from another thread while a user method is open, and
                // it must report BUSY. endUserMethod runs before the asserts, so a timed-out wait
                // does not leave the method open.
                var whileBusy = System.Threading.Tasks.Task.Run(() => client.getClientStatus());
                bool answered = whileBusy.Wait(3000);
                client.endUserMethod();
                Assert.True(answered);
                Assert.Same(ClientStatus.BUSY, whileBusy.Result);

                client.disconnect();
                Assert.True(events.Disconnected.WaitOne(5000));
                // Once the client is disconnected, a call fails locally with NOT_CONNECTED.
                var notConnected = Assert.Throws<MethodException>(() => methods.getSystemInfo());
                Assert.Same(ClientLocalError.NOT_CONNECTED, notConnected.getLocalError());
            }
        }

        [Fact]
        public void WatchdogLossDisconnects()
        {
            var events = new Events();
            using (var server = new CashServer(0, 1, 1))
            {
                var client = new ClientManager(events);
                client.connect("127.0.0.1", server.Port, new ClientId(SessionType.POS, "SCO-8"));
                // The connection must last 2.5 seconds while the server's watchdog runs. After
                // StopWatchdog, the client must notice the loss within 6 seconds and report
                // DISCONNECTED.
                Assert.False(events.Disconnected.WaitOne(2500));
                server.StopWatchdog();
                Assert.True(events.Disconnected.WaitOne(6000));
                Assert.Same(ClientStatus.DISCONNECTED, client.getClientStatus());
            }
        }

        [Fact]
        public void ConnectToMissingServerFails()
        {
            // Binding port 0 gets a free port from the system. Stopping the listener leaves
            // nothing on that port, so connect must fail with SERVER_NOT_REACHABLE.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var error = Assert.Throws<MethodException>(() => new ClientManager(new Events()).connect("127.0.0.1", port, new ClientId(SessionType.POS, "x")));
            Assert.Same(ClientLocalError.SERVER_NOT_REACHABLE, error.getLocalError());
        }
    }
}
