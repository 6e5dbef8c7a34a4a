using ikvm.@internal;
using Object = java.lang.Object;
using StringBuffer = java.lang.StringBuffer;

namespace com.wn.retail.cm.posif
{
	/// <summary> <code>DispenseInfo</code> is an UserData class, that transports s data for the DispenseAmount request.
	/// It contains the information about the dispense operationStatus, a value to calculate a count down to the finish time, and the amount details.
	/// </summary>
	public sealed class DispenseInfo:Object, ISerialize
	{
		internal OperationStatus operationStatus;
		internal int countdownSeconds;
		internal AmountDetail amountDetail;
		
		
		/// <summary> Default constructor.</summary>
		public DispenseInfo()
		{
		}

		/// <summary> Constructor</summary>
		/// <param name="operationStatus">             the operation status
		/// </param>
		/// <param name="countdownSeconds">            the time value to calculate countdown
		///                                            in seconds
		/// </param>
		/// <param name="amountDetail">                the amount details
		/// </param>
		public DispenseInfo(OperationStatus operationStatus, int countdownSeconds, AmountDetail amountDetail)
		{
			this.operationStatus = operationStatus;
			this.countdownSeconds = countdownSeconds;
			this.amountDetail = amountDetail;
		}
		
		/// <summary> Put attributes to channel.</summary>
		/// <param name="ch">     channel to write attributes to
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  put(IChannel ch)
		{
			ch.putEnum(operationStatus);
			ch.putInt(countdownSeconds);
			ch.putObject(amountDetail);
		}
		
		/// <summary> Get attributes from channel.</summary>
		/// <param name="ch">     source channel
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  get(IChannel ch)
		{
			operationStatus = (OperationStatus) ch.getEnum(ClassLiteral<OperationStatus>.Value);
			countdownSeconds = ch.getInt();
			amountDetail = (AmountDetail) ch.getObject(ClassLiteral<AmountDetail>.Value);
		}
		
		/// <summary> Getter. The operation status
		/// 
		/// </summary>
		/// <returns> the operation status
		/// </returns>
		public OperationStatus getOperationStatus()
		{
			return operationStatus;
		}
		
		/// <summary> Setter. operation status</summary>
		/// <param name="operationStatus">             the operation status
		/// 
		/// </param>
		public void  setOperationStatus(OperationStatus operationStatus)
		{
			this.operationStatus = operationStatus;
		}
		
		/// <summary> Getter. the time value to calculate countdown in seconds
		/// 
		/// </summary>
		/// <returns> the time value to calculate countdown in seconds
		/// </returns>
		public int getCountdownSeconds()
		{
			return countdownSeconds;
		}
		
		/// <summary> Setter. countdown to set</summary>
		/// <param name="countdownSeconds">            the time value to calculate countdown
		///                                            in seconds
		/// 
		/// </param>
		public void  setCountdownSeconds(int countdownSeconds)
		{
			this.countdownSeconds = countdownSeconds;
		}

		/// <summary> Getter. the amount detail
		/// 
		/// </summary>
		/// <returns> the amount detail
		/// </returns>
		public AmountDetail getAmountDetail()
		{
			return amountDetail;
		}
		
		/// <summary> Setter. the amount detail to set</summary>
		/// <param name="amountDetail">                the amount detail
		/// 
		/// </param>
		public void  setAmountDetail(AmountDetail amountDetail)
		{
			this.amountDetail = amountDetail;
		}
		
		/// <summary> Get string describing attributes.</summary>
		/// <returns> String of attributes
		/// 
		/// </returns>
		public override System.String toString()
		{
			StringBuffer sb = new StringBuffer("{");
			sb.append(operationStatus);
			sb.append(", ");
			sb.append(countdownSeconds);
			sb.append(", ");
			sb.append(amountDetail);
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
			operationStatus = (OperationStatus) p.parseEnum(ClassLiteral<OperationStatus>.Value);
			p.parseChar(',');
			countdownSeconds = p.parseInt();
			p.parseChar(',');
			amountDetail = (AmountDetail) p.parseObject(ClassLiteral<AmountDetail>.Value);
			p.parseChar('}');
		}
	}
}
