using ikvm.@internal;
using Object = java.lang.Object;
using StringBuffer = java.lang.StringBuffer;

namespace com.wn.retail.cm.posif
{
	/// <summary> <code>DeviceConfigurationData</code> combines the Information messages for
	/// device configuration as one object.<br/>
	/// Its components are DeviceConfiguration and SystemInfo.
	/// </summary>
	/// <seealso cref="DeviceConfiguration">
	/// </seealso>
	/// <seealso cref="SystemInfo">
	/// </seealso>
	public sealed class DeviceConfigurationData:Object, ISerialize
	{
		internal SystemInfo systemInfo;
		internal DeviceConfiguration data;
		
		
		/// <summary> Default constructor</summary>
		public DeviceConfigurationData()
		{
		}
		
		
		/// <summary> Constructor</summary>
		/// <param name="systemInfo">                  system state information
		/// </param>
		/// <param name="data">                        device configuration
		/// </param>
		public DeviceConfigurationData(SystemInfo systemInfo, DeviceConfiguration data)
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
			data = (DeviceConfiguration) ch.getObject(ClassLiteral<DeviceConfiguration>.Value);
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
		
		/// <summary> Getter. Device configuration.
		/// 
		/// </summary>
		/// <returns> Device configuration.
		/// </returns>
		public DeviceConfiguration getData()
		{
			return data;
		}
		
		/// <summary> Setter. Device configuration.</summary>
		/// <param name="data">                        device configuration.
		/// 
		/// </param>
		public void  setData(DeviceConfiguration data)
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
			data = (DeviceConfiguration) p.parseObject(ClassLiteral<DeviceConfiguration>.Value);
			p.parseChar('}');
		}
	}
}
