/*
 * Holds one currency's description as three fields and moves it over an IChannel or to and from
 * text. put and get write and read isoCode, log10MinimumUnits and index in one fixed order, so
 * both ends of a channel must use that same order. toString and parse follow the same order inside
 * braces with commas between fields. The no-argument constructor leaves isoCode null and the ints
 * zero until get, parse or the setters fill them.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class Currency describes a currency.	
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class Currency : java.lang.Object, ISerialize
	{
		internal string isoCode;
		internal int log10MinimumUnits;
		// Carried unchanged through put, get, toString and parse; this class does not check its
		// range.
		internal int index;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 152, 136 })]
		public Currency():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 156, 136, 103, 103, 103 })]
		public Currency(string isoCode, int log10MinimumUnits, int index):base()
		{
			this.isoCode = isoCode;
			this.log10MinimumUnits = log10MinimumUnits;
			this.index = index;
		}
		
		// Writes the string first and then the two ints; get reads them back in exactly this
		// order, so reordering either method breaks the round trip.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 108, 108, 110 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			ch.putString(isoCode);
			ch.putInt(log10MinimumUnits);
			ch.putInt(index);
		}
		
		// Overwrites all three fields from the channel; if a read throws partway, the fields read
		// before it are already replaced.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 108, 108, 108 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			isoCode = ch.getString();
			log10MinimumUnits = ch.getInt();
			index = ch.getInt();
		}
		
		public string getIsoCode()
		{
			return isoCode;
		}
		
		public void  setIsoCode(string isoCode)
		{
			this.isoCode = isoCode;
		}
		
		public int getLog10MinimumUnits()
		{
			return log10MinimumUnits;
		}
		
		public void  setLog10MinimumUnits(int log10MinimumUnits)
		{
			this.log10MinimumUnits = log10MinimumUnits;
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
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 17, 107, 114, 108, 109, 108, 109 })]
		public override string toString()
		{
			// Produces text such as {<quoted code>, 2, 0}, with isoCode passed through
			// Formatter.quote and both ints written as decimal numbers.
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			buf.append(Formatter.quote(isoCode));
			buf.append(", ");
			buf.append(log10MinimumUnits);
			buf.append(", ");
			buf.append(index);
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 28, 104, 108, 104, 108, 104, 108, 106 })]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Expects the field order toString writes, with a brace at each end and a comma
			// between fields.
			p.parseChar('{');
			isoCode = p.parseString();
			p.parseChar(',');
			log10MinimumUnits = p.parseInt();
			p.parseChar(',');
			index = p.parseInt();
			p.parseChar('}');
		}
	}
}
