// Stand-in for the cash-management server that the POS interface client (com.wn.retail.cm.posif) connects to. It listens
// on 127.0.0.1 for the method, event and watchdog connections and speaks the client's wire format
// through the client's own TransportChannel: remoteConnect is answered with the event and watchdog
// ports, the session is confirmed with the remoteConnected event, deposits and dispenses change the
// cash it holds (a dispense above it is refused with INSUFFICIENT_MONEY), a finished deposit is pushed
// as depositDone, and a watchdog token is sent each period until StopWatchdog.
using System;
using System.Linq;
using System.Threading;
using com.wn.retail.cm.posif;
using java.net;

namespace Stubs.CashServer
{
    /// <summary>
    /// Binds its three server sockets to free ports with a backlog of one, and serves a single
    /// accepted client on one background thread. Each call reads its parameters, calls
    /// switchDirection, writes a null or error reply object ahead of any results, then calls
    /// endCall. Serve accepts the event and watchdog sockets only after the remoteConnect reply is
    /// written, and waits for both before it sends remoteConnected. Each watchdog token is one byte
    /// written and one byte read back. Cash changes through Interlocked, and journalKey rises once
    /// per deposit or accepted dispense. An unknown call closes the method channel and ends Serve.
    /// </summary>
    public class CashServer : IChannelMonitor, ILog, IDisposable
    {
        private readonly ServerSocket methods, events, watchdog;
        private readonly TransportChannel methodChannel, eventChannel;
        private readonly int periodSeconds, timeoutSeconds;
        private volatile bool sendTokens = true;
        private Socket watchdogSocket;
        private long cash, journalKey;

        public string Terminal { get; private set; }
        public long Cash { get { return Interlocked.Read(ref cash); } }
        public int Port { get { return methods.getLocalPort(); } }

        public CashServer(long cash, int periodSeconds, int timeoutSeconds)
        {
            this.cash = cash;
            this.periodSeconds = periodSeconds;
            this.timeoutSeconds = timeoutSeconds;
            InetAddress local = InetAddress.getByName("127.0.0.1");
            methods = new ServerSocket(0, 1, local);
            events = new ServerSocket(0, 1, local);
            watchdog = new ServerSocket(0, 1, local);
            methodChannel = new TransportChannel(0, this, this);
            eventChannel = new TransportChannel(1, this, this);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private SystemInfo Info()
        {
            return new SystemInfo(ClientStatus.READY, journalKey, new DeviceInfo[0]);
        }

        private void Serve()
        {
            try
            {
                methodChannel.open(methods.accept());
                while (true)
                {
                    string name = methodChannel.incomingCall();
                    switch (name)
                    {
                        case "remoteConnect":
                            methodChannel.getString();
                            Terminal = ((ClientId)methodChannel.getObject(typeof(ClientId))).getTerminalId();
                            methodChannel.switchDirection();
                            Reply(null);
                            methodChannel.putBoolean(true); // RemoteConnectResponse
                            methodChannel.putInt(events.getLocalPort());
                            methodChannel.putInt(watchdog.getLocalPort());
                            methodChannel.putInt(periodSeconds);
                            methodChannel.putInt(timeoutSeconds);
                            methodChannel.endCall();
                            eventChannel.open(events.accept());
                            watchdogSocket = watchdog.accept();
                            new Thread(Tokens) { IsBackground = true }.Start();
                            SendEvent("remoteConnected", ch => ch.putObject(Info()));
                            break;
                        case "getSystemInfo":
                            methodChannel.switchDirection();
                            Reply(null);
                            methodChannel.putObject(Info());
                            methodChannel.endCall();
                            break;
                        case "remoteGetClientStatus":
                            methodChannel.switchDirection();
                            Reply(null);
                            methodChannel.putEnum(ClientStatus.READY);
                            methodChannel.endCall();
                            break;
                        case "startDeposit":
                            methodChannel.getInt();
                            var deposited = (CurrencyAmount[])methodChannel.getArray(typeof(CurrencyAmount));
                            methodChannel.getEnumSet(typeof(DepositOption));
                            methodChannel.getString();
                            methodChannel.getArray(typeof(DenominationCount));
                            methodChannel.switchDirection();
                            Interlocked.Add(ref cash, Sum(deposited));
                            journalKey++;
                            Reply(null);
                            methodChannel.putObject(Info());
                            methodChannel.endCall();
                            var done = new DepositInfo(OperationStatus.SUCCESS, new AmountDetail(deposited, new DenominationCount[0]), false, 0, new bool[0]);
                            SendEvent("depositDone", ch => { ch.putObject(Info()); ch.putObject(done); });
                            break;
                        case "startDispense":
                            methodChannel.getInt();
                            var requested = (CurrencyAmount[])methodChannel.getArray(typeof(CurrencyAmount));
                            methodChannel.getArray(typeof(DenominationCount));
                            methodChannel.getEnumSet(typeof(DispenseOption));
                            methodChannel.getString();
                            methodChannel.switchDirection();
                            long amount = Sum(requested);
                            if (amount > Cash)
                            {
                                Reply(new MethodException(MethodError.INSUFFICIENT_MONEY, "cannot dispense " + amount + ", holding " + Cash));
                                methodChannel.endCall();
                                break;
                            }
                            Interlocked.Add(ref cash, -amount);
                            journalKey++;
                            Reply(null);
                            methodChannel.putObject(Info());
                            methodChannel.endCall();
                            break;
                        default: // the parameters of an unknown call cannot be skipped
                            methodChannel.close();
                            return;
                    }
                }
            }
            catch (ChannelException) { } // client gone
        }

        private static long Sum(CurrencyAmount[] amounts)
        {
            return amounts == null ? 0 : amounts.Sum(a => a.getAmount());
        }

        private void Reply(MethodException error)
        {
            methodChannel.putObject(error == null ? null : (ISerialize)new SerializableMethodException(error));
        }

        /// <summary>Pushes an event; the client answers only when its handler fails, so no reply is read.</summary>
        public void SendEvent(string name, Action<TransportChannel> parameters)
        {
            lock (eventChannel)
            {
                eventChannel.outgoingCall(name);
                parameters(eventChannel);
                eventChannel.endCall();
            }
        }

        private void Tokens()
        {
            try
            {
                java.io.InputStream input = watchdogSocket.getInputStream();
                java.io.OutputStream output = watchdogSocket.getOutputStream();
                while (sendTokens)
                {
                    output.write(1);
                    if (input.read() < 0) return;
                }
            }
            catch (java.io.IOException) { } // client gone
        }

        /// <summary>Stops sending watchdog tokens, as a server that hangs would.</summary>
        public void StopWatchdog() { sendTokens = false; }

        public void channelDown(int id, ChannelException.Error error) { }
        public ILog.LogLevel getLevel() { return ILog.LogLevel.INFO; }
        public void log(ILog.LogLevel level, string message, params object[] args) { }
        public void logException(ILog.LogLevel level, Exception exception, string message, params object[] args) { }

        public void Dispose()
        {
            sendTokens = false;
            methodChannel.close();
            eventChannel.close();
            if (watchdogSocket != null) watchdogSocket.close();
            methods.close();
            events.close();
            watchdog.close();
        }
    }
}
