using System;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;


namespace com.wn.retail.cm.posif
{
		/// <summary>
		/// An exception as thrown by a <tt>JMethod</tt>.
		/// <para>
		/// This exception mainly has two meanings. First this exception can be a local one, meaning it indicates that no method request was actually transmitted; this means that the error was caused by the <tt>JMethod</tt> and not the <tt>JMethodEndpoint</tt>.
		/// </para><para>
		/// Otherwise the exception represents an error received from a remote endpoint. So the error was actually caused on the endpoint side.
		/// </para>
		/// </summary>
		[Serializable]
	public sealed class MethodException : java.lang.Exception
	{
		private const long serialVersionUID = 1L;
		
				/// <summary>
				/// Indicates whether this is a local error.
				/// </summary>
		private bool _isLocal;
		
				/// <summary>
				/// The local error that occurred.
				/// </summary>
		private ClientLocalError _localError;

				/// <summary>
				/// The remote error that occurred.
				/// </summary>
		private MethodError _remoteError;
		
				/// <summary>
				/// Constructs a local exception.
				/// </summary>
				/// @param localError the local error
		internal MethodException(ClientLocalError localError) : base()
		{
			this._isLocal = true;
			this._localError = localError;
		}
		
				/// <summary>
				/// Constructs a local exception from a channel exception.
				/// </summary>
				/// @param exc the channel exception
		internal MethodException(ChannelException exc) : base()
		{
			this._isLocal = true;
			ChannelException.Error error = exc.getError();
			if (error == ChannelException.Error.SERIALIZATION_ERROR)
			{
				this._localError = ClientLocalError.NETWORK_ERROR;
			}
			else if (error == ChannelException.Error.WATCHDOG_ERROR
				|| error == ChannelException.Error.NETWORK_ERROR
				|| error == ChannelException.Error.OUT_OF_RESOURCES)
			{
				this._localError = ClientLocalError.NETWORK_ERROR;
			}
		}
		
				/// <summary>
				/// Returns a description of this exception.
				/// </summary>
				/// <returns>a description of this instance</returns>
		public override string toString()
		{
			string result;
			if (this._isLocal)
				result = java.lang.String.format("local error: %s", new object[]
				{
					this._localError.toString()
				});
			else
				result = java.lang.String.format("remote error: %s, \"%s\"", new object[]
				{
					this._remoteError.toString(),
					base.getMessage()
				});
			return result;
		}
		
				/// <summary>
				/// Constructs a remote exception.
				/// </summary>
				/// @param serializedException the serialized exception
		internal MethodException(SerializableMethodException serializedException) : base(serializedException.message)
		{
			this._remoteError = serializedException.error;
		}
		
				/// <summary>
				/// Constructs a local or remote exception.
				/// </summary>
				/// @param error the error (cannot be null)
				/// @param message the error message
		public MethodException(MethodError error, string message) : base(message)
		{
			this._remoteError = error;
		}
		
				/// <summary>
				/// Indicates whether this exception is local, i.e. if no request
				/// was actually transmitted. (Transmitted requests may time out though.)
				/// </summary>
				/// <returns>
				///             <tt>true</tt> if this instance represents a local error, <tt>false</tt> if it represents a remote error </returns>
		public bool isLocalError()
		{
			return this._isLocal;
		}
		
				/// <summary>
				/// Indicates whether this exception is a remote error,
				/// and hence is caused by the endpoint.
				/// </summary>
				/// <returns>
				///             <tt>true</tt> if this instance represents a remote error, <tt>false</tt> if it represents a local error </returns>
		public bool isRemoteError()
		{
			return !this._isLocal;
		}
		
				/// <summary>
				/// Returns the local error if this is a local error.
				/// </summary>
				/// <returns>
				///             the local error, undefined otherwise </returns>
		public ClientLocalError getLocalError()
		{
			return this._localError;
		}
		
				/// <summary>
				/// Returns the remote error if this is a remote error.
				/// </summary>
				/// <returns>
				///             the remote error, undefined otherwise </returns>
		public MethodError getRemoteError()
		{
			return this._remoteError;
		}
		
				/// <summary>
				/// If this is a remote error, then this method returns the original message
				/// which the receiver sent back.
				/// </summary>
				/// <returns>
				///             the remote message, <tt>null</tt>, if only a local error has occured </returns>
		public string getRemoteMessage()
		{
			return base.getMessage();
		}
		
				/// <summary>
				/// For internal use.
				/// </summary>
		protected MethodException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
