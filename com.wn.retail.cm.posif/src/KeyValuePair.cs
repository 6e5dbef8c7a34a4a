/*
 * Holds a string key and a string value. put and get move them, key first, through an IChannel.
 * toString writes them as {key, value} with both strings passed through Formatter.quote, and parse
 * reads that layout back.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.wn.retail.cm.posif
{
	using System;
	using ParseException = java.text.ParseException;
	using StringBuffer = java.lang.StringBuffer;

	public sealed class KeyValuePair : java.lang.Object, ISerialize
	{
		internal string key;
		internal string value;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyValuePair()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyValuePair(string key, string value)
		{
			this.key = key;
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			// get reads the two strings in this same order, so swapping either side exchanges key
			// and value.
			ch.putString(key);
			ch.putString(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			key = ch.getString();
			value = ch.getString();
		}

		public string getKey()
		{
			return key;
		}

		public void setKey(string key)
		{
			this.key = key;
		}

		public string getValue()
		{
			return value;
		}

		public void setValue(string value)
		{
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuffer sb = new StringBuffer("{");
			sb.append(Formatter.quote(key));
			sb.append(", ");
			sb.append(Formatter.quote(value));
			return sb.append("}").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			p.parseChar('{');
			key = p.parseString();
			p.parseChar(',');
			value = p.parseString();
			p.parseChar('}');
		}
	}
}
