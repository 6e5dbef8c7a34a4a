/*
 * Holds a cash device's amount detail, its cassette list and its output tray status. It turns them
 * into data in two ways: put and get stream the three fields through an IChannel, and toString and
 * parse use a text form "{amount, [cassettes], tray}". Each writer and its matching reader must
 * handle the fields in the same order, or the data read back is assigned to the wrong fields.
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
	using java.util;
	
	[Implements(new string[]
					{
						"com.wn.retail.cm.posif.ISerialize"
					})]
	public sealed class ExtendedDeviceInfo : java.lang.Object, ISerialize
	{
		internal AmountDetail amountDetail;
		internal CassetteInfo[] cassettes;
		internal OutputTrayStatus outputTrayStatus;
		
		[LineNumberTable(new byte[]
							{
								159, 152, 136
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExtendedDeviceInfo()
		{
			
		}
		
		[LineNumberTable(new byte[]
							{
								159, 156, 136, 103, 103, 103
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExtendedDeviceInfo(AmountDetail amountDetail, CassetteInfo[] cassettes, OutputTrayStatus outputTrayStatus)
		{
			this.amountDetail = amountDetail;
			this.cassettes = cassettes;
			this.outputTrayStatus = outputTrayStatus;
		}
		
		[Throws(new string[]
					{
						"com.wn.retail.cm.posif.ChannelException"
					})]
		[LineNumberTable(new byte[]
							{
								159, 165, 108, 108, 110
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void put(IChannel ch)
		{
			// Write order is object, array, enum; get reads in this same order.
			ch.putObject(this.amountDetail);
			ch.putArray(this.cassettes);
			ch.putEnum(this.outputTrayStatus);
		}
		
		[Throws(new string[]
					{
						"com.wn.retail.cm.posif.ChannelException"
					})]
		[LineNumberTable(new byte[]
							{
								159, 172, 118, 118, 118
							})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void get(IChannel ch)
		{
			// Each read is typed by its class literal, and the result is cast back; the sequence
			// must match put.
			this.amountDetail = (AmountDetail)ch.getObject(ClassLiteral<AmountDetail>.Value);
			this.cassettes = (CassetteInfo[])ch.getArray(ClassLiteral<CassetteInfo>.Value);
			this.outputTrayStatus = (OutputTrayStatus)ch.getEnum(ClassLiteral<OutputTrayStatus>.Value);
		}
		
		public AmountDetail getAmountDetail()
		{
			return this.amountDetail;
		}
		
		public void setAmountDetail(AmountDetail amountDetail)
		{
			this.amountDetail = amountDetail;
		}
		
		public CassetteInfo[] getCassettes()
		{
			// Returns the stored array itself, so changes the caller makes to its elements show up
			// in this object.
			return this.cassettes;
		}
		
		public void setCassettes(CassetteInfo[] cassettes)
		{
			this.cassettes = cassettes;
		}
		
		public OutputTrayStatus getOutputTrayStatus()
		{
			return this.outputTrayStatus;
		}
		
		public void setOutputTrayStatus(OutputTrayStatus outputTrayStatus)
		{
			this.outputTrayStatus = outputTrayStatus;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
							{
								17, 107, 109, 108, 114, 108, 109
							})]
		public override string toString()
		{
			StringBuffer stringBuffer = new StringBuffer("{");
			stringBuffer.append((object)this.amountDetail);
			stringBuffer.append(", ");
			// Arrays.toString renders e.g. "[a, b]", or "null" for a null array; a null amount or
			// tray appends "null".
			stringBuffer.append(Arrays.toString((object[])this.cassettes));
			stringBuffer.append(", ");
			stringBuffer.append((object)this.outputTrayStatus);
			return stringBuffer.append("}").toString();
		}
		
		[LineNumberTable(new byte[]
							{
								28, 104, 118, 104, 118, 104, 118, 106
							})]
		[Throws(new string[]
					{
						"java.text.ParseException"
					})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void parse(IParser p)
		{
			// Expects exactly the layout toString produces: braces around, commas between fields.
			// Any mismatch ends parsing with the ParseException declared above.
			p.parseChar('{');
			this.amountDetail = (AmountDetail)p.parseObject(ClassLiteral<AmountDetail>.Value);
			p.parseChar(',');
			this.cassettes = (CassetteInfo[])p.parseArray(ClassLiteral<CassetteInfo>.Value);
			p.parseChar(',');
			this.outputTrayStatus = (OutputTrayStatus)p.parseEnum(ClassLiteral<OutputTrayStatus>.Value);
			p.parseChar('}');
		}
	}
}
