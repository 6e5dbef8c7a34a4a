/*
 * Pairs a client id with that client's status and moves the pair across an IChannel, or into text
 * and back out of it. put writes the id as an object and then the status as an enum. get and parse
 * read them in that same order into an instance made with the no-argument constructor. toString
 * produces {id, status}, and parse expects the braces and comma in the same places.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;

namespace com.wn.retail.cm.posif
{
	/// <summary> Contains commonly used fields of a session.
	/// 
	/// </summary>
	/// <seealso cref="ClientId">
	/// </seealso>
	/// <seealso cref="ClientStatus">
	/// </seealso>
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class SessionInfo : java.lang.Object, ISerialize
	{
		[LineNumberTable(new byte[]
		{
			159, 151,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SessionInfo()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 155,
			136, 103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SessionInfo(ClientId id, ClientStatus status)
		{
			// Both references are stored as given, with no check, so a null id or status reaches
			// put and toString unchanged.
			this.id = id;
			this.status = status;
		}

		[LineNumberTable(new byte[]
		{
			159, 163,
			108, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void put(IChannel ch)
		{
			ch.putObject(id);
			// Written after the id; get reads the id first, so reordering these two lines breaks
			// every exchange with existing readers.
			ch.putEnum(status);
		}

		[LineNumberTable(new byte[]
		{
			159, 169,
			118, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void get(IChannel ch)
		{
			// The class literals tell the channel which object and enum types to rebuild; the
			// results are cast back.
			id = (ClientId)ch.getObject(ClassLiteral<ClientId>.Value);
			status = (ClientStatus)ch.getEnum(ClassLiteral<ClientStatus>.Value);
		}

		public ClientId getId()
		{
			return id;
		}

		public void setId(ClientId id)
		{
			this.id = id;
		}

		public ClientStatus getStatus()
		{
			return status;
		}

		public void setStatus(ClientStatus status)
		{
			this.status = status;
		}

		[LineNumberTable(new byte[]
		{
			3, 107, 109,
			108, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// StringBuffer.append(Object) writes "null" for a missing field, so an instance made
			// with the no-argument constructor prints {null, null}.
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append((object)id);
			stringBuffer.append(", ");
			stringBuffer.append((object)status);
			return stringBuffer.append("}").toString();
		}

		[LineNumberTable(new byte[]
		{
			12, 104, 118,
			104, 118, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.text.ParseException" })]
		public void parse(IParser p)
		{
			p.parseChar('{');
			// The id is parsed as a whole nested object before the comma, so its text form has to
			// end before the separator is read.
			id = (ClientId)p.parseObject(ClassLiteral<ClientId>.Value);
			p.parseChar(',');
			status = (ClientStatus)p.parseEnum(ClassLiteral<ClientStatus>.Value);
			p.parseChar('}');
		}

		/// <summary>
		/// The client id.
		/// </summary>
		internal ClientId id;
		/// <summary>
		/// The client status.
		/// </summary>
		internal ClientStatus status;
	}
}
