/*
 * Holds four integer settings (an event port, a watchdog port, and a watchdog period and timeout
 * in seconds) and moves them between a binary channel and a text form. put and get write and read
 * the fields in one fixed order, so the two must change together. toString writes "{a, b, c, d}"
 * and parse reads that same layout back into the fields. Every field stays 0 until get or parse
 * fills it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using java.text;
namespace com.wn.retail.cm.posif
{
	[Implements(new string[]
	{
		"com.wn.retail.cm.posif.ISerialize"
	})]
	public sealed class RemoteConnectResponse : java.lang.Object, ISerialize
	{
		internal int eventPort;

		internal int watchdogPort;

		internal int watchdogPeriodSeconds;

		internal int watchdogTimeoutSeconds;

		[LineNumberTable(4)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RemoteConnectResponse()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			155,
			108,
			108,
			108,
			110
		})]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		public void put(IChannel channel)
		{
			// The write order here is the wire format, so it must match the read order in get, or
			// a peer would read one port as the other.
			channel.putInt(this.eventPort);
			channel.putInt(this.watchdogPort);
			channel.putInt(this.watchdogPeriodSeconds);
			channel.putInt(this.watchdogTimeoutSeconds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			163,
			108,
			108,
			108,
			108
		})]
		public void @get(IChannel channel)
		{
			// If getInt throws partway, the fields read before the failure already hold their new
			// values and the rest keep their old ones.
			this.eventPort = channel.getInt();
			this.watchdogPort = channel.getInt();
			this.watchdogPeriodSeconds = channel.getInt();
			this.watchdogTimeoutSeconds = channel.getInt();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			171,
			107,
			109,
			108,
			109,
			108,
			109,
			108,
			109
		})]
		public override string toString()
		{
			// For example, ports 5000 and 5001, period 10 and timeout 30 give "{5000, 5001, 10,
			// 30}".
			StringBuffer stringBuffer = new StringBuffer();
			stringBuffer.append("{");
			stringBuffer.append(this.eventPort);
			stringBuffer.append(", ");
			stringBuffer.append(this.watchdogPort);
			stringBuffer.append(", ");
			stringBuffer.append(this.watchdogPeriodSeconds);
			stringBuffer.append(", ");
			stringBuffer.append(this.watchdogTimeoutSeconds);
			return stringBuffer.append("}").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			184,
			104,
			108,
			104,
			108,
			104,
			108,
			104,
			108,
			106
		})]
		[Throws(new string[]
		{
			"java.text.ParseException"
		})]
		public void parse(IParser parser)
		{
			// Each delimiter and number must come in the order toString writes them, or
			// ParseException is raised. Fields parsed before the failing step keep their new
			// values.
			parser.parseChar('{');
			this.eventPort = parser.parseInt();
			parser.parseChar(',');
			this.watchdogPort = parser.parseInt();
			parser.parseChar(',');
			this.watchdogPeriodSeconds = parser.parseInt();
			parser.parseChar(',');
			this.watchdogTimeoutSeconds = parser.parseInt();
			parser.parseChar('}');
		}
	}
}
