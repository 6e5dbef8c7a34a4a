/*
 * Drives both ends of the adapter in one process: the connector runs on a background thread while
 * the peer on the main thread calls it over four consecutive loopback ports. The calls come in a
 * fixed order: sign-on, start, one add per item, then store. After that, events go the other way
 * through the connector's event groups. The main thread reads the POS object's counters directly
 * to show what the adapter passed on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using Stubs.IScan;

namespace Examples
{
    // iscan <first port> <operator> <password> <item code>=<price>...: the adapter listens on four loopback
    // ports for the POS stand-in; the iScan stand-in connects, signs the operator on, sells each item once and
    // stores the transaction; the POS then shows a customer text on iScan, and each side cancels once.
    static class IScan
    {
        public static int Run(string[] args)
        {
            int port = int.Parse(args[0]);
            var prices = new Dictionary<string, long>();
            // Each argument from the fourth on is code=price, e.g. A=150 gives prices["A"] = 150.
            // A repeated code keeps its last price, and an argument without '=' throws.
            for (int i = 3; i < args.Length; i++)
                prices[args[i].Split('=')[0]] = long.Parse(args[i].Split('=')[1]);
            var pos = new PosStandIn(new Dictionary<string, string> { { args[1], args[2] } }, prices);
            // Uses ports port to port+3, the same four the peer connects to below.
            var connector = new IfcIScanConnector(null, port, pos, null, port + 1, pos, null, port + 2, null, port + 3);
            var runner = new Thread(() =>
            {
                // Exceptions from Run are caught and printed, so they do not escape the adapter
                // thread.
                try { connector.Run(); }
                catch (Exception e) { Console.WriteLine("adapter: connection ended ({0})", e.GetType().Name); }
            });
            runner.Start();
            using (var iscan = new IScanPeer("127.0.0.1", port, port + 1, port + 2, port + 3))
            {
                Console.WriteLine("version: " + iscan.Version);
                var signOn = (IfcSignOnReturn)iscan.Call(new SignOnMethod { Name = args[1], Password = args[2] });
                Console.WriteLine("signOn: " + signOn.Result.Id + " " + signOn.PosStatus.Status);
                Console.WriteLine("startTransaction: " + ((IfcStartTransactionReturn)iscan.Call(new StartTransactionMethod())).Result.Id);
                // Items go out in dictionary key order, one unit each. If there is no open
                // transaction, the total prints empty.
                foreach (string code in prices.Keys)
                {
                    var add = (IfcAddItemReturn)iscan.Call(new AddItemMethod { Info = new IfcItemInfo { ItemCode = code, Quantity = 1 } });
                    Console.WriteLine("addItem {0}: {1}, total {2}", code, add.Result.Id, add.PosStatus.OpenTransaction?.TotalWithTax);
                }
                var store = (IfcStoreTransactionReturn)iscan.Call(new StoreTransactionMethod());
                Console.WriteLine("storeTransaction: " + store.Result.Id + " " + store.PosStatus.Status + ", stored " + pos.Stored.Count);
                IfcResult result;
                connector.PosEventsGroup.CustomerStatusText(new IfcMessage { UntranslatableText = "Thank you" }, out result);
                Console.WriteLine("customerStatusText: " + result.Id + ", iScan shows \"" + string.Join("|", iscan.CustomerTexts) + "\"");
                Console.WriteLine("cancel: " + ((IfcCancelReturn)iscan.Call(new CancelMethod())).Result.Id + ", POS cancels " + pos.Cancels);
                connector.CancelPosEventsGroup.CancelPosEvent(out result);
                Console.WriteLine("cancelPosEvent: " + result.Id + ", iScan cancelled " + iscan.CancelledPosEvents);
            }
            // Waits for the adapter thread only after the using block has disposed the peer.
            runner.Join();
            return 0;
        }
    }
}
