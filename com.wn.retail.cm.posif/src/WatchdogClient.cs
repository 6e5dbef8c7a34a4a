/*
 * Keeps a heartbeat connection to a remote endpoint and reports its loss to a ClientManager. The
 * constructor connects a socket and starts a thread that executes run. That loop waits for
 * incoming bytes, drains them, sleeps one period and writes one byte back, repeating until the
 * stream ends, a read times out, an I/O error occurs or the thread is interrupted. On leaving the
 * loop, run closes the streams and calls shutdown, which closes the socket, clears connected and
 * sends DISCONNECTED. disconnect interrupts the thread, closes the socket and waits for the thread
 * to end; mutex serializes these close paths.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using java.net;
using System.Runtime.CompilerServices;

namespace com.wn.retail.cm.posif
{
	[Implements(new string[]
	{
		"java.lang.Runnable"
	})]
	internal sealed class WatchdogClient : java.lang.Object, Runnable
	{
		// Converted to milliseconds for connect: 5 * 1000 = 5000 ms.
		private const int CONNECT_TIMEOUT_SECONDS = 5;

		private Socket socket;

		private Thread watchdog;

		// Set once the thread is started and cleared by shutdown. disconnect checks it under
		// mutex, so a repeat call returns early.
		private bool connected;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private object mutex;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ClientManager listener;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int _periodSeconds;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int _timeoutSeconds;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 169, 232, 59, 235, 73, 136, 119,
			58, 165, 103, 136, 107, 200, 158, 129,
			176, 108, 107, 135, 113
		})]
		internal WatchdogClient(InetAddress address, int port, int periodSeconds, int timeoutSeconds, ClientManager listener)
		{
			this.mutex = new java.lang.Object();
			this.listener = listener;
			this.log("ctor: remote=%s:%d period=%d timeout=%d ...", new object[]
			{
				address.getHostAddress(),
				Integer.valueOf(port),
				Integer.valueOf(periodSeconds),
				Integer.valueOf(timeoutSeconds)
			});
			this._periodSeconds = periodSeconds;
			this._timeoutSeconds = timeoutSeconds;
			this.socket = new Socket();
			InetSocketAddress inetSocketAddress = new InetSocketAddress(address, port);
			try
			{
				// Any IOException here becomes a ChannelException with WATCHDOG_ERROR, and no
				// thread is started.
				this.socket.connect(inetSocketAddress, CONNECT_TIMEOUT_SECONDS * 1000);
			}
			catch (IOException)
			{
				throw new ChannelException(ChannelException.Error.WATCHDOG_ERROR);
			}
			this.watchdog = new Thread(this);
			this.watchdog.start();
			this.connected = true;
			this.log("connected and running", new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			13, 145, 141, 136, 113, 232, 72, 107,
			209, 107, 159, 23, 129, 254, 41, 245,
			97, 107, 158, 225, 69, 103
		})]
		public void disconnect()
		{
			this.log("disconnect ...", new object[0]);
			// The socket is closed as well as the thread interrupted, because closing it makes a
			// read blocked in run throw, so the loop ends even while it is waiting for input.
			lock (this.mutex)
			{
				if (!this.connected)
				{
					this.log("already disconnected", new object[0]);
					return;
				}
				this.watchdog.interrupt();
				this.log("... thread interrupted", new object[0]);
				try
				{
					this.socket.close();
					this.log("socket closed", new object[0]);
				}
				catch (System.Exception)
				{
					this.log("could not close socket", new object[0]);
				}
			}
			// join runs outside the lock because run's exit path takes mutex to close the streams
			// and in shutdown; joining while holding mutex would deadlock.
			try
			{
				this.watchdog.join();
				this.log("... thread died", new object[0]);
			}
			catch (InterruptedException)
			{
			}
			this.watchdog = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 120, 116
		})]
		private void log(string format, params object[] args)
		{
			this.listener.log(ILog.LogLevel.TRACE, format, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			101, 108, 159, 18, 161, 154
		})]
		private void sendEvent(IWatchdogMonitor.Event evt)
		{
			// Exceptions from the listener are caught and only logged, so shutdown still finishes.
			try
			{
				this.listener.watchdogEvent(evt);
				this.log("sent event: %s", new object[]
				{
					evt.toString()
				});
			}
			catch (System.Exception)
			{
				this.log("could not sent event: %s", new object[]
				{
					evt.toString()
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			70, 145, 141, 213, 159, 18, 193, 180,
			103, 107, 241, 47, 245, 83
		})]
		private void shutdown()
		{
			this.log("shutdown ...", new object[0]);
			lock (this.mutex)
			{
				// The socket may already have been closed by disconnect; the null check also
				// covers a second shutdown call after the socket was cleared.
				if (this.socket != null && !this.socket.isClosed())
				{
					try
					{
						this.socket.close();
					}
					catch (System.Exception)
					{
					}
					this.socket = null;
				}
				this.connected = false;
				this.sendEvent(IWatchdogMonitor.Event.DISCONNECTED);
				this.log("... shutdown finished", new object[0]);
			}
		}

		public bool isConnected()
		{
			return this.connected;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			113, 130, 133, 226, 71, 108, 108, 159,
			27, 130, 123, 229, 71, 127, 10, 197,
			127, 7, 229, 61, 233, 70, 114, 159,
			10, 130, 123, 226, 45, 240, 87, 145,
			206, 155, 225, 70, 159, 0, 225, 50,
			247, 20, 230, 160, 64, 102
		})]
		public void run()
		{
			InputStream inputStream;
			OutputStream outputStream;
			try
			{
				inputStream = this.socket.getInputStream();
				outputStream = this.socket.getOutputStream();
				// The read timeout is period plus timeout, in milliseconds. For period 10 and
				// timeout 5 it is 15000 ms; a read that waits longer throws SocketTimeoutException
				// and ends the session.
				this.socket.setSoTimeout(1000 * (this._periodSeconds + this._timeoutSeconds));
			}
			catch (System.Exception ex)
			{
				this.log("getStreams/setTimeout failed: %s", new object[]
				{
					Throwable.instancehelper_getMessage(ex)
				});
				this.shutdown();
				return;
			}
			try
			{
				while (!this.watchdog.isInterrupted())
				{
					// Blocks for one byte; -1 means the peer closed the stream.
					if (inputStream.read() < 0)
					{
						break;
					}
					bool endOfStream = false;
					// Drains bytes that are already buffered, so several pending tokens count as a
					// single round.
					while (inputStream.available() > 0)
					{
						if (inputStream.read() < 0)
						{
							endOfStream = true;
							break;
						}
					}
					if (endOfStream)
					{
						break;
					}
					// An interrupt during sleep throws InterruptedException, which the catch below
					// turns into the end of the loop.
					Thread.sleep((long)(1000 * this._periodSeconds));
					outputStream.write(1);
				}
			}
			catch (System.Exception ex)
			{
				this.log("token write/read failed: %s", new object[]
				{
					Throwable.instancehelper_getMessage(ex)
				});
			}
			this.log("left session loop", new object[0]);
			// The streams are closed under mutex so this cannot interleave with the socket close
			// in disconnect.
			lock (this.mutex)
			{
				try
				{
					inputStream.close();
				}
				catch (IOException)
				{
				}
				try
				{
					outputStream.close();
				}
				catch (IOException)
				{
				}
			}
			this.shutdown();
		}
	}
}
