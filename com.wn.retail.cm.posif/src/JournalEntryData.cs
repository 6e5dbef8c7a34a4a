/*
 * Bundles a SystemInfo, a JournalEntry, a JournalEntryMedium and a JournalEntryFull into one
 * record. put and get move the four parts through an IChannel as nested objects, each passed to
 * putObject or read by getObject with its class. toString and parse write and read a
 * brace-enclosed list of the parts' own text forms. All four methods share the order systemInfo,
 * data, mediumData, fullData. A JournalEntryFull also holds its own JournalEntryMedium, so medium
 * data can appear both here and inside fullData, and nothing here keeps the two consistent.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.wn.retail.cm.posif
{
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class JournalEntryData : global::java.lang.Object, ISerialize
	{
		// Both constructors accept null for any part, and the default constructor sets all four to
		// null.
		internal SystemInfo systemInfo;
		internal JournalEntry data;
		internal JournalEntryMedium mediumData;
		internal JournalEntryFull fullData;

		//
		// constructors
		//
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 153, 136 })]
		public JournalEntryData()
		{
			systemInfo = default(SystemInfo);
			data = default(JournalEntry);
			mediumData = default(JournalEntryMedium);
			fullData = default(JournalEntryFull);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 157, 136, 103, 103, 103, 104 })]
		public JournalEntryData(SystemInfo systemInfo, JournalEntry data, JournalEntryMedium mediumData, JournalEntryFull fullData)
		{
			this.systemInfo = systemInfo;
			this.data = data;
			this.mediumData = mediumData;
			this.fullData = fullData;
		}

		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[] { 159, 167, 108, 108, 108, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			// Each part is written as a nested object. get must read them in this same order with
			// matching classes.
			ch.putObject(systemInfo);
			ch.putObject(data);
			ch.putObject(mediumData);
			ch.putObject(fullData);
		}

		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[] { 159, 175, 118, 118, 118, 118 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			// The class passed to getObject names the type expected next, and the result is cast
			// to it, so a returned object of another type fails at the cast. Parts are assigned
			// one by one, so a ChannelException midway leaves the earlier parts replaced.
			systemInfo = (SystemInfo)ch.getObject(global::ikvm.@internal.ClassLiteral<SystemInfo>.Value);
			data = (JournalEntry)ch.getObject(global::ikvm.@internal.ClassLiteral<JournalEntry>.Value);
			mediumData = (JournalEntryMedium)ch.getObject(global::ikvm.@internal.ClassLiteral<JournalEntryMedium>.Value);
			fullData = (JournalEntryFull)ch.getObject(global::ikvm.@internal.ClassLiteral<JournalEntryFull>.Value);
		}

		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}

		public void setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}

		public JournalEntry getData()
		{
			return data;
		}

		public void setData(JournalEntry data)
		{
			this.data = data;
		}

		public JournalEntryMedium getMediumData()
		{
			return mediumData;
		}

		public void setMediumData(JournalEntryMedium mediumData)
		{
			this.mediumData = mediumData;
		}

		public JournalEntryFull getFullData()
		{
			return fullData;
		}

		public void setFullData(JournalEntryFull fullData)
		{
			this.fullData = fullData;
		}

		[LineNumberTable(new byte[] { 31, 107, 109, 108, 109, 108, 109, 108, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Each part adds its own toString text, so the text of a full record nests the braces
			// of JournalEntry and the other parts inside these outer braces. A null part appears
			// as null.
			global::java.lang.StringBuffer b = new global::java.lang.StringBuffer("{");
			b.append((object)systemInfo);
			b.append(", ");
			b.append((object)data);
			b.append(", ");
			b.append((object)mediumData);
			b.append(", ");
			b.append((object)fullData);
			return b.append("}").toString();
		}

		[LineNumberTable(new byte[] { 44, 104, 118, 104, 118, 104, 118, 104, 118, 106 })]
		[ThrowsAttribute(new string[] { "java.text.ParseException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			// Each parseObject call must consume the whole nested text of its part, braces
			// included, before the comma that separates it from the next part.
			p.parseChar('{');
			systemInfo = (SystemInfo)p.parseObject(global::ikvm.@internal.ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			data = (JournalEntry)p.parseObject(global::ikvm.@internal.ClassLiteral<JournalEntry>.Value);
			p.parseChar(',');
			mediumData = (JournalEntryMedium)p.parseObject(global::ikvm.@internal.ClassLiteral<JournalEntryMedium>.Value);
			p.parseChar(',');
			fullData = (JournalEntryFull)p.parseObject(global::ikvm.@internal.ClassLiteral<JournalEntryFull>.Value);
			p.parseChar('}');
		}
	}
}
