/*
 * Pairs a currency index with a long amount and carries the pair over an IChannel or to and from
 * text. put writes the index as an int before the amount as a long, and get reads them back in
 * that order. parse reads the same two fields between braces that toString writes. Nothing here
 * ties currencyIndex to any Currency array.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class CurrencyAmount describes an amount of money in the form of an amount and an index into a
	/// {@link Currency} array identifying the currency.
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class CurrencyAmount : java.lang.Object, ISerialize
	{
		internal int currencyIndex;
		// Because this is a long, it is moved with putLong, getLong and parseLong rather than the
		// int calls used for the index.
		internal long amount;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 151, 136 })]
		public CurrencyAmount():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 136, 103, 103 })]
		public CurrencyAmount(int currencyIndex, long amount):base()
		{
			this.currencyIndex = currencyIndex;
			this.amount = amount;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 108, 110 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			// The int index goes first and the long amount second; get must mirror this order.
			ch.putInt(currencyIndex);
			ch.putLong(amount);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 108, 108 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			currencyIndex = ch.getInt();
			// If this read throws, currencyIndex has already been replaced.
			amount = ch.getLong();
		}
		
		public int getCurrencyIndex()
		{
			return currencyIndex;
		}
		
		public void  setCurrencyIndex(int currencyIndex)
		{
			this.currencyIndex = currencyIndex;
		}
		
		public long getAmount()
		{
			return amount;
		}
		
		public void  setAmount(long amount)
		{
			this.amount = amount;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 3, 107, 109, 108, 109 })]
		public override string toString()
		{
			// For example, new CurrencyAmount(1, 2500) prints as {1, 2500}.
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			buf.append(currencyIndex);
			buf.append(", ");
			buf.append(amount);
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 12, 104, 108, 104, 108, 106 })]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Expects the two numbers between braces with one comma between them, in toString
			// order; amount goes through parseLong, so it is not limited to the int range here.
			p.parseChar('{');
			currencyIndex = p.parseInt();
			p.parseChar(',');
			amount = p.parseLong();
			p.parseChar('}');
		}
	}
}
