/*
 * Carries an EventException's remote error code and message as plain data that can be written to
 * an IChannel, read back from one, or parsed from text. One side builds it from the exception and
 * calls put. The other side creates an empty instance and fills it with get or parse, which read
 * the fields in the same order put writes them: error first, then message.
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
	internal sealed class SerializableEventException : java.lang.Object, ISerialize
	{
		[LineNumberTable(new byte[]
		{
			159, 154,
			136, 108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SerializableEventException(EventException ex)
		{
			// Only the error code and the message text are kept; the exception object itself is
			// not stored.
			error = ex.getRemoteError();
			message = java.lang.Throwable.instancehelper_getMessage((global::System.Exception)ex);
		}

		[LineNumberTable(new byte[]
		{
			159, 150,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SerializableEventException()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 166,
			108, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void put(IChannel ch)
		{
			ch.putEnum(error);
			ch.putString(message);
		}

		[LineNumberTable(new byte[]
		{
			159, 172,
			118, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		public void get(IChannel ch)
		{
			// The enum class is passed so the channel knows which enum to rebuild; the result is
			// then cast to EventError.
			error = (EventError)ch.getEnum(ClassLiteral<EventError>.Value);
			message = ch.getString();
		}

		[LineNumberTable(new byte[]
		{
			159, 178,
			104, 118,
			104, 108,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.text.ParseException" })]
		public void parse(IParser p)
		{
			// Accepts only the form {error,message}, with the enum before the string, matching the
			// field order of put and get.
			p.parseChar('{');
			error = (EventError)p.parseEnum(ClassLiteral<EventError>.Value);
			p.parseChar(',');
			message = p.parseString();
			p.parseChar('}');
		}

		internal EventError error;

		internal string message;
	}
}
