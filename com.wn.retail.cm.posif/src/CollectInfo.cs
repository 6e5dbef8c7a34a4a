/*
 * Pairs an OperationStatus with an AmountDetail and moves the pair through an IChannel or through
 * text. put() and get() write and read the two fields in the same fixed order, status first, and
 * toString() and parse() use the same brace-and-comma layout with the status first.
 */
using System;

using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	[global::IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class CollectInfo : java.lang.Object, ISerialize
	{
		
		internal OperationStatus operationStatus;
		
		internal AmountDetail amountDetail;
		
		// Leaves both fields null until get(), parse() or the setters assign them.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 151, 136
		            })]
		public CollectInfo()
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 155, 136, 103, 103
		            })]
		public CollectInfo(OperationStatus operationStatus, AmountDetail amountDetail)
		{
			this.operationStatus = operationStatus;
			this.amountDetail = amountDetail;
		}
		
		// Writes the status through putEnum, then the detail through putObject. get() must read
		// them back in this order, and any ChannelException from the channel propagates to the
		// caller.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 163, 108, 110
		            })]
		[global::IKVM.Attributes.Throws("com.wn.retail.cm.posif.ChannelException")]
		public void put(IChannel ch)
		{
			ch.putEnum(operationStatus);
			ch.putObject(amountDetail);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 169, 118, 118
		            })]
		[global::IKVM.Attributes.Throws("com.wn.retail.cm.posif.ChannelException")]
		public void get(IChannel ch)
		{
			
			// Reads in the same order put() wrote them. The casts rely on the channel returning
			// instances of the requested classes.
			operationStatus = (OperationStatus)ch.getEnum(ClassLiteral<OperationStatus>.Value);
			amountDetail = (AmountDetail)ch.getObject(ClassLiteral<AmountDetail>.Value);
		}
		
		public OperationStatus getOperationStatus()
		{
			return operationStatus;
		}
		
		public void setOperationStatus(OperationStatus operationStatus)
		{
			this.operationStatus = operationStatus;
		}
		
		public AmountDetail getAmountDetail()
		{
			return amountDetail;
		}
		
		public void setAmountDetail(AmountDetail amountDetail)
		{
			this.amountDetail = amountDetail;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                3, 107, 109, 108, 109
		            })]
		public override string toString()
		{
			
			// Builds text such as "{status, detail}" from each field's own toString(); a null
			// field appears as "null".
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("{");
			stringBuffer.append((object)operationStatus);
			stringBuffer.append(", ");
			stringBuffer.append((object)amountDetail);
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
			
			// Expects the opening brace, the status, a comma, the detail and the closing brace, in
			// that order. A mismatch surfaces as java.text.ParseException from the parser.
			p.parseChar('{');
			operationStatus = (OperationStatus)p.parseEnum(ClassLiteral<OperationStatus>.Value);
			p.parseChar(',');
			amountDetail = (AmountDetail)p.parseObject(ClassLiteral<AmountDetail>.Value);
			p.parseChar('}');
		}
	}
}
