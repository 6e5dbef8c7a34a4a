/*
 * Describes a typed message channel bound to a socket. open attaches it to a java.net.Socket, and
 * outgoingCall, incomingCall, switchDirection and endCall frame a call identified by a string.
 * Between them, the put methods write values one primitive, date, enum or ISerialize object at a
 * time, and each put has a get for the same type. Every member except close and gotException can
 * throw ChannelException.
 */
using IKVM.Attributes;
using System;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IChannel
	{
		/// <summary>
		/// close declares no checked exception, so it can be called during cleanup without a catch.
		/// </summary>
		void close();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void endCall();
		
		/// <summary>
		/// The Signature attribute keeps the Java generic bound: c must be the Class of an
		/// ISerialize subtype, and the array holds ISerialize values.
		/// </summary>
		[Signature("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)[Lcom/wn/retail/cm/posif/ISerialize;")]
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		ISerialize[] getArray(java.lang.Class c);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		bool getBoolean();
		
		/// <summary>
		/// Generic over an enum type T: c is T's Class and the returned EnumSet holds members of T.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		[Signature("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)Ljava/util/EnumSet<TT;>;")]
		java.util.EnumSet getEnumSet(java.lang.Class c);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		int getInt();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		long getLong();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		short getShort();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		string getString();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		java.util.Date getDate();
		
		/// <summary>
		/// Reads one object; c, bounded to ISerialize subtypes, says which type to read.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		[Signature("(Ljava/lang/Class<+Lcom/wn/retail/cm/posif/ISerialize;>;)Lcom/wn/retail/cm/posif/ISerialize;")]
		ISerialize getObject(java.lang.Class c);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		[Signature("<T:Ljava/lang/Enum<TT;>;>(Ljava/lang/Class<TT;>;)TT;")]
		java.lang.Enum getEnum(java.lang.Class c);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		bool[] getBooleanArray();
		
		/// <summary>
		/// Takes a ChannelException instead of throwing one, so a failure can be handed to the
		/// channel; it declares none itself.
		/// </summary>
		void gotException(ChannelException ce);
		
		/// <summary>
		/// Binds the channel to a socket that already exists.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void open(java.net.Socket s);
		
		/// <summary>
		/// Returns the string that identifies the incoming call.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		string incomingCall();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void switchDirection();
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putObject(ISerialize @is);
		
		/// <summary>
		/// Generic over the enum type like getEnumSet, but unlike it takes no Class argument.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		[Signature("<T:Ljava/lang/Enum<TT;>;>(Ljava/util/EnumSet<TT;>;)V")]
		void putEnumSet(java.util.EnumSet es);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putArray(ISerialize[] isarr);
		
		/// <summary>
		/// Writing counterpart of incomingCall, taking the call's string instead of returning it.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void outgoingCall(string str);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putString(string str);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putBoolean(bool b);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putInt(int i);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putLong(long l);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putBooleanArray(bool[] barr);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putShort(short s);
		
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putDate(java.util.Date d);
		
		/// <summary>
		/// putEnum takes any Enum, while getEnum takes a Class to say which enum type to read back.
		/// </summary>
		[Throws(new[] { "com.wn.retail.cm.posif.ChannelException" })]
		void putEnum(java.lang.Enum e);
	}
}
