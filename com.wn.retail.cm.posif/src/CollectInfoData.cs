/*
 * Wraps a CollectInfo together with a SystemInfo and carries both through an IChannel or as text.
 * Both put()/get() and toString()/parse() handle systemInfo first and data second, so each pair
 * depends on that shared order.
 */
using System;

using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	[global::IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class CollectInfoData : java.lang.Object, ISerialize
	{
		
		internal SystemInfo systemInfo;
		
		internal CollectInfo data;
		
		// Both fields stay null until set directly or filled in by get() or parse().
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 151, 136
		            })]
		public CollectInfoData()
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 155, 136, 103, 103
		            })]
		public CollectInfoData(SystemInfo systemInfo, CollectInfo data)
		{
			this.systemInfo = systemInfo;
			this.data = data;
		}
		
		// Writes systemInfo before data, and get() reads in that order, so changing one side
		// without the other breaks reading.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 163, 108, 110
		            })]
		[global::IKVM.Attributes.Throws("com.wn.retail.cm.posif.ChannelException")]
		public void put(IChannel ch)
		{
			ch.putObject(systemInfo);
			ch.putObject(data);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 169, 118, 118
		            })]
		[global::IKVM.Attributes.Throws("com.wn.retail.cm.posif.ChannelException")]
		public void get(IChannel ch)
		{
			// Each read asks the channel for a specific class and casts the result. Channel
			// failures surface as ChannelException.
			systemInfo = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
			data = (CollectInfo)ch.getObject(ClassLiteral<CollectInfo>.Value);
		}
		
		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}
		
		public void setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}
		
		public CollectInfo getData()
		{
			return data;
		}
		
		public void setData(CollectInfo data)
		{
			this.data = data;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                3, 107, 109, 108, 109
		            })]
		public override string toString()
		{
			
			// Produces "{systemInfo, data}", where data prints through CollectInfo.toString() as
			// "{status, detail}", giving nested braces.
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("{");
			stringBuffer.append((object)systemInfo);
			stringBuffer.append(", ");
			stringBuffer.append((object)data);
			return stringBuffer.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                12, 104, 118, 104, 118, 106
		            })]
		[global::IKVM.Attributes.Throws("java.text.ParseException")]
		public void parse(IParser p)
		{
			
			// Consumes '{', a SystemInfo, ',', a CollectInfo and '}' in order. A mismatch at any
			// step surfaces as a ParseException from the parser.
			p.parseChar('{');
			systemInfo = (SystemInfo)p.parseObject(ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			data = (CollectInfo)p.parseObject(ClassLiteral<CollectInfo>.Value);
			p.parseChar('}');
		}
	}
}
