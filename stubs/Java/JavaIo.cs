// Stand-in for the java.io and java.net classes of the Java class library that the IKVM-converted
// cash-management client (com.wn.retail.cm.posif) calls: Java's big-endian data streams with modified UTF-8, a byte buffer,
// a print stream, and TCP sockets (client and server) over .NET whose failures surface as java.io.IOException.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class EOFException : IOException { }

    public abstract class InputStream : java.lang.Object
    {
        /// <summary>The next byte, or -1 at the end of the stream.</summary>
        public abstract int read();
        public virtual int available() { return 0; }
        public virtual void close() { }
    }

    public abstract class OutputStream : java.lang.Object
    {
        public abstract void write(int b);

        /// <summary>
        /// Java checks off and len against the array first and throws IndexOutOfBoundsException
        /// before writing anything. Here a bad bound instead gives an IndexOutOfRangeException
        /// after the earlier bytes are already written.
        /// </summary>
        public virtual void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++) write(b[off + i]);
        }

        public virtual void flush() { }
        public virtual void close() { }
    }

    public class FilterInputStream : InputStream
    {
        protected InputStream @in;
        protected FilterInputStream(InputStream @in) { this.@in = @in; }
        public override int read() { return @in.read(); }
        public override int available() { return @in.available(); }
        public override void close() { @in.close(); }
    }

    public class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;
        public FilterOutputStream(OutputStream @out) { this.@out = @out; }
        public override void write(int b) { @out.write(b); }
        public override void write(byte[] b, int off, int len) { @out.write(b, off, len); }
        public override void flush() { @out.flush(); }

        public override void close()
        {
            try { flush(); }
            finally { @out.close(); }
        }
    }

    public class DataInputStream : FilterInputStream
    {
        public DataInputStream(InputStream @in) : base(@in) { }

        private int next()
        {
            int b = @in.read();
            if (b < 0) throw new EOFException();
            return b;
        }

        public bool readBoolean() { return next() != 0; }
        public short readShort() { return (short)((next() << 8) | next()); }
        public int readInt() { return (next() << 24) | (next() << 16) | (next() << 8) | next(); }
        public long readLong() { return ((long)readInt() << 32) | (uint)readInt(); }

        /// <summary>Modified UTF-8 with a two-byte length, as DataOutputStream.writeUTF writes it.</summary>
        public string readUTF()
        {
            // Java's readUTF throws UTFDataFormatException for a malformed byte or a character cut
            // off by the length. This stub checks neither: it decodes any lead byte not of the
            // one- or two-byte form as three bytes, and may read past the stated length.
            int length = (ushort)readShort();
            var text = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                int a = next();
                if (a < 0x80) text.Append((char)a);
                else if ((a & 0xE0) == 0xC0) { text.Append((char)(((a & 0x1F) << 6) | (next() & 0x3F))); i++; }
                else { text.Append((char)(((a & 0x0F) << 12) | ((next() & 0x3F) << 6) | (next() & 0x3F))); i += 2; }
            }
            return text.ToString();
        }
    }

    public class DataOutputStream : FilterOutputStream
    {
        public DataOutputStream(OutputStream @out) : base(@out) { }

        public void writeBoolean(bool v) { write(v ? 1 : 0); }
        public void writeShort(int v) { write((v >> 8) & 0xFF); write(v & 0xFF); }
        public void writeInt(int v) { writeShort(v >> 16); writeShort(v); }
        public void writeLong(long v) { writeInt((int)(v >> 32)); writeInt((int)v); }

        public void writeUTF(string s)
        {
            var bytes = new MemoryStream();
            foreach (char c in s)
            {
                if (c >= 1 && c < 0x80) bytes.WriteByte((byte)c);
                else if (c < 0x800) { bytes.WriteByte((byte)(0xC0 | (c >> 6))); bytes.WriteByte((byte)(0x80 | (c & 0x3F))); }
                else { bytes.WriteByte((byte)(0xE0 | (c >> 12))); bytes.WriteByte((byte)(0x80 | ((c >> 6) & 0x3F))); bytes.WriteByte((byte)(0x80 | (c & 0x3F))); }
            }
            // Java throws UTFDataFormatException for this case. This stub throws a plain
            // IOException instead.
            if (bytes.Length > 65535) throw new IOException("encoded string too long: " + bytes.Length + " bytes");
            writeShort((int)bytes.Length);
            write(bytes.GetBuffer(), 0, (int)bytes.Length);
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly MemoryStream buffer;

        public ByteArrayOutputStream(int size) { buffer = new MemoryStream(size); }
        public override void write(int b) { buffer.WriteByte((byte)b); }
        public override void write(byte[] b, int off, int len) { buffer.Write(b, off, len); }
        public void reset() { buffer.SetLength(0); }
        public int size() { return (int)buffer.Length; }
        public void writeTo(OutputStream @out) { @out.write(buffer.GetBuffer(), 0, (int)buffer.Length); }
    }

    public class PrintStream : java.lang.Object
    {
        private readonly TextWriter writer;

        internal PrintStream(TextWriter writer) { this.writer = writer; }

        public PrintStream(string fileName)
        {
            try { writer = new StreamWriter(fileName) { AutoFlush = true }; }
            catch (System.IO.IOException e) { throw new FileNotFoundException(fileName + " (" + e.Message + ")"); }
            catch (UnauthorizedAccessException e) { throw new FileNotFoundException(fileName + " (" + e.Message + ")"); }
        }

        public PrintStream format(string format, params object[] args)
        {
            lock (writer) writer.Write(java.lang.String.format(format, args));
            writer.Flush();
            return this;
        }

        public void println() { println(""); }

        /// <summary>
        /// Java's PrintStream never throws from println and sets an error flag instead. Here errors
        /// of the writer propagate, and every call flushes.
        /// </summary>
        public void println(string s)
        {
            lock (writer) writer.WriteLine(s);
            writer.Flush();
        }
    }

    public class FileNotFoundException : IOException { public FileNotFoundException(string message) : base(message) { } }
}

namespace java.net
{
    public class UnknownHostException : java.io.IOException { public UnknownHostException(string message) : base(message) { } }
    /// <summary>
    /// In Java, SocketTimeoutException extends InterruptedIOException; this one extends IOException
    /// directly.
    /// </summary>
    public class SocketTimeoutException : java.io.IOException { public SocketTimeoutException(string message) : base(message) { } }

    public sealed class InetAddress : java.lang.Object
    {
        internal readonly IPAddress address;

        private InetAddress(IPAddress address) { this.address = address; }

        public static InetAddress getByName(string host)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address)) return new InetAddress(address);
            try { return new InetAddress(Array.Find(Dns.GetHostAddresses(host), a => a.AddressFamily == AddressFamily.InterNetwork) ?? Dns.GetHostAddresses(host)[0]); }
            catch (Exception e) when (e is SocketException || e is IndexOutOfRangeException) { throw new UnknownHostException(host); }
        }

        public string getHostAddress() { return address.ToString(); }
    }

    public sealed class InetSocketAddress : java.lang.Object
    {
        internal readonly InetAddress address;
        internal readonly int port;

        public InetSocketAddress(InetAddress address, int port)
        {
            this.address = address;
            this.port = port;
        }
    }

    public class Socket : java.lang.Object
    {
        private readonly System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private bool closed;

        public Socket() { }

        internal Socket(System.Net.Sockets.Socket accepted) { socket = accepted; }

        public Socket(string host, int port)
        {
            connect(new InetSocketAddress(InetAddress.getByName(host), port), 0);
        }

        public void connect(InetSocketAddress endpoint, int timeout)
        {
            // A refused connection comes out as a plain java.io.IOException, not as Java's
            // java.net.ConnectException.
            try
            {
                IAsyncResult connecting = socket.BeginConnect(endpoint.address.address, endpoint.port, null, null);
                if (!connecting.AsyncWaitHandle.WaitOne(timeout == 0 ? -1 : timeout))
                {
                    socket.Close();
                    throw new SocketTimeoutException("connect timed out");
                }
                socket.EndConnect(connecting);
            }
            catch (SocketException e) { throw new java.io.IOException(e.Message); }
        }

        public void setSoTimeout(int timeout) { socket.ReceiveTimeout = timeout; }
        public bool isClosed() { return closed; }

        public void close()
        {
            closed = true;
            socket.Close();
        }

        public java.io.InputStream getInputStream() { return new SocketInput(this); }
        public java.io.OutputStream getOutputStream() { return new SocketOutput(this); }

        private sealed class SocketInput : java.io.InputStream
        {
            private readonly Socket owner;
            private readonly byte[] one = new byte[1];

            internal SocketInput(Socket owner) { this.owner = owner; }

            public override int read()
            {
                try { return owner.socket.Receive(one) == 0 ? -1 : one[0]; }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                {
                    throw new SocketTimeoutException("Read timed out");
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { throw new java.io.IOException(e.Message); }
            }

            public override int available()
            {
                try { return owner.socket.Available; }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { throw new java.io.IOException(e.Message); }
            }

            public override void close() { owner.close(); }
        }

        private sealed class SocketOutput : java.io.OutputStream
        {
            private readonly Socket owner;

            internal SocketOutput(Socket owner) { this.owner = owner; }

            public override void write(int b) { write(new[] { (byte)b }, 0, 1); }

            public override void write(byte[] b, int off, int len)
            {
                try { owner.socket.Send(b, off, len, SocketFlags.None); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { throw new java.io.IOException(e.Message); }
            }

            public override void close() { owner.close(); }
        }
    }

    public class ServerSocket : java.lang.Object
    {
        private readonly TcpListener listener;

        /// <summary>
        /// Java binds to every local address when bindAddr is null and reports a port in use as
        /// java.net.BindException. This stub throws NullReferenceException for null and lets
        /// TcpListener's SocketException through.
        /// </summary>
        public ServerSocket(int port, int backlog, InetAddress bindAddr)
        {
            listener = new TcpListener(bindAddr.address, port);
            listener.Start(backlog);
        }

        public int getLocalPort() { return ((IPEndPoint)listener.LocalEndpoint).Port; }

        public Socket accept()
        {
            try { return new Socket(listener.AcceptSocket()); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { throw new java.io.IOException(e.Message); }
        }

        public void close() { listener.Stop(); }
    }
}
