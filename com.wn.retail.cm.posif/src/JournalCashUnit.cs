/*
 * Holds the denomination counts of one cash unit as an array of JournalDenominationCount and moves
 * it over an IChannel with put and get, or through text with toString and parse, where each
 * element is handled by its own serialization.
 */
using ikvm.@internal;
using java.lang;
using java.util;

namespace com.wn.retail.cm.posif
{
	public sealed class JournalCashUnit : Object, ISerialize
	{
		internal JournalDenominationCount[] denominationCounts;

		public JournalCashUnit()
		{
		}

		public JournalCashUnit(JournalDenominationCount[] denominationCounts)
		{
			this.denominationCounts = denominationCounts;
		}

		public void put(IChannel ch)
		{
			ch.putArray(this.denominationCounts);
		}

		public void get(IChannel ch)
		{
			// getArray receives the element class so that it can build the typed array this cast
			// depends on.
			this.denominationCounts = (JournalDenominationCount[])ch.getArray(ClassLiteral<JournalDenominationCount>.Value);
		}

		public JournalDenominationCount[] getDenominationCounts()
		{
			return this.denominationCounts;
		}

		public void setDenominationCounts(JournalDenominationCount[] denominationCounts)
		{
			this.denominationCounts = denominationCounts;
		}

		public override string toString()
		{
			StringBuffer b = new StringBuffer("{");
			// Arrays.toString puts the elements in square brackets inside the braces and prints
			// null for a null array.
			b.append(Arrays.toString((object[])this.denominationCounts));
			return b.append("}").toString();
		}

		public void parse(IParser p)
		{
			p.parseChar('{');
			this.denominationCounts = (JournalDenominationCount[])p.parseArray(ClassLiteral<JournalDenominationCount>.Value);
			p.parseChar('}');
		}
	}
}
