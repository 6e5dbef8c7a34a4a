/*
 * Pairs a SystemInfo with a DepositInfo so both travel together. put writes systemInfo before the
 * deposit data as two nested objects, and get reads them back in that order. toString and parse
 * use the same order between braces. Each nested part goes through putObject, getObject or
 * parseObject with its class named.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class DepositInfoData wraps the class {@link DepositInfo} adding a SystemInfo.	
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class DepositInfoData : java.lang.Object, ISerialize
	{
		internal SystemInfo systemInfo;
		// Shared by reference with whoever passed it in, so changes to that DepositInfo show up
		// here.
		internal DepositInfo data;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 151, 136 })]
		public DepositInfoData():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 136, 103, 103 })]
		public DepositInfoData(SystemInfo systemInfo, DepositInfo data):base()
		{
			this.systemInfo = systemInfo;
			this.data = data;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 108, 110 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			// get reads systemInfo first, so these two calls must stay in this order.
			ch.putObject(systemInfo);
			ch.putObject(data);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 118, 118 })]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			// Each getObject call names the class to read, and the cast gives the field its type.
			systemInfo = (SystemInfo) ch.getObject(ikvm.@internal.ClassLiteral<SystemInfo>.Value);
			data = (DepositInfo) ch.getObject(ikvm.@internal.ClassLiteral<DepositInfo>.Value);
		}
		
		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}
		
		public void  setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}
		
		public DepositInfo getData()
		{
			return data;
		}
		
		public void  setData(DepositInfo data)
		{
			this.data = data;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 3, 107, 109, 108, 109 })]
		public override string toString()
		{
			// Each part contributes its own toString and a null part prints as null, giving text
			// such as {<system info>, {<deposit fields>}}.
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			buf.append(systemInfo);
			buf.append(", ");
			buf.append(data);
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 12, 104, 118, 104, 118, 106 })]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Reads the two nested objects in toString order between the outer braces, separated
			// by one comma.
			p.parseChar('{');
			systemInfo = (SystemInfo) p.parseObject(ikvm.@internal.ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			data = (DepositInfo) p.parseObject(ikvm.@internal.ClassLiteral<DepositInfo>.Value);
			p.parseChar('}');
		}
	}
}
