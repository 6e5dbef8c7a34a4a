/*
 * Records one denomination line of a journal: currency code, CashType, value, variant text,
 * single-item value and count. The six fields move in one fixed order over an IChannel in put and
 * get and through text in toString and parse, so each pair must be changed together. CashType goes
 * through the enum helpers on both paths, and the reading side receives its class so that it can
 * return a CashType constant. value, singleItemValue and count are stored as given and never
 * combined here.
 */
using ikvm.@internal;
using java.lang;

namespace com.wn.retail.cm.posif
{
	public sealed class JournalDenominationCount : Object, ISerialize
	{
		internal string isoCode;
		internal CashType cashType;
		internal int value;
		internal string variant;
		internal int singleItemValue;
		internal int count;

		public JournalDenominationCount()
		{
		}

		public JournalDenominationCount(string isoCode, CashType cashType, int value, string variant, int singleItemValue, int count)
		{
			this.isoCode = isoCode;
			this.cashType = cashType;
			this.value = value;
			this.variant = variant;
			this.singleItemValue = singleItemValue;
			this.count = count;
		}

		public void put(IChannel ch)
		{
			ch.putString(this.isoCode);
			// Pairs with getEnum in get, which needs CashType's class literal to turn what was
			// written back into a constant.
			ch.putEnum(this.cashType);
			ch.putInt(this.value);
			ch.putString(this.variant);
			ch.putInt(this.singleItemValue);
			ch.putInt(this.count);
		}

		public void get(IChannel ch)
		{
			this.isoCode = ch.getString();
			// The cast relies on getEnum returning a constant of the class it was given.
			this.cashType = (CashType)ch.getEnum(ClassLiteral<CashType>.Value);
			this.value = ch.getInt();
			this.variant = ch.getString();
			this.singleItemValue = ch.getInt();
			this.count = ch.getInt();
		}

		public string getIsoCode()
		{
			return this.isoCode;
		}

		public void setIsoCode(string isoCode)
		{
			this.isoCode = isoCode;
		}

		public CashType getCashType()
		{
			return this.cashType;
		}

		public void setCashType(CashType cashType)
		{
			this.cashType = cashType;
		}

		public int getValue()
		{
			return this.value;
		}

		public void setValue(int value)
		{
			this.value = value;
		}

		public string getVariant()
		{
			return this.variant;
		}

		public void setVariant(string variant)
		{
			this.variant = variant;
		}

		public int getSingleItemValue()
		{
			return this.singleItemValue;
		}

		public void setSingleItemValue(int singleItemValue)
		{
			this.singleItemValue = singleItemValue;
		}

		public int getCount()
		{
			return this.count;
		}

		public void setCount(int count)
		{
			this.count = count;
		}

		public override string toString()
		{
			StringBuffer b = new StringBuffer("{");
			b.append(Formatter.quote(this.isoCode));
			b.append(", ");
			// The cast to object makes append use the enum's own string form, which parse reads
			// back through parseEnum.
			b.append((object)this.cashType);
			b.append(", ");
			b.append(this.value);
			b.append(", ");
			b.append(Formatter.quote(this.variant));
			b.append(", ");
			b.append(this.singleItemValue);
			b.append(", ");
			b.append(this.count);
			return b.append("}").toString();
		}

		/// <summary>
		/// Follows toString field for field, with one parseChar per comma and brace; a change to
		/// the layout in one method must be made in the other too.
		/// </summary>
		public void parse(IParser p)
		{
			p.parseChar('{');
			this.isoCode = p.parseString();
			p.parseChar(',');
			this.cashType = (CashType)p.parseEnum(ClassLiteral<CashType>.Value);
			p.parseChar(',');
			this.value = p.parseInt();
			p.parseChar(',');
			this.variant = p.parseString();
			p.parseChar(',');
			this.singleItemValue = p.parseInt();
			p.parseChar(',');
			this.count = p.parseInt();
			p.parseChar('}');
		}
	}
}
