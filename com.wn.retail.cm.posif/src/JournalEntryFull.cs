/*
 * Holds a JournalEntryMedium reference, three boolean flags, a process-step string and six
 * JournalCashUnit arrays. The arrays are named like JournalEntry's before, after and delta arrays
 * with their AltDelta variants. put and get stream these eleven fields through an IChannel in
 * declaration order, and toString and parse use the same order in a brace-enclosed,
 * comma-separated text form. A field that is added, removed or reordered has to change in all four
 * methods together. The remaining members only read or replace one field each.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.wn.retail.cm.posif
{
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class JournalEntryFull : global::java.lang.Object, ISerialize
	{
		internal JournalEntryMedium journalEntryMedium;
		// Written with @ because virtual is a C# keyword; its accessors are isVirtual and
		// setVirtual.
		internal bool @virtual;
		internal bool rollback;
		internal bool transferToBanking;
		internal string processStep;
		// The six arrays are held by reference. Constructor, setters and getters pass the same
		// instances in and out, so changing an element outside this object changes what put and
		// toString emit.
		internal JournalCashUnit[] fullStockBeforeOperation;
		internal JournalCashUnit[] fullStockAfterOperation;
		internal JournalCashUnit[] fullDelta;
		internal JournalCashUnit[] fullStockBeforeAltDelta;
		internal JournalCashUnit[] fullStockAfterAltDelta;
		internal JournalCashUnit[] fullDeltaAltDelta;

		//
		// constructors
		//
		[LineNumberTable(new byte[] { 159, 160, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntryFull()
		{
			// Starts with a null medium, all three flags false, a null processStep and null
			// arrays. get or parse can then overwrite every field.
			journalEntryMedium = default(JournalEntryMedium);
			@virtual = false;
			rollback = false;
			transferToBanking = false;
			processStep = null;
			fullStockBeforeOperation = default(JournalCashUnit[]);
			fullStockAfterOperation = default(JournalCashUnit[]);
			fullDelta = default(JournalCashUnit[]);
			fullStockBeforeAltDelta = default(JournalCashUnit[]);
			fullStockAfterAltDelta = default(JournalCashUnit[]);
			fullDeltaAltDelta = default(JournalCashUnit[]);
		}

		// Stores each argument as given, with no null checks and no copies.
		[LineNumberTable(new byte[] { 159, 137, 135, 136, 103, 103, 103, 103, 104, 104, 104, 104, 104, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntryFull(JournalEntryMedium journalEntryMedium, bool @virtual, bool rollback, bool transferToBanking, string processStep, JournalCashUnit[] fullStockBeforeOperation, JournalCashUnit[] fullStockAfterOperation, JournalCashUnit[] fullDelta, JournalCashUnit[] fullStockBeforeAltDelta, JournalCashUnit[] fullStockAfterAltDelta, JournalCashUnit[] fullDeltaAltDelta)
		{
			this.journalEntryMedium = journalEntryMedium;
			this.@virtual = @virtual;
			this.rollback = rollback;
			this.transferToBanking = transferToBanking;
			this.processStep = processStep;
			this.fullStockBeforeOperation = fullStockBeforeOperation;
			this.fullStockAfterOperation = fullStockAfterOperation;
			this.fullDelta = fullDelta;
			this.fullStockBeforeAltDelta = fullStockBeforeAltDelta;
			this.fullStockAfterAltDelta = fullStockAfterAltDelta;
			this.fullDeltaAltDelta = fullDeltaAltDelta;
		}

		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 181, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 110 })]
		public void put(IChannel ch)
		{
			// The medium goes first as a nested object, then the three flags as booleans, then
			// processStep as a string. get reads the same types in the same sequence, so any
			// mismatch makes it take one field's data for another's.
			ch.putObject(journalEntryMedium);
			ch.putBoolean(@virtual);
			ch.putBoolean(rollback);
			ch.putBoolean(transferToBanking);
			ch.putString(processStep);
			// The six arrays follow in declaration order, each passed whole to putArray.
			ch.putArray(fullStockBeforeOperation);
			ch.putArray(fullStockAfterOperation);
			ch.putArray(fullDelta);
			ch.putArray(fullStockBeforeAltDelta);
			ch.putArray(fullStockAfterAltDelta);
			ch.putArray(fullDeltaAltDelta);
		}

		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[] { 4, 118, 108, 108, 108, 108, 118, 118, 118, 118, 118, 118 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			// Fields are assigned as they are read, so a ChannelException partway through leaves
			// the earlier fields replaced and the rest unchanged.
			journalEntryMedium = (JournalEntryMedium)ch.getObject(global::ikvm.@internal.ClassLiteral<JournalEntryMedium>.Value);
			// Three booleans in a row: swapping two of these lines would still read without error
			// but would exchange the flags' values silently.
			@virtual = ch.getBoolean();
			rollback = ch.getBoolean();
			transferToBanking = ch.getBoolean();
			processStep = ch.getString();
			// Each array read passes the JournalCashUnit class and casts to JournalCashUnit[]. A
			// returned array of another type fails at the cast.
			fullStockBeforeOperation = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			fullStockAfterOperation = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			fullDelta = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			fullStockBeforeAltDelta = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			fullStockAfterAltDelta = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			fullDeltaAltDelta = (JournalCashUnit[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
		}

		public JournalEntryMedium getJournalEntryMedium()
		{
			return journalEntryMedium;
		}

		public void setJournalEntryMedium(JournalEntryMedium journalEntryMedium)
		{
			this.journalEntryMedium = journalEntryMedium;
		}

		public bool isVirtual()
		{
			return @virtual;
		}

		public void setVirtual(bool @virtual)
		{
			this.@virtual = @virtual;
		}

		public bool isRollback()
		{
			return rollback;
		}

		public void setRollback(bool rollback)
		{
			this.rollback = rollback;
		}

		public bool isTransferToBanking()
		{
			return transferToBanking;
		}

		public void setTransferToBanking(bool transferToBanking)
		{
			this.transferToBanking = transferToBanking;
		}

		public string getProcessStep()
		{
			return processStep;
		}

		public void setProcessStep(string processStep)
		{
			this.processStep = processStep;
		}

		public JournalCashUnit[] getFullStockBeforeOperation()
		{
			return fullStockBeforeOperation;
		}

		public void setFullStockBeforeOperation(JournalCashUnit[] fullStockBeforeOperation)
		{
			this.fullStockBeforeOperation = fullStockBeforeOperation;
		}

		public JournalCashUnit[] getFullStockAfterOperation()
		{
			return fullStockAfterOperation;
		}

		public void setFullStockAfterOperation(JournalCashUnit[] fullStockAfterOperation)
		{
			this.fullStockAfterOperation = fullStockAfterOperation;
		}

		public JournalCashUnit[] getFullDelta()
		{
			return fullDelta;
		}

		public void setFullDelta(JournalCashUnit[] fullDelta)
		{
			this.fullDelta = fullDelta;
		}

		public JournalCashUnit[] getFullStockBeforeAltDelta()
		{
			return fullStockBeforeAltDelta;
		}

		public void setFullStockBeforeAltDelta(JournalCashUnit[] fullStockBeforeAltDelta)
		{
			this.fullStockBeforeAltDelta = fullStockBeforeAltDelta;
		}

		public JournalCashUnit[] getFullStockAfterAltDelta()
		{
			return fullStockAfterAltDelta;
		}

		public void setFullStockAfterAltDelta(JournalCashUnit[] fullStockAfterAltDelta)
		{
			this.fullStockAfterAltDelta = fullStockAfterAltDelta;
		}

		public JournalCashUnit[] getFullDeltaAltDelta()
		{
			return fullDeltaAltDelta;
		}

		public void setFullDeltaAltDelta(JournalCashUnit[] fullDeltaAltDelta)
		{
			this.fullDeltaAltDelta = fullDeltaAltDelta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 65, 107, 109, 108, 109, 108, 109, 108, 109, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114 })]
		public override string toString()
		{
			// Builds the text parse reads, in put's field order. For example, a null medium,
			// virtual true, the other flags false, a null processStep and six empty arrays give
			// {null, true, false, false, Q, [], [], [], [], [], []}, where Q is Formatter.quote's
			// rendering of null.
			global::java.lang.StringBuffer b = new global::java.lang.StringBuffer("{");
			b.append((object)journalEntryMedium);
			b.append(", ");
			// Each flag is written as the word true or false, the form parse reads back with
			// parseBoolean.
			b.append(@virtual);
			b.append(", ");
			b.append(rollback);
			b.append(", ");
			b.append(transferToBanking);
			b.append(", ");
			// Only processStep is quoted: the medium is appended raw through its own toString,
			// while this string goes through Formatter.quote and must come back through
			// parseString.
			b.append(Formatter.quote(processStep));
			b.append(", ");
			// Arrays.toString writes the elements inside brackets, joined by comma and space, or
			// null for a null array.
			b.append(global::java.util.Arrays.toString((object[])fullStockBeforeOperation));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])fullStockAfterOperation));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])fullDelta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])fullStockBeforeAltDelta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])fullStockAfterAltDelta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])fullDeltaAltDelta));
			return b.append("}").toString();
		}

		// Reads the text from toString in the same order, requiring each brace and comma through
		// parseChar and declaring ParseException for text that does not match. Fields are replaced
		// as they are read, so a failure midway leaves the earlier ones changed.
		[LineNumberTable(new byte[] { 160, 92, 104, 118, 104, 108, 104, 108, 104, 108, 104, 108, 104, 118, 104, 118, 104, 118, 104, 118, 104, 118, 104, 118, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.text.ParseException" })]
		public void parse(IParser p)
		{
			p.parseChar('{');
			// parseObject must consume the whole nested text of the medium, braces included,
			// before the comma that follows it.
			journalEntryMedium = (JournalEntryMedium)p.parseObject(global::ikvm.@internal.ClassLiteral<JournalEntryMedium>.Value);
			p.parseChar(',');
			@virtual = p.parseBoolean();
			p.parseChar(',');
			rollback = p.parseBoolean();
			p.parseChar(',');
			transferToBanking = p.parseBoolean();
			p.parseChar(',');
			processStep = p.parseString();
			p.parseChar(',');
			fullStockBeforeOperation = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			p.parseChar(',');
			fullStockAfterOperation = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			p.parseChar(',');
			fullDelta = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			p.parseChar(',');
			fullStockBeforeAltDelta = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			p.parseChar(',');
			fullStockAfterAltDelta = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			p.parseChar(',');
			fullDeltaAltDelta = (JournalCashUnit[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCashUnit>.Value);
			// Consuming the closing brace ends this object's text, so an enclosing parse such as
			// JournalEntryData's can continue with its next separator.
			p.parseChar('}');
		}
	}
}
