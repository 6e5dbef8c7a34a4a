/*
 * Pairs a SystemInfo with an ExtendedDeviceInfo so both travel as one unit. Like
 * ExtendedDeviceInfo, it writes itself to an IChannel and reads itself back in the same field
 * order, and it has a brace-and-comma text form that parse reads back. The nested
 * ExtendedDeviceInfo is handed whole to the channel or parser as an object.
 */
namespace com.wn.retail.cm.posif
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Versioning;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using java.lang;
	
	[Implements(new string[]
					{
						"com.wn.retail.cm.posif.ISerialize"
					})]
	public sealed class ExtendedDeviceInfoData : java.lang.Object, ISerialize
	{
		internal SystemInfo systemInfo;
		internal ExtendedDeviceInfo data;
		
		[LineNumberTable(new byte[]
							{
								159, 151, 136
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExtendedDeviceInfoData()
		{
			
		}
		
		[LineNumberTable(new byte[]
							{
								159, 155, 136, 103, 103
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExtendedDeviceInfoData(SystemInfo systemInfo, ExtendedDeviceInfo data)
		{
			// Both references are stored as given, with no copy or null check.
			this.systemInfo = systemInfo;
			this.data = data;
		}
		
		[Throws(new string[]
					{
						"com.wn.retail.cm.posif.ChannelException"
					})]
		[LineNumberTable(new byte[]
							{
								159, 163, 108, 110
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			// SystemInfo goes first and data second; get must read in this same order.
			ch.putObject(this.systemInfo);
			ch.putObject(this.data);
		}
		
		[Throws(new string[]
					{
						"com.wn.retail.cm.posif.ChannelException"
					})]
		[LineNumberTable(new byte[]
							{
								159, 169, 118, 118
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			// Casts follow the write order from put; a stream written in another order would not
			// match these types.
			this.systemInfo = (SystemInfo)ch.getObject(ClassLiteral<SystemInfo>.Value);
			this.data = (ExtendedDeviceInfo)ch.getObject(ClassLiteral<ExtendedDeviceInfo>.Value);
		}
		
		public SystemInfo getSystemInfo()
		{
			return this.systemInfo;
		}
		
		public void setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}
		
		public ExtendedDeviceInfo getData()
		{
			return this.data;
		}
		
		public void setData(ExtendedDeviceInfo data)
		{
			this.data = data;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
							{
								3, 107, 109, 108, 109
							})]
		public override string toString()
		{
			// Produces "{system, data}", where data prints in its own braced form, e.g. "{s, {a,
			// [c], t}}".
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append((object)this.systemInfo);
			stringBuffer.append(", ");
			stringBuffer.append((object)this.data);
			return stringBuffer.append("}").toString();
		}
		
		[LineNumberTable(new byte[]
							{
								12, 104, 118, 104, 118, 106
							})]
		[Throws(new string[]
					{
						"java.text.ParseException"
					})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			// Reads the same nesting toString writes; the inner object's own braces are handled by
			// parseObject for ExtendedDeviceInfo.
			p.parseChar('{');
			this.systemInfo = (SystemInfo)p.parseObject(ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			this.data = (ExtendedDeviceInfo)p.parseObject(ClassLiteral<ExtendedDeviceInfo>.Value);
			p.parseChar('}');
		}
	}
}
