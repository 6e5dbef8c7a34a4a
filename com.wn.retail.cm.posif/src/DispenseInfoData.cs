using ikvm.@internal;
using Object = java.lang.Object;
using StringBuffer = java.lang.StringBuffer;

namespace com.wn.retail.cm.posif
{
	/// <summary> <code>DispenseInfoData</code> combines the Information messages for
	/// device operation as one object.<br/>
	/// Its components are DispenseInfo and SystemInfo.
	/// </summary>
	/// <seealso cref="DispenseInfo"></seealso>
	/// <seealso cref="SystemInfo">
	/// </seealso>
	public sealed class DispenseInfoData:Object, ISerialize
	{
		internal SystemInfo systemInfo;
		internal DispenseInfo data;

		/// <summary> Default constructor</summary>
		public DispenseInfoData()
		{
		}

		/// <summary> Constructor</summary>
		/// <param name="systemInfo">                  system state information
		/// </param>
		/// <param name="data">                        device dispense info
		/// </param>
		public DispenseInfoData(SystemInfo systemInfo, DispenseInfo data)
		{
			this.systemInfo = systemInfo;
			this.data = data;
		}
		
		/// <summary> Put attributes to channel.</summary>
		/// <param name="ch">     channel to write attributes to
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  put(IChannel ch)
		{
			ch.putObject(systemInfo);
			ch.putObject(data);
		}
		
		/// <summary> Get attributes from channel.</summary>
		/// <param name="ch">     source channel
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  get(IChannel ch)
		{
			systemInfo = (SystemInfo) ch.getObject(ClassLiteral<SystemInfo>.Value);
			data = (DispenseInfo) ch.getObject(ClassLiteral<DispenseInfo>.Value);
		}
		
		/// <summary> Getter. Device system state information.
		/// 
		/// </summary>
		/// <returns> System state information.
		/// </returns>
		public SystemInfo getSystemInfo()
		{
			return systemInfo;
		}
		
		/// <summary> Setter. PosIF device system state information.</summary>
		/// <param name="systemInfo">                  system state information.
		/// 
		/// </param>
		public void  setSystemInfo(SystemInfo systemInfo)
		{
			this.systemInfo = systemInfo;
		}
		
		/// <summary> Getter. Device dispense info.
		/// 
		/// </summary>
		/// <returns> Dispense info.
		/// </returns>
		public DispenseInfo getData()
		{
			return data;
		}
		
		/// <summary> Setter. Device dispense info.</summary>
		/// <param name="data">                        device dispense info.
		/// 
		/// </param>
		public void  setData(DispenseInfo data)
		{
			this.data = data;
		}
		
		/// <summary> Get string describing attributes.</summary>
		/// <returns> String of attributes
		/// 
		/// </returns>
		public override System.String toString()
		{
			StringBuffer sb = new StringBuffer("{");
			sb.append(systemInfo);
			sb.append(", ");
			sb.append(data);
			return sb.append("}").toString();
		}

		/// <summary> Get info from string.</summary>
		/// <param name="p">     source string
		/// 
		/// </param>
		/// <exception cref="java.text.ParseException">when a problem occurs.
		/// </exception>
		public void  parse(IParser p)
		{
			p.parseChar('{');
			systemInfo = (SystemInfo) p.parseObject(ClassLiteral<SystemInfo>.Value);
			p.parseChar(',');
			data = (DispenseInfo) p.parseObject(ClassLiteral<DispenseInfo>.Value);
			p.parseChar('}');
		}
	}
}
