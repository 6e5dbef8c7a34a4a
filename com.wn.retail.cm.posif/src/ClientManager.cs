/*
 * Manages one client connection to a server: a TCP method channel on the given port, a TCP event
 * channel and a watchdog whose ports come from the first handshake. connect goes through these
 * steps under _connectMutex, starts an EventListener thread, then waits until remoteConnected
 * marks the status CONNECTED. shutdown tears down the watchdog, then events, then methods, and
 * finally notifies the user. It can be started by disconnect, by a watchdog event or by a failure
 * on the event channel. A one-permit semaphore lets only one user method call run at a time, and
 * every step is logged to a file for each instance.
 */
using java.lang;
using java.io;
using java.net;
using java.util.concurrent;

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// Passes itself as the log, helper and monitor to the channels, serializer, proxy, event stub
	/// and watchdog it builds, so their callbacks come back here.
	/// </summary>
	public class ClientManager : Object, ILocalMethods, ISpecialEvents, IClientHelpers, IWatchdogMonitor, IChannelMonitor, ILog
	{
		private const int CONNECT_CONFIRMATION_TIMEOUT_SECONDS = 10;
		/// <summary>
		/// Prefix of the per-instance log file; the constructor appends the instance count and
		/// LOG_FILE_EXT.
		/// </summary>
		private const string LOG_FILE_NAME = "lorlerel-client-";
		private const string LOG_FILE_EXT = ".log";
		private const bool BLOCK_USER_METHOD = true;

		/// <summary>
		/// Starts its own thread in the constructor, so creating it begins reading events at once.
		/// It hands each incoming request to the deserializer until the channel throws, then shuts
		/// the client down.
		/// </summary>
		internal sealed class EventListener : Object, Runnable
		{
			private IChannel _channel;
			private IDeserialize _target;
			private ClientManager outerInstance;

			internal EventListener(ClientManager outerInstance, IChannel channel, IDeserialize target)
			{
				this.outerInstance = outerInstance;
				_channel = channel;
				_target = target;
				new Thread(this).start();
			}

			public void run()
			{
				try
				{
					while (true)
					{
						outerInstance.log(ILog.LogLevel.INFO, "waiting for incoming event ...");
						// Blocks until the event channel delivers the next request string.
						string request = _channel.incomingCall();
						outerInstance.log(ILog.LogLevel.INFO, "... [%s]", request);
						_target.deserialize(request);
					}
				}
				catch (ChannelException e)
				{
					// shutdown returns at once unless status is CONNECTED, so a channel failure
					// during connect or after a disconnect causes no second teardown.
					outerInstance.shutdown(ClientLocalError.NETWORK_ERROR);
				}
			}
		}

		/// <summary>
		/// _connectMutex makes connect and disconnect exclusive and is the monitor connect waits on
		/// for confirmation; _shutdownMutex only guards the status check-and-set at the start of
		/// shutdown.
		/// </summary>
		private Object _connectMutex = new Object();
		private Object _shutdownMutex = new Object();
		// methods
		private IChannel _methodChannel;
		private IWireMethods _methodSerializer;
		private LorleRelMethods _methodProxy;
		/// <summary>
		/// One permit: beginUserMethod acquires it and endUserMethod releases it, and
		/// getClientStatus borrows it without blocking.
		/// </summary>
		private Semaphore _methodCallInProgress = new Semaphore(1);
		// events
		private IChannel _eventChannel;
		private IDeserialize _eventDeserializer;
		private LorleRelEvents _userEvents;
		// watchdog
		private WatchdogClient _watchdog;
		// connection status
		private Status _status = Status.DISCONNECTED;
		private SystemInfo _connectSystemInfo; // part of the status (connected), received during connect
		// logger
		private ILog.LogLevel _logLevel;
		/// <summary>
		/// Null when the log file could not be opened; log and logException then write nothing.
		/// </summary>
		private PrintStream _logger;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void log(ILog.LogLevel level, string format, params object[] args)
		{
			if (_logger != null)
			{
				_logger.format("%s - %s: ", Formatter.format(new java.util.Date()), level.toString());
				_logger.format(format, args);
				_logger.println();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void setStatus(Status status)
		{
			_status = status;
			log(ILog.LogLevel.INFO, "status:=%s", status);
		}

		/// <summary>
		/// Unresolvable host becomes UNKNOWN_HOST, and any other IOException becomes
		/// SERVER_NOT_REACHABLE.
		/// </summary>
		private Socket socketConnect(string hostname, int port)
		{
			try
			{
				return new Socket(hostname, port);
			}
			catch (UnknownHostException e)
			{
				throw new MethodException(ClientLocalError.UNKNOWN_HOST);
			}
			catch (IOException e)
			{
				throw new MethodException(ClientLocalError.SERVER_NOT_REACHABLE);
			}
		}

		/// <summary>
		/// The check-and-set under _shutdownMutex lets only one caller move CONNECTED to
		/// DISCONNECT_IN_PROGRESS; concurrent or later callers see another status and return. Each
		/// teardown step catches its own exceptions, so one failure still lets the rest run and
		/// status reach DISCONNECTED.
		/// </summary>
		private void shutdown(ClientLocalError error)
		{
			log(ILog.LogLevel.INFO, "client-shutdown ...");

			lock (_shutdownMutex)
			{
				if (_status != Status.CONNECTED)
				{
					log(ILog.LogLevel.INFO, "... return, status %s", _status.toString());
					return ;
				}

				setStatus(Status.DISCONNECT_IN_PROGRESS);
			}

						log(ILog.LogLevel.INFO, "enter shutdown sequence ...");
			try
			{
				_watchdog.disconnect();
			}
			catch (Exception e)
			{
				log(ILog.LogLevel.INFO, "... error calling watchdog.disconnect()");
			}
			log(ILog.LogLevel.INFO, "... watchdog done");

			try
			{
				_eventChannel.close();
			}
			catch (Exception e)
			{
				log(ILog.LogLevel.INFO, "... error calling events.close()");
			}
			log(ILog.LogLevel.INFO, "... events done");

			try
			{
				_methodChannel.close();
			}
			catch (Exception e)
			{
				log(ILog.LogLevel.INFO, "... error calling methods.close()");
			}
			log(ILog.LogLevel.INFO, "... methods done");

			// Set before the user callback, so a handler that looks at the status already sees
			// DISCONNECTED.
			setStatus(Status.DISCONNECTED);

			log(ILog.LogLevel.INFO, "sending user event ...");
			try
			{
				_userEvents.disconnected();
			}
			catch (Exception e)
			{
				log(ILog.LogLevel.INFO, "... error calling user.disconnected()");
			}

						log(ILog.LogLevel.INFO, "... sync-shutdown done");
		}

		/// <summary>
		/// Local methods skip the connection check but still take the single permit, so they queue
		/// behind a running remote call. An interrupted wait becomes INTERRUPTED_CALL with no
		/// permit held.
		/// </summary>
		public virtual void beginUserMethod(bool local)
		{
			// check/enforce busy signal, allow one thread only
			if ( (!local) && (_status != Status.CONNECTED) )
			{
				throw new MethodException(ClientLocalError.NOT_CONNECTED);
			}

			try
			{
				_methodCallInProgress.acquire();
			}
			catch (InterruptedException e)
			{
				throw new MethodException(ClientLocalError.INTERRUPTED_CALL);
			}
		}

		/// <summary>
		/// Must pair with each successful beginUserMethod; a Semaphore release without a matching
		/// acquire adds an extra permit.
		/// </summary>
		public virtual void endUserMethod()
		{
			_methodCallInProgress.release();
		}

		/// <summary>
		/// Static counter numbering log files within the process; the first instance gets 1.
		/// </summary>
		private static int INSTANCE_COUNT = 0;

		public ClientManager(LorleRelEvents events)
		{
			// create logger
			try
			{
				// Reads the lorlerel.posif.log system property as a level name; a missing or
				// unknown name throws and falls back to the default level.
				_logLevel = ILog.LogLevel.valueOf(java.lang.System.getProperty("lorlerel.posif.log"));
			}
			catch (Exception e)
			{
				_logLevel = ILog.__Fields.DEFAULT_LOG_LEVEL;
			}

			INSTANCE_COUNT += 1;
			// For example, the third ClientManager created writes to lorlerel-client-3.log.
			string fname = LOG_FILE_NAME + INSTANCE_COUNT + LOG_FILE_EXT;
			try
			{
				_logger = new PrintStream(fname);
			}
			catch (Exception e)
			{
				// Failing to open the log is reported on stderr and does not stop construction.
				java.lang.System.err.format("could not open log file '%s': %s\n", fname, e.getMessage());
			}

			_userEvents = events;
			// Channels, serializer, proxy and event stub are built once and reused by each
			// connect, which only opens new sockets on them and creates a new WatchdogClient.
			_methodChannel = new TransportChannel(Channel.METHODS.ordinal(), this, this);
			_methodSerializer = new MethodSerializer(_methodChannel);
			_methodProxy = new MethodProxy(_methodSerializer, this, this);
			_eventChannel = new TransportChannel(Channel.EVENTS.ordinal(), this, this);
			EventStub eventStub = new EventStub(events, this, this);
			_eventDeserializer = new EventDeserializer(_eventChannel, eventStub);
		}

		public virtual LorleRelMethods getMethodInterface()
		{
			return _methodProxy;
		}

		public virtual string getInterfaceVersion()
		{
			return Version.INTERFACE_VERSION;
		}

		public virtual string getLibraryRevision()
		{
			return Version.LIBRARY_REVISION;
		}

		/// <summary>
		/// The completed flags record which resources were opened, so the finally block closes only
		/// those, watchdog first and method channel last, whenever the method leaves without
		/// reaching CONNECTED, exceptions included.
		/// </summary>
		public virtual SystemInfo connect(string hostname, int port, ClientId clientId)
		{
			log(ILog.LogLevel.INFO, "connect ...");

			lock (_connectMutex)
			{
				bool completedMethodChannel = false;
				bool completedEventChannel = false;
				bool completedWatchdogChannel = false;
				try
				{
					// test-1/11: called connect while connected (or in any other than mSrvrStatusDisconnected state)
					if (_status != Status.DISCONNECTED)
					{
						throw new MethodException(ClientLocalError.ALREADY_CONNECTED);
					}

					// test-9d: can't resolve host or <server-port> is unresponsive

					// resolve host
					InetAddress serverAddress;
					try
					{
						// Resolved once for the watchdog, while the TCP sockets are opened by
						// hostname.
						serverAddress = InetAddress.getByName(hostname);
					}
					catch (UnknownHostException unused)
					{
						throw new MethodException(ClientLocalError.UNKNOWN_HOST);
					}

					// connects

					// methods
					try
					{
						setStatus(Status.CONNECT_IN_PROGRESS);
						log(ILog.LogLevel.INFO, "method channel ...");
						var socket = socketConnect(hostname, port);
						_methodChannel.open(socket);
						completedMethodChannel = true;
						log(ILog.LogLevel.INFO, "...  connected");
					}
					catch (ChannelException e)
					{
						throw new MethodException(e);
					}

					// handshake #1
					RemoteConnectResponse response;
					log(ILog.LogLevel.INFO, "handshake #1 ...");

					// Runs over the method channel; the response supplies the event port, watchdog
					// port and watchdog timing used next.
					response = _methodSerializer.remoteConnect(Version.INTERFACE_VERSION, clientId);
					log(ILog.LogLevel.INFO, "... successful, event-port=%d, watch-port=%d", java.lang.Integer.valueOf(response.eventPort), java.lang.Integer.valueOf(response.watchdogPort));

					// events
					try
					{
						log(ILog.LogLevel.INFO, "event channel ...");
						var socket = socketConnect(hostname, response.eventPort);
						_eventChannel.open(socket);
						completedEventChannel = true;
						log(ILog.LogLevel.INFO, "... connected");
					}
					catch (ChannelException e)
					{
						throw new MethodException(e);
					}

					// watchdog (simple UDP packet)
					try
					{
						log(ILog.LogLevel.INFO, "watchdog client ...");
						_watchdog = new WatchdogClient(serverAddress, response.watchdogPort, response.watchdogPeriodSeconds, response.watchdogTimeoutSeconds, this);
						completedWatchdogChannel = true;
						log(ILog.LogLevel.INFO, "... connected");
					}
					catch (ChannelException e)
					{
						throw new MethodException(e);
					}

					// start listening for events upon successful handshake
					// test-13: new EventListener takes over thread -- gentle death in finally-block
					EventListener eventListener = new EventListener(this, _eventChannel, _eventDeserializer);

					// handshake #2
					try
					{
						log(ILog.LogLevel.INFO, "handshake #2 ...");
						setStatus(Status.WAIT_FOR_CONNECT_CONFIRMATION);
						// Waits up to 10 seconds (10 * 1000 ms). The wait releases _connectMutex,
						// so remoteConnected can take it, set CONNECTED and notify; only the
						// status checked afterwards tells a confirmation from a timeout.
						_connectMutex.wait(10 * 1000);
					}
					catch (InterruptedException notSureWhy)
					{
						throw new MethodException(ClientLocalError.SERVER_NOT_REACHABLE);
					}
					if (_status == Status.CONNECTED)
					{
						log(ILog.LogLevel.INFO, "... successful");
						return _connectSystemInfo;
					}

					log(ILog.LogLevel.INFO, "... timeout");
					throw new MethodException(ClientLocalError.SERVER_NOT_REACHABLE);
				}
				finally
				{
					log(ILog.LogLevel.INFO, "finally ...");
					// Also runs after a successful return, but then status is CONNECTED and
					// nothing is closed.
					if (_status != Status.CONNECTED)
					{
						log(ILog.LogLevel.INFO, "cleanup ...");
						if (completedWatchdogChannel)
						{
							_watchdog.disconnect();
						}
						if (completedEventChannel)
						{
							_eventChannel.close();
						}
						if (completedMethodChannel)
						{
							_methodChannel.close();
						}
						setStatus(Status.DISCONNECTED);
					}
					log(ILog.LogLevel.INFO, "... finally");
				}
			}
		}

		/// <summary>
		/// Holding _connectMutex keeps it from running while connect is mid-sequence; calling it
		/// when not connected does nothing.
		/// </summary>
		public virtual void disconnect()
		{
			log(ILog.LogLevel.INFO, "disconnect ...");

			lock (_connectMutex)
			{
				if (_status != Status.CONNECTED)
				{
					log(ILog.LogLevel.INFO, "... return");
					return;
				}

				log(ILog.LogLevel.INFO, "calling shutdown ...");
				shutdown(null);
				log(ILog.LogLevel.INFO, "... shutdown returned");
			}
		}

		/// <summary>
		/// Never blocks: if a user method holds the permit it reports BUSY. Otherwise it holds the
		/// permit for the remote query, releases it in finally and reports DISCONNECTED if the
		/// query fails.
		/// </summary>
		public virtual ClientStatus getClientStatus()
		{
			if (_status != Status.CONNECTED)
			{
				return ClientStatus.DISCONNECTED;
			}

			try
			{
				// test-9a: check that we can call local methods without blocking
				if (!_methodCallInProgress.tryAcquire())
				{
					return ClientStatus.BUSY;
				}
			}
			catch (MethodException e)
			{
				return ClientStatus.BUSY;
			}
			try
			{
				return _methodSerializer.remoteGetClientStatus();
			}
			catch (MethodException e)
			{
				return ClientStatus.DISCONNECTED;
			}
			finally
			{
				endUserMethod();
			}
		}

		/// <summary>
		/// Accepts the confirmation only while connect is waiting; at any other status it throws
		/// EventException and leaves the status unchanged.
		/// </summary>
		public virtual void remoteConnected(SystemInfo info)
		{
			log(ILog.LogLevel.INFO, "remoteConnected(%s)", info);

			lock (_connectMutex)
			{
				if (_status != Status.WAIT_FOR_CONNECT_CONFIRMATION)
				{
					throw new EventException(EventError.INTERRUPTED_CALL, "");
				}
				_connectSystemInfo = info;
				setStatus(Status.CONNECTED);
				_connectMutex.notifyAll();
			}
		}

		/// <summary>
		/// Any watchdog event other than CONNECTED tears the connection down.
		/// </summary>
		public virtual void watchdogEvent(IWatchdogMonitor.Event @event)
		{
			log(ILog.LogLevel.INFO, ">>> watchdogEvent");
			if (@event != IWatchdogMonitor.Event.CONNECTED)
			{
				shutdown(null);
			}
		}

		/// <summary>
		/// Only logs; indexing Channel.values() by id assumes id is a Channel ordinal, as given to
		/// TransportChannel.
		/// </summary>
		public virtual void channelDown(int id, ChannelException.Error reason)
		{
			log(ILog.LogLevel.INFO, ">>> channel down %s %s", Channel.values()[id].toString(), reason.toString());
		}

		/// <summary>
		/// No per-event bookkeeping here; both event brackets are empty.
		/// </summary>
		public virtual void beginUserEvent(bool special)
		{
		}

		public virtual void endUserEvent()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void logException(ILog.LogLevel level, System.Exception exception, string format, params object[] args)
		{
			// Skips both message and stack trace when no log file is open.
			if (_logger != null)
			{
				log(level, format, args);
				Throwable.instancehelper_printStackTrace(exception, _logger);
			}
		}

		public virtual ILog.LogLevel getLevel()
		{
			return _logLevel;
		}
		// access to the log level

		internal sealed class Channel : java.lang.Enum
		{
			/// <summary>
			/// Ordinals double as the channel ids passed to TransportChannel: METHODS is 0 and
			/// EVENTS is 1.
			/// </summary>
			public static readonly Channel METHODS = new Channel("METHODS", 0);
			public static readonly Channel EVENTS = new Channel("EVENTS", 1);
			private static readonly Channel[] VALUES = new Channel[] { METHODS, EVENTS };

			private Channel(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Channel[] values()
			{
				// Returns a copy so callers can't change the shared array.
				return (Channel[])VALUES.Clone();
			}

			public static Channel valueOf(string name)
			{
				return (Channel)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<Channel>.Value, name);
			}
		}

		internal sealed class Status : java.lang.Enum
		{
			/// <summary>
			/// connect moves DISCONNECTED to CONNECT_IN_PROGRESS to WAIT_FOR_CONNECT_CONFIRMATION,
			/// and remoteConnected moves it on to CONNECTED. shutdown goes through
			/// DISCONNECT_IN_PROGRESS to DISCONNECTED, and a failed connect returns straight to
			/// DISCONNECTED.
			/// </summary>
			public static readonly Status DISCONNECTED = new Status("DISCONNECTED", 0);
			public static readonly Status CONNECT_IN_PROGRESS = new Status("CONNECT_IN_PROGRESS", 1);
			public static readonly Status WAIT_FOR_CONNECT_CONFIRMATION = new Status("WAIT_FOR_CONNECT_CONFIRMATION", 2);
			public static readonly Status CONNECTED = new Status("CONNECTED", 3);
			public static readonly Status DISCONNECT_IN_PROGRESS = new Status("DISCONNECT_IN_PROGRESS", 4);
			private static readonly Status[] VALUES = new Status[] { DISCONNECTED, CONNECT_IN_PROGRESS, WAIT_FOR_CONNECT_CONFIRMATION, CONNECTED, DISCONNECT_IN_PROGRESS };

			private Status(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Status[] values()
			{
				return (Status[])VALUES.Clone();
			}

			public static Status valueOf(string name)
			{
				return (Status)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<Status>.Value, name);
			}
		}
	}
}
