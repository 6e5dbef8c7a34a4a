/*
 * Bundles one SystemInfo with an array of SessionInfo entries for transfer over an IChannel or as
 * text. put writes the object first and then the array. get and parse read both back in that
 * order, passing SessionInfo as the element type so each element can be rebuilt. toString renders
 * the pair as braces around the system info and the bracketed session list.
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
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class SessionInfoData : java.lang.Object, ISerialize
	{
		[LineNumberTable(new byte[]
		{
			159, 151,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SessionInfoData()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 155,
			136, 103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SessionInfoData(SystemInfo systemInfo, SessionInfo[] sessionInfo)
		{
			this.systemInfo = systemInfo;
			// The caller's array is kept, not copied, and getSessionInfo returns that same array,
			// so a change made through either reference is seen through the other.
			this.sessionInfo = sessionInfo;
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
			ch.putObject(systemInfo);
			// The array follows the single object; get reads them in the same sequence.
			ch.putArray(sessionInfo);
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
			systemInfo = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
			// The element class is given rather than an array class, and the returned array is
			// cast to SessionInfo[].
			sessionInfo = (SessionInfo[])ch.getArray(ClassLiteral<SessionInfo>.Value);
		}

		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}

		public void setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}

		public SessionInfo[] getSessionInfo()
		{
			return sessionInfo;
		}

		public void setSessionInfo(SessionInfo[] sessionInfo)
		{
			this.sessionInfo = sessionInfo;
		}

		[LineNumberTable(new byte[]
		{
			3, 107, 109,
			108, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append((object)systemInfo);
			stringBuffer.append(", ");
			// Arrays.toString yields, for example, [{a, b}, {c, d}] for two sessions, [] for an
			// empty array and null for a null array.
			stringBuffer.append(Arrays.toString((object[])sessionInfo));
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
			// Expects {systemInfo,[...]}: a nested object, a comma, then an array whose elements
			// are parsed as SessionInfo.
			p.parseChar('{');
			systemInfo = (SystemInfo)p.parseObject(ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			sessionInfo = (SessionInfo[])p.parseArray(ClassLiteral<SessionInfo>.Value);
			p.parseChar('}');
		}

		/// <summary>
		/// Defines the System Information.
		/// </summary>
		internal SystemInfo systemInfo;
		/// <summary>
		/// Defines the Session Information.
		/// </summary>
		internal SessionInfo[] sessionInfo;
	}
}
