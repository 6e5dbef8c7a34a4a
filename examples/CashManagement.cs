/*
 * Drives a client against a cash server created in the same process and turns the client's
 * asynchronous callbacks into waits. The Events adapter overrides only depositDone and
 * disconnected. Each of them prints and sets a ManualResetEvent that Run blocks on with a timeout.
 * Every request and reply is printed to the console as it happens.
 */
using System;
using System.Threading;
using com.wn.retail.cm.posif;
using Stubs.CashServer;

namespace Examples
{
    // posif <cash held by the server> <deposit> <dispense>...: starts the cash-management server stand-in on
    // 127.0.0.1, connects a POS session, deposits (the server pushes depositDone), dispenses each amount (a
    // refused one arrives as MethodException), then lets the server stop its watchdog tokens and waits for
    // the client to report the lost connection.
    static class CashManagement
    {
        private sealed class Events : CashEventsAdapter
        {
            /// <summary>
            /// Both start unset; the overridden callbacks set them and Run waits on them.
            /// </summary>
            public readonly ManualResetEvent Disconnected = new ManualResetEvent(false), Deposited = new ManualResetEvent(false);

            public override void depositDone(SystemInfo info, DepositInfo deposit)
            {
                Console.WriteLine("event depositDone: " + deposit);
                Deposited.Set();
            }

            public override void disconnected()
            {
                Console.WriteLine("event disconnected");
                Disconnected.Set();
            }
        }

        public static int Run(string[] args)
        {
            var events = new Events();
            // args[0] is parsed as a long, so a non-numeric value throws FormatException before
            // the server or client is created.
            using (var server = new CashServer(long.Parse(args[0]), 1, 1))
            {
                var client = new ClientManager(events);
                Console.WriteLine("interface " + client.getInterfaceVersion() + ", library revision " + client.getLibraryRevision());
                Console.WriteLine("connect: " + client.connect("127.0.0.1", server.Port, new ClientId(SessionType.POS, "SCO-1")));
                LorleRelMethods methods = client.getMethodInterface();
                Console.WriteLine("getSystemInfo: " + methods.getSystemInfo());
                // The deposit asks for one amount parsed from args[1], with an empty option set
                // and no denomination breakdown.
                Console.WriteLine("startDeposit: " + methods.startDeposit(0, new[] { new CurrencyAmount(0, long.Parse(args[1])) },
                    java.util.EnumSet.noneOf(typeof(DepositOption)), "deposit", new DenominationCount[0]));
                // The WaitOne result is ignored, so after 5 seconds without depositDone the run
                // continues anyway.
                events.Deposited.WaitOne(5000);
                // Every argument after the deposit is a separate dispense; only MethodException is
                // caught, so any other exception ends the run.
                for (int i = 2; i < args.Length; i++)
                {
                    try
                    {
                        Console.WriteLine("startDispense " + args[i] + ": " + methods.startDispense(0, new[] { new CurrencyAmount(0, long.Parse(args[i])) },
                            new DenominationCount[0], java.util.EnumSet.noneOf(typeof(DispenseOption)), "dispense"));
                    }
                    catch (MethodException e)
                    {
                        Console.WriteLine("startDispense " + args[i] + ": MethodException " + e);
                    }
                }
                Console.WriteLine("server holds " + server.Cash + "; stopping the watchdog");
                server.StopWatchdog();
                // Waits up to 10 seconds; the status printed next shows what the client reports
                // even if the wait timed out.
                events.Disconnected.WaitOne(10000);
                Console.WriteLine("client status: " + client.getClientStatus());
            }
            // Returns 0 even when dispenses were refused or a wait timed out.
            return 0;
        }
    }
}
