/*
 * Pairs a currency code with an amount held as a long and serializes both, code first, over an
 * IChannel and as text of the form {code, amount}.
 */
using java.lang;

namespace com.wn.retail.cm.posif
{
	public sealed class JournalCurrencyAmount : Object, ISerialize
	{
		internal string isoCode;
		internal long amount;

		public JournalCurrencyAmount()
		{
		}

		public JournalCurrencyAmount(string isoCode, long amount)
		{
			this.isoCode = isoCode;
			this.amount = amount;
		}

		public void put(IChannel ch)
		{
			ch.putString(this.isoCode);
			ch.putLong(this.amount);
		}

		public void get(IChannel ch)
		{
			this.isoCode = ch.getString();
			this.amount = ch.getLong();
		}

		public string getIsoCode()
		{
			return this.isoCode;
		}

		public void setIsoCode(string isoCode)
		{
			this.isoCode = isoCode;
		}

		public long getAmount()
		{
			return this.amount;
		}

		public void setAmount(long amount)
		{
			this.amount = amount;
		}

		public override string toString()
		{
			StringBuffer b = new StringBuffer("{");
			b.append(Formatter.quote(this.isoCode));
			b.append(", ");
			b.append(this.amount);
			return b.append("}").toString();
		}

		/// <summary>
		/// Reads the layout toString writes: the code through parseString and the amount through
		/// parseLong, with a comma between them.
		/// </summary>
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.isoCode = p.parseString();
			p.parseChar(',');
			this.amount = p.parseLong();
			p.parseChar('}');
		}
	}
}
