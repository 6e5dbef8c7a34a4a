/*
 * Pairs a denomination index with a count, both ints, and moves the pair over an IChannel or to
 * and from text. put and get keep the order index then count. parse accepts the brace-and-comma
 * layout that toString writes. The no-argument constructor leaves both fields at zero until get,
 * parse or the setters fill them.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class DenominationCount describes an amount of a particular denomination of a cash unit specified as the
	/// index of the denomination in the cash unit's denomination array and the number of instances in the cash
	/// unit.
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class DenominationCount : java.lang.Object, ISerialize
	{
		internal int denominationIndex;
		// There is no range check here; any int given to the constructor or setter is kept and
		// sent as is.
		internal int count;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 151, 136 })]
		public DenominationCount():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 136, 103, 103 })]
		public DenominationCount(int denominationIndex, int count):base()
		{
			this.denominationIndex = denominationIndex;
			this.count = count;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 108, 110 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			// denominationIndex is written before count, and get reads them in that order.
			ch.putInt(denominationIndex);
			ch.putInt(count);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 108, 108 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			denominationIndex = ch.getInt();
			// If this read throws, denominationIndex has already been replaced.
			count = ch.getInt();
		}
		
		public int getDenominationIndex()
		{
			return denominationIndex;
		}
		
		public void  setDenominationIndex(int denominationIndex)
		{
			this.denominationIndex = denominationIndex;
		}
		
		public int getCount()
		{
			return count;
		}
		
		public void  setCount(int count)
		{
			this.count = count;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 3, 107, 109, 108, 109 })]
		public override string toString()
		{
			// For example, new DenominationCount(3, 10) prints as {3, 10}.
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			buf.append(denominationIndex);
			buf.append(", ");
			buf.append(count);
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 12, 104, 108, 104, 108, 106 })]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Reads both fields as ints in toString order, between braces and separated by one
			// comma.
			p.parseChar('{');
			denominationIndex = p.parseInt();
			p.parseChar(',');
			count = p.parseInt();
			p.parseChar('}');
		}
	}
}
