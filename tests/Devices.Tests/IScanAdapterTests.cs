using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using Stubs.IScan;
using Xunit;

namespace Devices.Tests
{
    // The adapter listens on four loopback ports; the iScan stand-in connects to them.
    public class IScanAdapterTests : IDisposable
    {
        private readonly PosStandIn pos = new PosStandIn(
            new Dictionary<string, string> { { "op1", "secret" } }, new Dictionary<string, long> { { "5901234123457", 199 } });
        private readonly IfcIScanConnector connector;
        private readonly IScanPeer iscan;
        private Exception runEnded;
        private readonly Thread runner;

        public IScanAdapterTests()
        {
            int[] ports = FreePorts(4);
            connector = new IfcIScanConnector(null, ports[0], pos, null, ports[1], pos, null, ports[2], null, ports[3]);
            // Run blocks, so it gets its own thread, and the exception it ends with is kept in
            // runEnded for the disconnect test. IsBackground stops a still-running connector from
            // holding the test process open.
            runner = new Thread(() => { try { connector.Run(); } catch (Exception e) { runEnded = e; } }) { IsBackground = true };
            runner.Start();
            iscan = new IScanPeer("127.0.0.1", ports[0], ports[1], ports[2], ports[3]);
        }

        private static int[] FreePorts(int n)
        {
            var listeners = new TcpListener[n];
            var ports = new int[n];
            // Port 0 lets the system choose a free port. All listeners stay open until every port
            // is read, so the four ports differ, and then they are stopped so the connector can
            // bind them.
            for (int i = 0; i < n; i++) { listeners[i] = new TcpListener(IPAddress.Loopback, 0); listeners[i].Start(); ports[i] = ((IPEndPoint)listeners[i].LocalEndpoint).Port; }
            foreach (var l in listeners) l.Stop();
            return ports;
        }

        /// <summary>
        /// Disposing the peer disconnects it, which ends Run, as the last test shows.
        /// </summary>
        public void Dispose() { iscan.Dispose(); }

        [Fact]
        public void CallsReachThePosWithTheirDataAndItsAnswersReachIScan()
        {
            iscan.Call(new SignOnMethod { Name = "op1", Password = "secret" });
            iscan.Call(new StartTransactionMethod());
            iscan.Call(new AddItemMethod { Info = new IfcItemInfo { ItemCode = "5901234123457", Quantity = 2 } });
            var store = (IfcStoreTransactionReturn)iscan.Call(new StoreTransactionMethod { ConfirmedCustomerAge = 18 });

            // The single stored transaction holds the added item with its code and a quantity of
            // 2.
            var item = (IfcItemEntry)pos.Stored.Single().ItemEntries[0];
            Assert.Equal("5901234123457", item.ItemId);
            Assert.Equal(2, item.ItemQuantity);
            Assert.Equal(IfcResult.IFC_OK, store.Result.Id);
            Assert.Equal(IfcPOSStatus.STATUS_OPERATOR_SIGNED_ON, store.PosStatus.Status);
        }

        [Fact]
        public void PosEventReachesIScan()
        {
            IfcResult result;
            connector.PosEventsGroup.CustomerStatusText(new IfcMessage { UntranslatableText = "Please wait" }, out result);
            Assert.Equal(IfcResult.IFC_OK, result.Id);
            Assert.Equal(new[] { "Please wait" }, iscan.CustomerTexts);
        }

        [Fact]
        public void CancelsBothWaysAndEndsRunOnDisconnect()
        {
            var cancel = (IfcCancelReturn)iscan.Call(new CancelMethod());
            Assert.Equal(IfcResult.IFC_OK, cancel.Result.Id);
            Assert.Equal(1, pos.Cancels);
            IfcResult result;
            connector.CancelPosEventsGroup.CancelPosEvent(out result);
            Assert.Equal(IfcResult.IFC_OK, result.Id);
            Assert.Equal(1, iscan.CancelledPosEvents);
            iscan.Dispose();
            Assert.True(runner.Join(5000));
            // The disconnect surfaces in Run as an EndOfStreamException rather than a normal
            // return.
            Assert.IsType<EndOfStreamException>(runEnded);
        }
    }
}
