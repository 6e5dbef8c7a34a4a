/*
 * Pairs a name with a value, both strings. The pair moves over an IChannel through put and get, or
 * as text through toString and parse. Each of those methods handles name first, then value, and
 * the reader and writer must keep that order.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.wn.retail.cm.posif
{
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class JournalEntryAttribute : global::java.lang.Object, ISerialize
	{
		// The default constructor leaves both strings null; the other constructor and the setters
		// store whatever is passed, null included.
		internal string name;
		internal string value;

		//
		// constructors
		//
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 151, 136 })]
		public JournalEntryAttribute()
		{
			name = null;
			value = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 155, 136, 103, 103 })]
		public JournalEntryAttribute(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 163, 108, 110 })]
		public void put(IChannel ch)
		{
			ch.putString(name);
			ch.putString(value);
		}

		[LineNumberTable(new byte[] { 159, 169, 108, 108 })]
		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			name = ch.getString();
			value = ch.getString();
		}

		public string getName()
		{
			return name;
		}

		public void setName(string name)
		{
			this.name = name;
		}

		public string getValue()
		{
			return value;
		}

		public void setValue(string value)
		{
			this.value = value;
		}

		[LineNumberTable(new byte[] { 3, 107, 114, 108, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Both strings go through Formatter.quote, so parse must read them with parseString,
			// which has to accept that quoting.
			global::java.lang.StringBuffer b = new global::java.lang.StringBuffer("{");
			b.append(Formatter.quote(name));
			b.append(", ");
			b.append(Formatter.quote(value));
			return b.append("}").toString();
		}

		[LineNumberTable(new byte[] { 12, 104, 108, 104, 108, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.text.ParseException" })]
		public void parse(IParser p)
		{
			// Name is assigned before value is parsed, so a ParseException on value leaves the new
			// name paired with the old value.
			p.parseChar('{');
			name = p.parseString();
			p.parseChar(',');
			this.value = p.parseString();
			p.parseChar('}');
		}
	}
}
