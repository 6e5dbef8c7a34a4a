/*
 * Carries remote calls over one socket as a stream of typed values in the java.io Data stream
 * format. Writes go to an in-memory buffer and reach the socket only when switchDirection or
 * endCall flushes it, while reads come straight from the socket input. Each nullable value is sent
 * as a boolean presence flag and then its payload; arrays, sets and objects add an int count or
 * recurse through the same put and get methods, so both peers must make the same calls in the same
 * order with the same types. open must run before any other call, because it creates the streams
 * every method shares. On an I/O failure, errorOccurred closes the streams and socket, tells the
 * monitor the channel is down and hands back the ChannelException that the caller throws.
 */
namespace com.wn.retail.cm.posif {
    /// <summary>
    /// Instance fields are used without locks. Only the log output and the trace key counter are
    /// guarded, by the static mutex that all instances share.
    /// </summary>
    [IKVM.Attributes.ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.IChannel" })]
    public sealed class TransportChannel : java.lang.Object, IChannel {
        // Set to TRACE in the static constructor. It is the threshold for turning tracing on and also
        // the level every trace line is written at.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        private static ILog.LogLevel DEBUG_LOG_LEVEL;
        private const bool USE_BUFFERED_OUTPUT = true;
        // Initial capacity in bytes of the output buffer. ByteArrayOutputStream grows past it as
        // needed, so larger calls still fit; this only sizes the first allocation.
        private const int INITIAL_OUTPUT_BUFFER_SIZE = 1000;
        // Channel number. It goes into every trace line as "[id]: " and is passed to the monitor
        // when the channel goes down.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private int _id;
        // Receives channelDown from errorOccurred on each failure that goes through that path.
        // flushOutput, open and close never notify it.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private IChannelMonitor _monitor;
        // Holds every byte written through @out since the last flush or reset. flushOutput sends
        // its contents and empties it, and outgoingCall discards whatever is left in it.
        private java.io.ByteArrayOutputStream outputBuffer;
        // Closed by close and by errorOccurred, which is how the channel is torn down.
        private java.net.Socket socket;
        // Reads come directly from the socket's input stream, so a get blocks until the peer has
        // flushed enough bytes.
        private java.io.DataInputStream @in;
        // Written only by flushOutput, in one block per flush.
        private java.io.DataOutputStream socketOut;
        // Every put method writes here. Because it wraps outputBuffer and not the socket, nothing
        // reaches the peer until a flush.
        private java.io.DataOutputStream @out;
        // Static, so one lock covers log calls and key increments for all channels in the process.
        private static object _logMutex;
        // Fixed at construction. When it is false, log returns before formatting, so trace
        // arguments cost only their boxing.
        private bool _debug;
        private ILog _logger;
        // Shared by all instances, so the keys seen in one channel's trace rise but can skip
        // values used by other channels.
        private static int _nextKey;
        // Created lazily by getCallerID and passed to Class.newInstance in getObject.
        [System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID callerID;
        
        // The body is empty, so calling it has no effect.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void hx() {
        }
        
        // Stores the collaborators but opens nothing. open must be called before any get, put or
        // flush, since the stream fields stay null until then. logger must not be null, because
        // its level is read at once.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)188, (byte)136, (byte)103, (byte)103, (byte)103, (byte)127, (byte)2 })]
        public TransportChannel(int id, IChannelMonitor monitor, ILog logger) {
            _id = id;
            _monitor = monitor;
            _logger = logger;
            // Enum compareTo compares declaration order, so any logger level declared at or after
            // TRACE turns tracing on. A level declared before it leaves tracing off for this
            // instance's whole lifetime.
            _debug = _logger.getLevel().compareTo((java.lang.Enum)DEBUG_LOG_LEVEL) >= 0;
        }
        
        // Formats the message with java.lang.String.format and prefixes the channel id. For
        // example, with id 3 and args {42}, "getInt() = %d" is logged as "[3]: getInt() = 42". The
        // lock keeps lines from different channels from being passed to the logger at the same
        // time.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)162, (byte)78, (byte)136, (byte)140, (byte)31, (byte)20, (byte)245, (byte)69 })]
        private void log(string format, params object[] args) {
            if (_debug) {
                lock (_logMutex) {
                    _logger.log(DEBUG_LOG_LEVEL, "[%d]: %s", new object[]{java.lang.Integer.valueOf(_id), java.lang.String.format(format, args)});
                }
            }
        }
        
        // Reads a one-byte presence flag. If the flag is true, it reads a modified UTF-8 string (a
        // two-byte length, then the bytes). If it is false, it returns null. An IOException
        // becomes the exception built by errorOccurred, so the channel is already closed when this
        // method throws.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)132, (byte)141, (byte)108, (byte)117, (byte)196, (byte)126, (byte)162, (byte)129 })]
        public string getString() {
            try { 
                if (@in.readBoolean()) {
                    string value = @in.readUTF();
                    log("getString() = \"%s\"", new object[]{
                                value});
                    return value;
                }
                log("getString() = null", new object[0]);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
            return null;
        }
        
        // Writes the same layout that getString reads. For example, "ab" becomes 01 00 02 61 62 (5
        // bytes), and null becomes the single byte 00. writeUTF throws if the encoded string
        // exceeds 65535 bytes, and that takes the channel down like any other IOException.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)241, (byte)131, (byte)117, (byte)108, (byte)206, (byte)113, (byte)189, (byte)129, (byte)140 })]
        public void putString(string s) {
            try { 
                if (s != null) {
                    log("putString(\"%s\")", new object[]{
                                s});
                    @out.writeBoolean(true);
                    @out.writeUTF(s);
                } else {
                    log("putString(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Sends the whole buffer to the socket in one writeTo, flushes socketOut, then resets the
        // buffer. An empty buffer returns at once without touching the socket or logging. For
        // example, after putInt(7) and putBoolean(true) the size is 5 (4 + 1), so 5 bytes are sent
        // and "flushOutput: 5 bytes" is traced.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)113, (byte)226, (byte)70, (byte)140, (byte)132, (byte)113, (byte)107, (byte)255, (byte)7, (byte)75, (byte)129, (byte)122, (byte)176, (byte)100, (byte)122 })]
        private void flushOutput() {
            int size = 0;
            try { 
                size = outputBuffer.size();
                if (size > 0) {
                    // The reset comes only after the write and flush succeed, so on failure the
                    // bytes stay in the buffer.
                    outputBuffer.writeTo((java.io.OutputStream)socketOut);
                    socketOut.flush();
                    outputBuffer.reset();
                } else {
                    return;
                }
            } catch (System.Exception ex) {
                // Only exceptions that map to java.lang.Exception are turned into a
                // ChannelException. Any other is rethrown unchanged.
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
                // This failure path throws error SERIALIZATION_ERROR directly and skips errorOccurred, so the
                // socket is not closed and the monitor is not told.
                log("flushOutput (size=%d) failed", new object[]{
                            java.lang.Integer.valueOf(size)});
                throw new ChannelException(ChannelException.Error.SERIALIZATION_ERROR);
            }
            // Reached only after a successful send, because the empty case returned early and the
            // failure case threw.
            if (size > 0) {
                log("flushOutput: %d bytes", new object[]{
                            java.lang.Integer.valueOf(size)});
            }
        }
        
        // Closes the input stream, the socket output stream and the socket, each in its own try,
        // so one failing close does not stop the others. It then reports error NETWORK_ERROR to the monitor.
        // It returns the exception instead of throwing it, which lets every caller write "throw
        // errorOccurred()" as the last statement of a catch. outputBuffer and @out are left as
        // they are; only open replaces them.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)44, (byte)159, (byte)3, (byte)225, (byte)71, (byte)223, (byte)3, (byte)225, (byte)70, (byte)159, (byte)3, (byte)193, (byte)102, (byte)146 })]
        private ChannelException errorOccurred() {
            try { 
                ((java.io.FilterInputStream)@in).close();
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
            }
            try { 
                ((java.io.FilterOutputStream)socketOut).close();
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
            }
            try { 
                socket.close();
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
            }
            // NETWORK_ERROR is the same error that open throws when it cannot get the socket's streams.
            ChannelException.Error error = ChannelException.Error.NETWORK_ERROR;
            _monitor.channelDown(_id, error);
            return new ChannelException(error);
        }
        
        // Increments under the shared mutex and returns the new value, so the first key is 1 and
        // no two calls get the same key. It runs even when tracing is off, because callers fetch a
        // key before logging.
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)162, (byte)70, (byte)140, (byte)25 })]
        private static int getNextKey() {
            lock (_logMutex) {
                _nextKey = _nextKey + 1;
                return _nextKey;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)154, (byte)108, (byte)122, (byte)144, (byte)129 })]
        public bool getBoolean() {
            try { 
                bool value = @in.readBoolean();
                log("getBoolean() = %b", new object[]{
                            java.lang.Boolean.valueOf(value)});
                return value;
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)48, (byte)98, (byte)122, (byte)153, (byte)129, (byte)140 })]
        public void putBoolean(bool value) {
            try { 
                log("putBoolean(%b)", new object[]{
                            java.lang.Boolean.valueOf(value)});
                @out.writeBoolean(value);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // For a non-null object, writes a true flag and then lets obj.put write its own fields
        // back through this channel, so nested values go into the same buffer in order. The "{key"
        // and "}key" trace lines bracket nested output. For example, an object holding another
        // traces "{1 ...", "{2 ...", "}2", "}1".
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)50, (byte)131, (byte)102, (byte)127, (byte)9, (byte)108, (byte)103, (byte)220, (byte)113, (byte)191, (byte)4, (byte)129, (byte)140 })]
        public void putObject(ISerialize obj) {
            try { 
                if (obj != null) {
                    int key = getNextKey();
                    log("{%d putObject(%s)", new object[]{
                                java.lang.Integer.valueOf(key), 
                                java.lang.Object.instancehelper_getClass((object)obj).getSimpleName()});
                    @out.writeBoolean(true);
                    obj.put(this);
                    log("}%d putObject", new object[]{
                                java.lang.Integer.valueOf(key)});
                } else {
                    log("putObject(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (System.Exception ex) {
                // Every exception, including one raised inside obj.put, ends in errorOccurred. The
                // mapped value is discarded, and only the ChannelException leaves this method.
                IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                throw errorOccurred();
            }
        }
        
        // Reads the presence flag. If it is true, creates an instance of clazz through its
        // no-argument constructor and lets obj.get read its fields in the same order the peer's
        // put wrote them. If it is false, returns null without creating anything.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)Lcom/wn/retail/cm/posif/ISerialize;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)74, (byte)135, (byte)141, (byte)134, (byte)126, (byte)113, (byte)103, (byte)154, (byte)196, (byte)127, (byte)12, (byte)162, (byte)130, (byte)103 })]
        public ISerialize getObject(java.lang.Class clazz) {
            try { 
                string className = clazz.getSimpleName();
                if (@in.readBoolean()) {
                    int key = getNextKey();
                    log("{%d getObject(%s)", new object[]{
                                java.lang.Integer.valueOf(key), 
                                className});
                    // newInstance needs a no-argument constructor that can be reached with this
                    // class's caller ID. If it fails, the catch below closes the channel.
                    ISerialize obj = (ISerialize)clazz.newInstance(getCallerID());
                    obj.@get(this);
                    log("}%d getObject", new object[]{
                                java.lang.Integer.valueOf(key)});
                    return obj;
                }
                log("getObject(%s) = null", new object[]{
                            className});
            } catch (System.Exception ex) {
                if (ex is ChannelException) {
                    throw;
                }
                // Any other exception, such as a failed instantiation or an error inside obj.get,
                // is printed with its stack trace before the channel is taken down.
                System.Exception mapped = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                java.lang.Throwable.instancehelper_printStackTrace(mapped);
                throw errorOccurred();
            }
            return null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)172, (byte)131, (byte)127, (byte)9, (byte)108, (byte)211, (byte)113, (byte)191, (byte)8, (byte)129, (byte)140 })]
        public void putEnum(java.lang.Enum obj) {
            try { 
                if ((object)obj != null) {
                    log("putEnum(%s: %s)", new object[]{
                                java.lang.Object.instancehelper_getClass((object)obj).getSimpleName(), 
                                obj.toString()});
                    @out.writeBoolean(true);
                    @out.writeInt(obj.ordinal());
                } else {
                    log("putEnum(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                throw errorOccurred();
            }
        }
        
        // Maps the received ordinal back to a constant. EnumSet.allOf iterates in declaration
        // order, so list index n is the constant with ordinal n. An index outside the list throws
        // IndexOutOfBoundsException, which the catch turns into errorOccurred.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.SignatureAttribute("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)TT;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)194, (byte)135, (byte)141, (byte)103, (byte)103, (byte)119, (byte)126, (byte)197, (byte)127, (byte)14, (byte)162, (byte)129 })]
        public java.lang.Enum getEnum(java.lang.Class enumClass) {
            try { 
                string className = enumClass.getSimpleName();
                if (@in.readBoolean()) {
                    java.util.EnumSet allValues = java.util.EnumSet.allOf(enumClass);
                    java.util.ArrayList valueList = new java.util.ArrayList((java.util.Collection)allValues);
                    // The ordinal is read only after the true flag, matching putEnum's layout.
                    java.lang.Enum value = (java.lang.Enum)(object)((java.util.List)valueList).@get(@in.readInt());
                    log("getEnum(%s) = %s", new object[]{
                                className, 
                                value.toString()});
                    return value;
                }
                log("getEnum(%s) = null", new object[]{
                            className});
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                throw errorOccurred();
            }
            return null;
        }
        
        // Key numbering starts from 0, so getNextKey hands out 1 first.
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)170, (byte)234, (byte)77, (byte)170, (byte)230, (byte)36 })]
        static TransportChannel() {
            DEBUG_LOG_LEVEL = ILog.LogLevel.TRACE;
            _logMutex = new java.lang.Object();
            _nextKey = 0;
        }
        
        // Wraps the socket's input directly for reading. Output is wrapped twice: a Data stream
        // over the socket for flushes, and a Data stream over a fresh buffer for all puts. Calling
        // open again replaces every stream and drops any bytes still buffered.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)8, (byte)103, (byte)209, (byte)113, (byte)112, (byte)255, (byte)9, (byte)71, (byte)161, (byte)144 })]
        public void open(java.net.Socket argSocket) {
            try { 
                // socket is stored before the streams are created, so close can still close it if
                // creating a stream fails.
                socket = argSocket;
                @in = new java.io.DataInputStream(argSocket.getInputStream());
                socketOut = new java.io.DataOutputStream(argSocket.getOutputStream());
                outputBuffer = new java.io.ByteArrayOutputStream(INITIAL_OUTPUT_BUFFER_SIZE);
                @out = new java.io.DataOutputStream((java.io.OutputStream)outputBuffer);
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
                // Fails with error NETWORK_ERROR without notifying the monitor, unlike errorOccurred.
                throw new ChannelException(ChannelException.Error.NETWORK_ERROR);
            }
        }
        
        // Closes only the socket. Closing a Java socket also closes its streams, but outputBuffer
        // is not flushed, so bytes not sent by endCall are lost. Failures are swallowed, and the
        // monitor is not told.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)33, (byte)159, (byte)3, (byte)161 })]
        public void close() {
            try { 
                socket.close();
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                
            }
        }
        
        // Reads the name of the next call as a nullable string. It blocks until the peer has
        // flushed at least the presence flag.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)77, (byte)113 })]
        public string incomingCall() {
            log(">> incomingCall", new object[0]);
            return getString();
        }
        
        // Starts a new call by writing its name as the first item in the buffer.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)83, (byte)213, (byte)140, (byte)132, (byte)122, (byte)203, (byte)105 })]
        public void outgoingCall(string name) {
            log(">> outgoingCall(%s)", new object[]{
                        name});
            int size = outputBuffer.size();
            // Bytes left from an earlier call that was never flushed are discarded, so they cannot
            // be sent in front of this call. For example, 12 stale bytes trace "outgoingCall:
            // buffer size = 12 -- reset" and are dropped.
            if (size > 0) {
                log("outgoingCall: buffer size = %d -- reset", new object[]{
                            java.lang.Integer.valueOf(size)});
                outputBuffer.reset();
            }
            putString(name);
        }
        
        // Sends everything written so far, so the peer can read the request before this side
        // starts reading. Without it, a following get would wait for a reply to bytes the peer
        // never received.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)101, (byte)113, (byte)104 })]
        public void switchDirection() {
            log(">> switchDirection", new object[0]);
            flushOutput();
        }
        
        // Uses the same flush as switchDirection, so the last values written in a call reach the
        // peer.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)107, (byte)113, (byte)104 })]
        public void endCall() {
            log(">> endCall", new object[0]);
            flushOutput();
        }
        
        // Reads two bytes, big-endian, with no presence flag, matching putShort.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)90, (byte)108, (byte)122, (byte)144, (byte)129 })]
        public short getShort() {
            try { 
                short value = @in.readShort();
                log("getShort() = %d", new object[]{
                            java.lang.Short.valueOf(value)});
                return value;
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Reads four bytes, big-endian, with no presence flag, matching putInt.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)104, (byte)108, (byte)122, (byte)144, (byte)129 })]
        public int getInt() {
            try { 
                int value = @in.readInt();
                log("getInt() = %d", new object[]{
                            java.lang.Integer.valueOf(value)});
                return value;
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Reads eight bytes, big-endian, with no presence flag, matching putLong.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)118, (byte)108, (byte)122, (byte)144, (byte)129 })]
        public long getLong() {
            try { 
                long value = @in.readLong();
                log("getLong() = %d", new object[]{
                            java.lang.Long.valueOf(value)});
                return value;
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Reads a presence flag, an int length and then one boolean per element through
        // getBoolean. Length 0 gives an empty array, not null. For example, length 3 consumes 3
        // more bytes and returns bool[3].
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)168, (byte)144, (byte)102, (byte)154, (byte)140, (byte)100, (byte)139, (byte)135, (byte)100, (byte)41, (byte)168, (byte)127, (byte)4, (byte)197, (byte)127, (byte)0, (byte)162, (byte)129 })]
        public bool[] getBooleanArray() {
            try { 
                if (@in.readBoolean()) {
                    int key = getNextKey();
                    log("{%d getBooleanArray()", new object[]{
                                java.lang.Integer.valueOf(key)});
                    int length = @in.readInt();
                    // A negative length is treated as a broken stream: the IOException thrown here
                    // goes through errorOccurred like a read failure.
                    if (length < 0) {
                        throw new java.io.IOException();
                    }
                    java.util.ArrayList received = new java.util.ArrayList();
                    for (int index = 0; index < length; index++) {
                        received.@add((object)java.lang.Boolean.valueOf(getBoolean()));
                    }
                    // The values are collected in a list first and then copied into a primitive
                    // array whose size matches the count read.
                    bool[] values = new bool[received.size()];
                    for (int index = 0; index < values.Length; index++) {
                        values[index] = ((java.lang.Boolean)received.@get(index)).booleanValue();
                    }
                    log("}%d getBooleanArray = [%d]", new object[]{
                                java.lang.Integer.valueOf(key), 
                                java.lang.Integer.valueOf(length)});
                    return values;
                }
                log("getBooleanArray() = null", new object[0]);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
            return null;
        }
        
        // Writes two bytes, big-endian, with no presence flag.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)63, (byte)66, (byte)122, (byte)153, (byte)129, (byte)140 })]
        public void putShort(short s) {
            try { 
                log("putShort(%d)", new object[]{
                            java.lang.Short.valueOf(s)});
                @out.writeShort(s);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Writes four bytes, big-endian, with no presence flag.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)215, (byte)122, (byte)153, (byte)129, (byte)140 })]
        public void putInt(int i) {
            try { 
                log("putInt(%d)", new object[]{
                            java.lang.Integer.valueOf(i)});
                @out.writeInt(i);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Writes eight bytes, big-endian, with no presence flag.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)160, (byte)228, (byte)122, (byte)153, (byte)129, (byte)140 })]
        public void putLong(long l) {
            try { 
                log("putLong(%d)", new object[]{
                            java.lang.Long.valueOf(l)});
                @out.writeLong(l);
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Writes the layout getBooleanArray reads: a flag, an int length and one byte per element.
        // For example, {true, false} becomes 01 00 00 00 02 01 00 (7 bytes), and null becomes the
        // single byte 00.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)20, (byte)134, (byte)102, (byte)159, (byte)5, (byte)108, (byte)141, (byte)110, (byte)40, (byte)168, (byte)220, (byte)113, (byte)123, (byte)161, (byte)129, (byte)140 })]
        public void putBooleanArray(bool[] ba) {
            try { 
                if (ba != null) {
                    int key = getNextKey();
                    log("{%d putBooleanArray([%d])", new object[]{
                                java.lang.Integer.valueOf(key), 
                                java.lang.Integer.valueOf(ba.Length)});
                    @out.writeBoolean(true);
                    @out.writeInt(ba.Length);
                    foreach (bool value in ba) {
                        putBoolean(value);
                    }
                    log("}%d putBooleanArray", new object[]{
                                java.lang.Integer.valueOf(key)});
                } else {
                    log("putBooleanArray(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Writes a flag and an int length, then each element through putObject, which adds a
        // presence flag per element. Null elements are therefore allowed and come back as null. A
        // failure inside putObject already surfaces as a ChannelException, so it passes through
        // this catch, which handles only IOException.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)104, (byte)134, (byte)102, (byte)119, (byte)59, (byte)165, (byte)108, (byte)141, (byte)110, (byte)40, (byte)168, (byte)220, (byte)113, (byte)123, (byte)161, (byte)129, (byte)140 })]
        public void putArray(ISerialize[] array) {
            try { 
                if (array != null) {
                    int key = getNextKey();
                    log("{%d putArray(%s[%d])", new object[]{
                                java.lang.Integer.valueOf(key), 
                                java.lang.Object.instancehelper_getClass((object)array).getComponentType().getSimpleName(), 
                                java.lang.Integer.valueOf(array.Length)});
                    @out.writeBoolean(true);
                    @out.writeInt(array.Length);
                    foreach (ISerialize element in array) {
                        putObject(element);
                    }
                    log("}%d putArray", new object[]{
                                java.lang.Integer.valueOf(key)});
                } else {
                    log("putArray(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
        }
        
        // Reads the layout putArray writes, calling getObject once per element. For example,
        // length 2 with one null element returns a two-slot array whose null slot came from a
        // false flag.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)[Lcom/wn/retail/cm/posif/ISerialize;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)136, (byte)135, (byte)144, (byte)102, (byte)158, (byte)140, (byte)100, (byte)139, (byte)141, (byte)101, (byte)43, (byte)171, (byte)127, (byte)4, (byte)197, (byte)127, (byte)4, (byte)162, (byte)129 })]
        public ISerialize[] getArray(java.lang.Class elementClass) {
            try { 
                string className = elementClass.getSimpleName();
                if (@in.readBoolean()) {
                    int key = getNextKey();
                    log("{%d getArray(%s)", new object[]{
                                java.lang.Integer.valueOf(key), 
                                className});
                    int length = @in.readInt();
                    if (length < 0) {
                        throw new java.io.IOException();
                    }
                    java.util.ArrayList received = new java.util.ArrayList();
                    for (int index = 0; index < length; index++) {
                        received.@add((object)getObject(elementClass));
                    }
                    // Array.newInstance creates an array whose runtime type is elementClass's
                    // array type, so callers can cast the result to the concrete element array
                    // type.
                    ISerialize[] elements = (ISerialize[])java.lang.reflect.Array.newInstance(elementClass, received.size());
                    for (int index = 0; index < elements.Length; index++) {
                        elements[index] = (ISerialize)received.@get(index);
                    }
                    log("}%d getArray = [%d]", new object[]{
                                java.lang.Integer.valueOf(key), 
                                java.lang.Integer.valueOf(length)});
                    return elements;
                }
                log("getArray(%s) = null", new object[]{
                            className});
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
            return null;
        }
        
        // Writes a flag, the set size and then each member through putEnum, so every member costs
        // 5 bytes (its own flag plus its ordinal). EnumSet iterates in ordinal order. For example,
        // a set of two constants takes 1 + 4 + 5 + 5 = 15 bytes.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.SignatureAttribute("<T:Ljava/lang/Enum<TT;>;>(Ljava/util/EnumSet<TT;>;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)220, (byte)134, (byte)127, (byte)14, (byte)108, (byte)145, (byte)117, (byte)39, (byte)234, (byte)69, (byte)113, (byte)191, (byte)8, (byte)129, (byte)140 })]
        public void putEnumSet(java.util.EnumSet @set) {
            try { 
                if ((object)@set != null) {
                    log("putEnumSet(%s[%d]) ...", new object[]{
                                java.lang.Object.instancehelper_getClass((object)@set).getName(), 
                                java.lang.Integer.valueOf(((java.util.AbstractCollection)@set).size())});
                    @out.writeBoolean(true);
                    @out.writeInt(((java.util.AbstractCollection)@set).size());
                    java.util.Iterator iterator = ((java.util.AbstractCollection)@set).iterator();
                    while (iterator.hasNext()) {
                        java.lang.Enum value = (java.lang.Enum)(object)iterator.next();
                        putEnum(value);
                    }
                } else {
                    log("putEnumSet(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                throw errorOccurred();
            }
        }
        
        // Reads a flag and a count, then adds that many constants read by getEnum to an empty set
        // of enumClass. A count of 0 or less skips the loop and returns an empty set, not null.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.SignatureAttribute("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)Ljava/util/EnumSet<TT;>;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)161, (byte)246, (byte)135, (byte)141, (byte)108, (byte)135, (byte)100, (byte)46, (byte)168, (byte)126, (byte)197, (byte)127, (byte)4, (byte)162, (byte)129 })]
        public java.util.EnumSet getEnumSet(java.lang.Class enumClass) {
            try { 
                string className = enumClass.getName();
                if (@in.readBoolean()) {
                    int count = @in.readInt();
                    java.util.EnumSet values = java.util.EnumSet.noneOf(enumClass);
                    for (int index = 0; index < count; index++) {
                        ((java.util.AbstractCollection)values).@add((object)getEnum(enumClass));
                    }
                    log("... getEnumSet(%s) = [%d]", new object[]{
                                className, 
                                java.lang.Integer.valueOf(count)});
                    return values;
                }
                log("getEnumSet(%s) = null", new object[]{
                            className});
            } catch (java.io.IOException) {
                throw errorOccurred();
            }
            return null;
        }
        
        // Sends a flag and then the date's milliseconds since the epoch, so no time zone travels
        // with it. A date takes 9 bytes, and null takes 1.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)162, (byte)19, (byte)131, (byte)122, (byte)108, (byte)211, (byte)113, (byte)191, (byte)8, (byte)129, (byte)140 })]
        public void putDate(java.util.Date d) {
            try { 
                if ((object)d != null) {
                    log("putDate(%s)", new object[]{
                                d.toString()});
                    @out.writeBoolean(true);
                    @out.writeLong(d.getTime());
                } else {
                    log("putDate(null)", new object[0]);
                    @out.writeBoolean(false);
                }
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                throw errorOccurred();
            }
        }
        
        // Rebuilds the date from the milliseconds value, so it is the same instant the peer sent.
        // toString renders it in this side's default time zone.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)162, (byte)41, (byte)141, (byte)118, (byte)122, (byte)196, (byte)127, (byte)9, (byte)162, (byte)129 })]
        public java.util.Date getDate() {
            try { 
                if (@in.readBoolean()) {
                    java.util.Date date = new java.util.Date(@in.readLong());
                    log("getDate() = %s", new object[]{
                                date.toString()});
                    return date;
                }
                log("getDate() = null", new object[0]);
            } catch (System.Exception ex) {
                if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null) {
                    throw;
                }
                throw errorOccurred();
            }
            return null;
        }
        
        // The body is empty, so exceptions reported here do not change the channel's state.
        public void gotException(ChannelException e) {
        }
        
        // Creates the CallerIDImpl on first use and returns the same instance afterwards.
        [System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID getCallerID() {
            if ((object)callerID == null) {
                callerID = new TransportChannel.CallerIDImpl();
            }
            return callerID;
        }
        
        // Casts the argument to ISerialize and forwards it. An argument of any other type throws
        // InvalidCastException before anything is written.
        [IKVM.Attributes.HideFromJavaAttribute]
        [IKVM.Attributes.NameSigAttribute("putObject", "(Lcom.wn.retail.cm.posif.ISerialize;)V")]
        public void putObject(object obj) {
            putObject((ISerialize)obj);
        }
        
        // Forwards to getObject and returns its result typed as object.
        [IKVM.Attributes.HideFromJavaAttribute]
        [IKVM.Attributes.NameSigAttribute("getObject", "(Ljava.lang.Class;)Lcom.wn.retail.cm.posif.ISerialize;")]
        public object ic(java.lang.Class clazz) {
            return getObject(clazz);
        }
        
        // Casts the argument to ISerialize[] and forwards it. A wrong array type fails at the
        // cast, so nothing is written.
        [IKVM.Attributes.HideFromJavaAttribute]
        [IKVM.Attributes.NameSigAttribute("putArray", "([Lcom.wn.retail.cm.posif.ISerialize;)V")]
        public void putArray(object array) {
            putArray((ISerialize[])array);
        }
        
        // Forwards to getArray and returns its result typed as object.
        [IKVM.Attributes.HideFromJavaAttribute]
        [IKVM.Attributes.NameSigAttribute("getArray", "(Ljava.lang.Class;)[Lcom.wn.retail.cm.posif.ISerialize;")]
        public object ie(java.lang.Class elementClass) {
            return getArray(elementClass);
        }
        // Holds no state. Its only instance is the one getCallerID creates and keeps in callerID.
        private sealed class CallerIDImpl : ikvm.@internal.CallerID {
            
            internal CallerIDImpl() {
            }
        }
    }
}
