using ikvm.@internal;
using Object = java.lang.Object;
using StringBuffer = java.lang.StringBuffer;

namespace com.wn.retail.cm.posif
{
	/// <summary> <code>DeviceInfo</code> is an UserData class, that transports s data for the
	/// InfoDevice message.<br/>
	/// It contains the current status of the device driver, the threshold
	/// monitoring and the error state.
	/// </summary>
	public sealed class DeviceInfo:Object, ISerialize
	{
		internal DeviceStatus status;
		internal TrafficLight thresholdMonitor;
		internal System.String lastErrorCode;
		
		
		/// <summary> Default constructor.</summary>
		public DeviceInfo()
		{
		}
		
		
		/// <summary> Constructor</summary>
		/// <param name="status">                      device status
		/// </param>
		/// <param name="thresholdMonitor">            status of threshold monitoring
		/// </param>
		/// <param name="lastErrorCode">               last error code
		/// </param>
		public DeviceInfo(DeviceStatus status, TrafficLight thresholdMonitor, System.String lastErrorCode)
		{
			this.status = status;
			this.thresholdMonitor = thresholdMonitor;
			this.lastErrorCode = lastErrorCode;
		}
		
		/// <summary> Put attributes to channel.</summary>
		/// <param name="ch">     channel to write attributes to
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  put(IChannel ch)
		{
			ch.putEnum(status);
			ch.putEnum(thresholdMonitor);
			ch.putString(lastErrorCode);
		}
		
		/// <summary> Get attributes from channel.</summary>
		/// <param name="ch">     source channel
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  get(IChannel ch)
		{
			status = (DeviceStatus) ch.getEnum(ClassLiteral<DeviceStatus>.Value);
			thresholdMonitor = (TrafficLight) ch.getEnum(ClassLiteral<TrafficLight>.Value);
			lastErrorCode = ch.getString();
		}
		
		/// <summary> Getter. Device status.
		/// 
		/// </summary>
		/// <returns> Device status.
		/// </returns>
		public DeviceStatus getStatus()
		{
			return status;
		}
		
		/// <summary> Setter. PosIF device status.</summary>
		/// <param name="status">                      device status.
		/// 
		/// </param>
		public void  setStatus(DeviceStatus status)
		{
			this.status = status;
		}
		
		/// <summary> Getter. Status of threshold monitoring.<p>
		/// If threshold monitoring is not supported by the device, this state will
		/// always be set to green.
		/// Otherwise it is one of permission state indicators, which
		/// indicate if the cash service is recommendable.
		/// <p>
		/// <i>INFO: </i>
		/// <i>When the device status is not READY the Threshold Monitoring will
		/// always be green.</i>
		/// 
		/// </summary>
		/// <returns> Status of threshold monitoring.
		/// </returns>
		public TrafficLight getThresholdMonitor()
		{
			return thresholdMonitor;
		}
		
		/// <summary> Setter. PosIF device threshold monitor.</summary>
		/// <param name="thresholdMonitor">            threshold monitoring status
		/// 
		/// </param>
		public void  setThresholdMonitor(TrafficLight thresholdMonitor)
		{
			this.thresholdMonitor = thresholdMonitor;
		}
		
		/// <summary> Getter. Last error code reported by device.<p>
		/// The value is not empty, when device status is DEVICE_ERROR or
		/// NOT_READY.<p>
		/// In most cases <c>lastErrorCode</c> is null.
		/// 
		/// </summary>
		/// <returns> last error code of device.
		/// </returns>
		public System.String getLastErrorCode()
		{
			return lastErrorCode;
		}
		
		/// <summary> Setter. Set last error code reported by device</summary>
		/// <param name="lastErrorCode">                                  last error code
		/// 
		/// </param>
		public void  setLastErrorCode(System.String lastErrorCode)
		{
			this.lastErrorCode = lastErrorCode;
		}
		
		/// <summary> Get string describing attributes.</summary>
		/// <returns> String of attributes
		/// 
		/// </returns>
		public override System.String toString()
		{
			StringBuffer sb = new StringBuffer("{");
			sb.append(status);
			sb.append(", ");
			sb.append(thresholdMonitor);
			sb.append(", ");
			sb.append(Formatter.quote(lastErrorCode));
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
			status = (DeviceStatus) p.parseEnum(ClassLiteral<DeviceStatus>.Value);
			p.parseChar(',');
			thresholdMonitor = (TrafficLight) p.parseEnum(ClassLiteral<TrafficLight>.Value);
			p.parseChar(',');
			lastErrorCode = p.parseString();
			p.parseChar('}');
		}
	}
}
