/*
 * Round-trips the wire types through both of their forms. One is the braces-and-brackets text of
 * toString and parse. The other is the binary form that one TransportChannel writes to a socket
 * and another reads back. The class implements ILog and IChannelMonitor with empty members so it
 * can pass itself as both to each channel. A plain TcpListener reads raw bytes to fix the binary
 * layout of a string.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.wn.retail.cm.posif;
using Xunit;

namespace PosIf.Tests
{
    public class CodecTests : ILog, IChannelMonitor
    {
        ILog.LogLevel ILog.getLevel() { return ILog.LogLevel.INFO; }
        void ILog.log(ILog.LogLevel level, string message, params object[] args) { }
        void ILog.logException(ILog.LogLevel level, System.Exception exception, string message, params object[] args) { }
        void IChannelMonitor.channelDown(int i, ChannelException.Error error) { }

        [Fact]
        public void TextFormRoundTrips()
        {
            var deposit = new DepositInfo(OperationStatus.SUCCESS,
                new AmountDetail(new[] { new CurrencyAmount(1, 2500) }, new[] { new DenominationCount(3, 4) }), true, 2, new[] { true, false });
            string text = deposit.toString();
            // Enums are written by name, nested objects in braces, arrays in brackets, and
            // booleans and numbers as they are.
            Assert.Equal("{SUCCESS, {[{1, 2500}], [{3, 4}]}, true, 2, [true, false]}", text);
            var parsed = new DepositInfo();
            parsed.parse(new Parser(text));
            Assert.Equal(text, parsed.toString());

            // A terminal id that holds a quote and a backslash must come back unchanged through
            // the text form.
            var client = new ClientId(SessionType.POS, "a\"b\\c");
            var parsedClient = new ClientId();
            parsedClient.parse(new Parser(client.toString()));
            Assert.Equal("a\"b\\c", parsedClient.getTerminalId());
            // An OperationStatus name that does not exist makes parse throw ParseException.
            Assert.Throws<java.text.ParseException>(() => new DepositInfo().parse(new Parser("{BOGUS, null, true, 0, null}")));
        }

        [Fact]
        public void BinaryFormRoundTripsOverSocket()
        {
            var listener = new java.net.ServerSocket(0, 1, java.net.InetAddress.getByName("127.0.0.1"));
            var sender = new TransportChannel(0, this, this);
            // The two channels are joined over loopback: the sender uses the client socket and the
            // receiver the accepted one.
            sender.open(new java.net.Socket("127.0.0.1", listener.getLocalPort()));
            var receiver = new TransportChannel(1, this, this);
            receiver.open(listener.accept());

            var options = java.util.EnumSet.noneOf(typeof(DepositOption));
            options.add(DepositOption.values().Last());
            var date = new java.util.Date(1234567890123L);
            // The receiver reads these back in exactly this order, after switchDirection has been
            // called.
            sender.outgoingCall("ab");
            // Non-ASCII characters, a negative amount and a null object cover the edge cases of
            // the encoding.
            sender.putObject(new ClientId(SessionType.BANKING, "ü€"));
            sender.putEnumSet(options);
            sender.putDate(date);
            sender.putArray(new[] { new CurrencyAmount(0, -5L) });
            sender.putObject((ISerialize)null);
            sender.switchDirection();

            Assert.Equal("ab", receiver.incomingCall());
            var client = (ClientId)receiver.getObject(typeof(ClientId));
            Assert.Same(SessionType.BANKING, client.getSessionType());
            Assert.Equal("ü€", client.getTerminalId());
            Assert.Equal(options.toString(), receiver.getEnumSet(typeof(DepositOption)).toString());
            Assert.Equal(date.getTime(), receiver.getDate().getTime());
            Assert.Equal(-5L, ((CurrencyAmount)receiver.getArray(typeof(CurrencyAmount))[0]).getAmount());
            Assert.Null(receiver.getObject(typeof(ClientId)));

            // the wire layout: a present string is flag 01, length 00 02, bytes 61 62
            var rawListener = new TcpListener(IPAddress.Loopback, 0);
            rawListener.Start();
            var writer = new TransportChannel(2, this, this);
            writer.open(new java.net.Socket("127.0.0.1", ((IPEndPoint)rawListener.LocalEndpoint).Port));
            var peer = rawListener.AcceptTcpClient();
            writer.putString("ab");
            writer.endCall();
            var bytes = new byte[5];
            peer.GetStream().Read(bytes, 0, 5);
            Assert.Equal(new byte[] { 1, 0, 2, 0x61, 0x62 }, bytes);
            listener.close();
            rawListener.Stop();
        }
    }
}
