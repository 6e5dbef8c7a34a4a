/*
 * Holds one journal record: a transaction context, a numeric entry id, a start date and six
 * JournalCurrencyAmount arrays. The arrays are stock before and after the operation and a delta,
 * and each of the three also has an AltDelta variant. The record moves two ways: put and get
 * stream the nine fields through an IChannel, and toString and parse use a brace-enclosed,
 * comma-separated text form. Each writer and its reader must agree on field order and type, so a
 * field that is added or moved has to change in all four methods together.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.wn.retail.cm.posif
{
	[ImplementsAttribute(new string[] { "com.wn.retail.cm.posif.ISerialize" })]
	public sealed class JournalEntry : global::java.lang.Object, ISerialize
	{
		// Comes first in both the channel form and the text form, so get and parse rely on it
		// being read before journalEntryId.
		internal TransactionContext transactionContext;
		internal long journalEntryId;
		internal global::java.util.Date startDate;
		// The six arrays are held by reference. The constructor and setters store the caller's
		// array, and getters return that same instance, so changing an element outside this object
		// changes what put and toString later emit.
		internal JournalCurrencyAmount[] stockBeforeOperation;
		internal JournalCurrencyAmount[] stockAfterOperation;
		internal JournalCurrencyAmount[] delta;
		internal JournalCurrencyAmount[] stockBeforeAltDelta;
		internal JournalCurrencyAmount[] stockAfterAltDelta;
		internal JournalCurrencyAmount[] deltaAltDelta;

		//
		// constructors
		//
		[LineNumberTable(new byte[] { 159, 160, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntry()
		{
			// Leaves every reference null and the id 0, and get or parse can then overwrite every
			// field. Until then, toString prints the context and each array as null.
			transactionContext = default(TransactionContext);
			journalEntryId = 0L;
			startDate = default(global::java.util.Date);
			stockBeforeOperation = default(JournalCurrencyAmount[]);
			stockAfterOperation = default(JournalCurrencyAmount[]);
			delta = default(JournalCurrencyAmount[]);
			stockBeforeAltDelta = default(JournalCurrencyAmount[]);
			stockAfterAltDelta = default(JournalCurrencyAmount[]);
			deltaAltDelta = default(JournalCurrencyAmount[]);
		}

		// Stores each argument as given, with no null checks and no copies, so arrays passed in
		// stay shared with the caller.
		[LineNumberTable(new byte[] { 159, 164, 136, 103, 103, 103, 104, 104, 104, 104, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JournalEntry(TransactionContext transactionContext, long journalEntryId, global::java.util.Date startDate, JournalCurrencyAmount[] stockBeforeOperation, JournalCurrencyAmount[] stockAfterOperation, JournalCurrencyAmount[] delta, JournalCurrencyAmount[] stockBeforeAltDelta, JournalCurrencyAmount[] stockAfterAltDelta, JournalCurrencyAmount[] deltaAltDelta)
		{
			this.transactionContext = transactionContext;
			this.journalEntryId = journalEntryId;
			this.startDate = startDate;
			this.stockBeforeOperation = stockBeforeOperation;
			this.stockAfterOperation = stockAfterOperation;
			this.delta = delta;
			this.stockBeforeAltDelta = stockBeforeAltDelta;
			this.stockAfterAltDelta = stockAfterAltDelta;
			this.deltaAltDelta = deltaAltDelta;
		}

		// Writes the nine fields in declaration order. get reads them in exactly this order, so
		// any change here needs the same change there, or get will take one field's data for
		// another's.
		[LineNumberTable(new byte[] { 159, 179, 108, 108, 108, 108, 108, 108, 108, 108, 110 })]
		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			ch.putObject(transactionContext);
			ch.putLong(journalEntryId);
			ch.putDate(startDate);
			// Each array is handed to putArray whole; what is written for a null or empty array is
			// up to the channel.
			ch.putArray(stockBeforeOperation);
			ch.putArray(stockAfterOperation);
			ch.putArray(delta);
			ch.putArray(stockBeforeAltDelta);
			ch.putArray(stockAfterAltDelta);
			ch.putArray(deltaAltDelta);
		}

		// Overwrites every field from the channel in put's order. Fields are assigned as they are
		// read, so if the channel throws ChannelException partway through, the earlier fields
		// already hold new values and the rest keep their old ones.
		[ThrowsAttribute(new string[] { "com.wn.retail.cm.posif.ChannelException" })]
		[LineNumberTable(new byte[] { 0, 118, 108, 108, 118, 118, 118, 118, 118, 118 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			transactionContext = (TransactionContext)ch.getObject(global::ikvm.@internal.ClassLiteral<TransactionContext>.Value);
			journalEntryId = ch.getLong();
			startDate = ch.getDate();
			// Each array read passes the JournalCurrencyAmount class and casts the result to
			// JournalCurrencyAmount[]. A returned array of any other type fails at the cast.
			stockBeforeOperation = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			stockAfterOperation = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			delta = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			stockBeforeAltDelta = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			stockAfterAltDelta = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			deltaAltDelta = (JournalCurrencyAmount[])ch.getArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
		}

		public TransactionContext getTransactionContext()
		{
			return transactionContext;
		}

		public void setTransactionContext(TransactionContext transactionContext)
		{
			this.transactionContext = transactionContext;
		}

		public long getJournalEntryId()
		{
			return journalEntryId;
		}

		public void setJournalEntryId(long journalEntryId)
		{
			this.journalEntryId = journalEntryId;
		}

		public global::java.util.Date getStartDate()
		{
			return startDate;
		}

		public void setStartDate(global::java.util.Date startDate)
		{
			this.startDate = startDate;
		}

		public JournalCurrencyAmount[] getStockBeforeOperation()
		{
			return stockBeforeOperation;
		}

		public void setStockBeforeOperation(JournalCurrencyAmount[] stockBeforeOperation)
		{
			this.stockBeforeOperation = stockBeforeOperation;
		}

		public JournalCurrencyAmount[] getStockAfterOperation()
		{
			return stockAfterOperation;
		}

		public void setStockAfterOperation(JournalCurrencyAmount[] stockAfterOperation)
		{
			this.stockAfterOperation = stockAfterOperation;
		}

		public JournalCurrencyAmount[] getDelta()
		{
			return delta;
		}

		public void setDelta(JournalCurrencyAmount[] delta)
		{
			this.delta = delta;
		}

		public JournalCurrencyAmount[] getStockBeforeAltDelta()
		{
			return stockBeforeAltDelta;
		}

		public void setStockBeforeAltDelta(JournalCurrencyAmount[] stockBeforeAltDelta)
		{
			this.stockBeforeAltDelta = stockBeforeAltDelta;
		}

		public JournalCurrencyAmount[] getStockAfterAltDelta()
		{
			return stockAfterAltDelta;
		}

		public void setStockAfterAltDelta(JournalCurrencyAmount[] stockAfterAltDelta)
		{
			this.stockAfterAltDelta = stockAfterAltDelta;
		}

		public JournalCurrencyAmount[] getDeltaAltDelta()
		{
			return deltaAltDelta;
		}

		public void setDeltaAltDelta(JournalCurrencyAmount[] deltaAltDelta)
		{
			this.deltaAltDelta = deltaAltDelta;
		}

		// Builds the text that parse reads: an opening brace, the fields in put's order separated
		// by comma and space, then a closing brace. For example, a null context, id 42 and six
		// empty arrays give {null, 42, D, [], [], [], [], [], []}, where D is whatever
		// Formatter.format makes of startDate.
		[LineNumberTable(new byte[] { 103, 107, 109, 108, 109, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114, 108, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			global::java.lang.StringBuffer b = new global::java.lang.StringBuffer("{");
			// append(object) writes the context's own toString, or the text null when the field is
			// null.
			b.append((object)transactionContext);
			b.append(", ");
			b.append(journalEntryId);
			b.append(", ");
			// The date goes through Formatter.format and is read back by parseDate in parse, so
			// those two must stay in step.
			b.append(Formatter.format(startDate));
			b.append(", ");
			// Arrays.toString writes the elements' toString inside brackets, joined by comma and
			// space, and writes a null array as null.
			b.append(global::java.util.Arrays.toString((object[])stockBeforeOperation));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])stockAfterOperation));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])delta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])stockBeforeAltDelta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])stockAfterAltDelta));
			b.append(", ");
			b.append(global::java.util.Arrays.toString((object[])deltaAltDelta));
			return b.append("}").toString();
		}

		// Reads the text written by toString back field by field in the same order, requiring the
		// opening brace, each comma and the closing brace through parseChar. As in get, fields are
		// replaced as they are read, so a ParseException leaves the earlier fields already
		// changed.
		[ThrowsAttribute(new string[] { "java.text.ParseException" })]
		[LineNumberTable(new byte[] { 126, 104, 118, 104, 108, 104, 108, 104, 118, 104, 118, 104, 118, 104, 118, 104, 118, 104, 118, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			p.parseChar('{');
			transactionContext = (TransactionContext)p.parseObject(global::ikvm.@internal.ClassLiteral<TransactionContext>.Value);
			p.parseChar(',');
			journalEntryId = p.parseLong();
			p.parseChar(',');
			startDate = p.parseDate();
			p.parseChar(',');
			stockBeforeOperation = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			p.parseChar(',');
			stockAfterOperation = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			p.parseChar(',');
			delta = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			p.parseChar(',');
			stockBeforeAltDelta = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			p.parseChar(',');
			stockAfterAltDelta = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			p.parseChar(',');
			deltaAltDelta = (JournalCurrencyAmount[])p.parseArray(global::ikvm.@internal.ClassLiteral<JournalCurrencyAmount>.Value);
			// Consuming the closing brace here ends this object's text, so an enclosing parse such
			// as JournalEntryData's can go straight on to its next separator.
			p.parseChar('}');
		}
	}
}
