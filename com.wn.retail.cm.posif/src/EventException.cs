/*
 * Reports a failed call either as a local error (a ServerLocalError) or as a remote error (an
 * EventError plus message text). The _isLocal flag records which kind it is, and the accessors and
 * toString branch on it. Channel failures are translated into local errors through a lazily built
 * table keyed by ChannelException.Error ordinals.
 */
namespace com.wn.retail.cm.posif
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Runtime.Versioning;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.lang;
	
	[Serializable]
	public sealed class EventException : java.lang.Exception
	{
		private const long serialVersionUID = 1L;
		private bool _isLocal;
		private ServerLocalError _localError;
		private EventError _remoteError;
		
		/// <summary>
		/// Maps a ChannelException.Error ordinal to a case number used in the ChannelException
		/// constructor; 0 means no case.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static int[] errorSwitchMap;
		
		[LineNumberTable(new byte[]
							{
								159, 168, 105, 103, 103, 107
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventException(EventError error, string message)
			: base(message)
		{
			// Remote form: the local error is set to SUCCESS so it is never null on this path.
			this._isLocal = false;
			this._remoteError = error;
			this._localError = ServerLocalError.SUCCESS;
		}
		
		[LineNumberTable(new byte[]
							{
								38, 104, 159, 2, 123, 39
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Local errors show only the code, e.g. "local error: NETWORK_ERROR"; remote ones add
			// the message, e.g. remote error: INTERRUPTED_CALL, "timeout".
			if (this._isLocal)
			{
				return java.lang.String.format("local error: %s", new object[]
									{
										this._localError.toString()
									});
			}
			return java.lang.String.format("remote error: %s, \"%s\"", new object[]
								{
									this._remoteError.toString(), 
									base.getMessage()
								});
		}
		
		[LineNumberTable(3)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] getErrorSwitchMap()
		{
			// The table is rebuilt if the cache is empty; each build gives the same content, so a
			// repeated build yields the same result.
			int[] cached = EventException.errorSwitchMap;
			if (cached != null)
			{
				return cached;
			}
			int[] map = new int[ChannelException.Error.values().Length];
			// Each entry has its own try so a missing constant skips only that entry and leaves
			// its slot at 0.
			try
			{
				map[ChannelException.Error.NETWORK_ERROR.ordinal()] = 3;
			}
			catch (java.lang.NoSuchFieldError)
			{
			}
			try
			{
				map[ChannelException.Error.OUT_OF_RESOURCES.ordinal()] = 2;
			}
			catch (java.lang.NoSuchFieldError)
			{
			}
			try
			{
				map[ChannelException.Error.SERIALIZATION_ERROR.ordinal()] = 1;
			}
			catch (java.lang.NoSuchFieldError)
			{
			}
			try
			{
				map[ChannelException.Error.WATCHDOG_ERROR.ordinal()] = 4;
			}
			catch (java.lang.NoSuchFieldError)
			{
			}
			return EventException.errorSwitchMap = map;
		}
		
		[LineNumberTable(new byte[]
							{
								159, 158, 104, 103, 103
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventException(ServerLocalError error)
			: base()
		{
			// The remote error stays null here, and the message is null because base() takes none.
			this._isLocal = true;
			this._localError = error;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
							{
								159, 179, 110, 108
							})]
		internal EventException(SerializableEventException serialized)
			: base(serialized.message)
		{
			// _isLocal keeps its default false, so this counts as a remote error; _localError is
			// left null.
			this._remoteError = serialized.error;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
							{
								159, 186, 136, 135, 69, 255, 6, 69, 107, 130, 139
							})]
		public EventException(ChannelException ce)
			: base()
		{
			this._isLocal = true;
			// Example: SERIALIZATION_ERROR maps to 1, which becomes NETWORK_ERROR;
			// OUT_OF_RESOURCES maps to 2 and keeps that name. An ordinal without an entry reads 0,
			// matches no case, and leaves _localError null.
			switch (EventException.getErrorSwitchMap()[ce.getError().ordinal()])
			{
			case 1: 
			case 3: 
			case 4: 
				this._localError = ServerLocalError.NETWORK_ERROR;
				break;
			
			case 2: 
				this._localError = ServerLocalError.OUT_OF_RESOURCES;
				break;
			}
		}
		
		public bool isLocalError()
		{
			return this._isLocal;
		}
		
		public bool isRemoteError()
		{
			return !this._isLocal;
		}
		
		public ServerLocalError getLocalError()
		{
			return this._localError;
		}
		
		public EventError getRemoteError()
		{
			return this._remoteError;
		}
		
		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getRemoteMessage()
		{
			// Null for the two local-error constructors, which pass no message to the base class.
			return base.getMessage();
		}
		
		[HideFromJava]
		protected EventException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
