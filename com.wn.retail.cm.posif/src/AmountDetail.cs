/*
 * Holds two arrays, currency amounts and denomination counts, and moves them over an IChannel or
 * to and from a brace-delimited text form. put and get handle the arrays in the same order,
 * currency amounts first, so data written by put reads back correctly through get. toString and
 * parse mirror each other in the same way. The constructor and setters store the caller's array
 * references as given.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.text;
using java.util;

namespace com.wn.retail.cm.posif
{
	[Implements(new string[]
	{
		"com.wn.retail.cm.posif.ISerialize"
	})]
	public sealed class AmountDetail : java.lang.Object, ISerialize
	{
		// Null after the no-argument constructor until the two-argument constructor, a setter, get
		// or parse assigns it.
		internal CurrencyAmount[] currencyAmounts;

		internal DenominationCount[] denominationCounts;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 151, 136
		})]
		public AmountDetail()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 155, 136, 103, 103
		})]
		public AmountDetail(CurrencyAmount[] currencyAmounts, DenominationCount[] denominationCounts)
		{
			this.currencyAmounts = currencyAmounts;
			this.denominationCounts = denominationCounts;
		}

		// Writes currency amounts before denomination counts; get reads in that same order, so
		// changing one method means changing the other. A ChannelException from the channel
		// propagates to the caller.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 163, 108, 110
		})]
		public void put(IChannel ch)
		{
			ch.putArray(this.currencyAmounts);
			ch.putArray(this.denominationCounts);
		}

		// Replaces both fields with arrays read from the channel. If the second read throws,
		// currencyAmounts is already updated while denominationCounts keeps its old value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.wn.retail.cm.posif.ChannelException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 169, 118, 118
		})]
		public void get(IChannel ch)
		{
			this.currencyAmounts = (CurrencyAmount[])ch.getArray(ClassLiteral<CurrencyAmount>.Value);
			this.denominationCounts = (DenominationCount[])ch.getArray(ClassLiteral<DenominationCount>.Value);
		}

		public CurrencyAmount[] getCurrencyAmounts()
		{
			return this.currencyAmounts;
		}

		public void setCurrencyAmounts(CurrencyAmount[] currencyAmounts)
		{
			this.currencyAmounts = currencyAmounts;
		}

		public DenominationCount[] getDenominationCounts()
		{
			return this.denominationCounts;
		}

		public void setDenominationCounts(DenominationCount[] denominationCounts)
		{
			this.denominationCounts = denominationCounts;
		}

		// Produces "{[...], [...]}" using Arrays.toString, which renders a null array as "null".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			3, 107, 114, 108, 114
		})]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append(Arrays.toString((object[])this.currencyAmounts));
			stringBuffer.append(", ");
			stringBuffer.append(Arrays.toString((object[])this.denominationCounts));
			return stringBuffer.append("}").toString();
		}

		// Expects the layout toString writes: '{', an array, ',', an array, '}'. Fields are
		// assigned as they are parsed, so a ParseException partway through leaves earlier fields
		// changed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.text.ParseException"
		})]
		[LineNumberTable(new byte[]
		{
			12, 104, 118, 104, 118, 106
		})]
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.currencyAmounts = (CurrencyAmount[])p.parseArray(ClassLiteral<CurrencyAmount>.Value);
			p.parseChar(',');
			this.denominationCounts = (DenominationCount[])p.parseArray(ClassLiteral<DenominationCount>.Value);
			p.parseChar('}');
		}
	}
}
