/*
 * Describes one denomination with six fields and moves it over an IChannel or to and from text.
 * put and get handle the fields in one fixed order, and cashType goes through the channel's enum
 * calls and is read back as a CashType. toString and parse use that same order between braces. The
 * no-argument constructor leaves cashType and variant null and the ints zero until get, parse or
 * the setters fill them.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class Denomination describes a denomination of a cash unit.
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class Denomination : java.lang.Object, ISerialize
	{
		internal int currencyIndex;
		// Moves through the enum calls of IChannel and IParser rather than the int calls, and each
		// read is given the CashType class.
		internal CashType cashType;
		internal int value;
		internal string variant;
		internal int singleItemValue;
		internal int index;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 136 })]
		public Denomination():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 159, 136, 103, 103, 103, 104, 104, 
			104
		})]
		public Denomination(int currencyIndex, CashType cashType, int value, string variant, int singleItemValue, int index):base()
		{
			this.currencyIndex = currencyIndex;
			this.cashType = cashType;
			this.value = value;
			this.variant = variant;
			this.singleItemValue = singleItemValue;
			this.index = index;
		}
		
		// The field order on the channel is currencyIndex, cashType, value, variant,
		// singleItemValue, index; get reads in the same order, so a change to one method must be
		// made to the other.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 171, 108, 108, 108, 108, 108, 110
		})]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			ch.putInt(currencyIndex);
			ch.putEnum(cashType);
			ch.putInt(value);
			ch.putString(variant);
			ch.putInt(singleItemValue);
			ch.putInt(index);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 181, 108, 118, 108, 108, 108, 108
		})]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			currencyIndex = ch.getInt();
			// The enum read names the CashType class, and the cast gives the result the field's
			// type.
			cashType = (CashType) ch.getEnum(ikvm.@internal.ClassLiteral<CashType>.Value);
			value = ch.getInt();
			variant = ch.getString();
			singleItemValue = ch.getInt();
			// If any of these reads throws, the fields read before it have already been replaced.
			index = ch.getInt();
		}
		
		public int getCurrencyIndex()
		{
			return currencyIndex;
		}
		
		public void  setCurrencyIndex(int currencyIndex)
		{
			this.currencyIndex = currencyIndex;
		}
		
		public CashType getCashType()
		{
			return cashType;
		}
		
		public void  setCashType(CashType cashType)
		{
			this.cashType = cashType;
		}
		
		public int getValue()
		{
			return value;
		}
		
		public void  setValue(int value)
		{
			this.value = value;
		}
		
		public string getVariant()
		{
			return variant;
		}
		
		public void  setVariant(string variant)
		{
			this.variant = variant;
		}
		
		public int getSingleItemValue()
		{
			return singleItemValue;
		}
		
		public void  setSingleItemValue(int singleItemValue)
		{
			this.singleItemValue = singleItemValue;
		}
		
		public int getIndex()
		{
			return index;
		}
		
		public void  setIndex(int index)
		{
			this.index = index;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			59, 107, 109, 108, 109, 108, 109, 108, 
			114, 108, 109, 108, 109
		})]
		public override string toString()
		{
			// For example, currency 0, a cash type, value 500, variant v, single item value 1 and
			// index 2 print as {0, <type>, 500, <quoted v>, 1, 2}; cashType appears through its
			// own toString and variant goes through Formatter.quote.
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			buf.append(currencyIndex);
			buf.append(", ");
			buf.append(cashType);
			buf.append(", ");
			buf.append(value);
			buf.append(", ");
			buf.append(Formatter.quote(variant));
			buf.append(", ");
			buf.append(singleItemValue);
			buf.append(", ");
			buf.append(index);
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			76, 104, 108, 104, 118, 104, 108, 104, 
			108, 104, 108, 104, 108, 106
		})]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Reads the six fields in toString order, with one comma between each and a brace at
			// each end; the cash type is resolved by parseEnum against the CashType class.
			p.parseChar('{');
			currencyIndex = p.parseInt();
			p.parseChar(',');
			cashType = (CashType) p.parseEnum(ikvm.@internal.ClassLiteral<CashType>.Value);
			p.parseChar(',');
			value = p.parseInt();
			p.parseChar(',');
			variant = p.parseString();
			p.parseChar(',');
			singleItemValue = p.parseInt();
			p.parseChar(',');
			index = p.parseInt();
			p.parseChar('}');
		}
	}
}
