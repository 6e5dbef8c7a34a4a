/*
 * Bundles the result of a deposit: an OperationStatus, an AmountDetail, an uncommitted flag, a
 * reject count and an array of note category flags. put and get move the five fields over an
 * IChannel in one fixed order, using the channel's enum, object, boolean, int and boolean-array
 * calls. parse reads the same order between braces that toString writes. The nested AmountDetail
 * goes through putObject, getObject and parseObject, and each read names the AmountDetail class.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Class DepositInfo describes a deposit operation and its result.	
	/// 
	/// </summary>
	[IKVM.Attributes.Implements(new string[]{"com.wn.retail.cm.posif.ISerialize"})]
	public sealed class DepositInfo : java.lang.Object, ISerialize
	{
		internal OperationStatus operationStatus;
		internal AmountDetail amountDetail;
		
		internal bool uncommitted;
		internal int rejectCount;
		// The array is kept by reference. The constructor, setter and getter all share the
		// caller's array, so later writes to it change what put and toString see.
		internal bool[] noteCategories;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 154, 136 })]
		public DepositInfo():base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 138, 66, 136, 103, 103, 103, 104, 
			104
		})]
		public DepositInfo(OperationStatus operationStatus, AmountDetail amountDetail, bool uncommitted, int rejectCount, bool[] noteCategories):base()
		{
			this.operationStatus = operationStatus;
			this.amountDetail = amountDetail;
			this.uncommitted = uncommitted;
			this.rejectCount = rejectCount;
			this.noteCategories = noteCategories;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 169, 108, 108, 108, 108, 142
		})]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  put(IChannel ch)
		{
			// The order is status, amount detail, flag, reject count, categories; get must read in
			// exactly this order.
			ch.putEnum(operationStatus);
			ch.putObject(amountDetail);
			ch.putBoolean(uncommitted);
			ch.putInt(rejectCount);
			ch.putBooleanArray(noteCategories);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			159, 179, 118, 118, 108, 108, 140
		})]
		[global::IKVM.Attributes.Throws(new string[]{"com.wn.retail.cm.posif.ChannelException"})]
		public void  get(IChannel ch)
		{
			// Each enum or object read names the expected class, and the cast gives the result the
			// field's type.
			operationStatus = (OperationStatus) ch.getEnum(ikvm.@internal.ClassLiteral<OperationStatus>.Value);
			amountDetail = (AmountDetail) ch.getObject(ikvm.@internal.ClassLiteral<AmountDetail>.Value);
			uncommitted = ch.getBoolean();
			rejectCount = ch.getInt();
			// If any read throws, the fields read before it have already been replaced.
			noteCategories = ch.getBooleanArray();
		}
		
		public OperationStatus getOperationStatus()
		{
			return operationStatus;
		}
		
		public void  setOperationStatus(OperationStatus operationStatus)
		{
			this.operationStatus = operationStatus;
		}
		
		public AmountDetail getAmountDetail()
		{
			return amountDetail;
		}
		
		public void  setAmountDetail(AmountDetail amountDetail)
		{
			this.amountDetail = amountDetail;
		}
		
		public bool isUncommitted()
		{
			return uncommitted;
		}
		
		public void  setUncommitted(bool uncommitted)
		{
			this.uncommitted = uncommitted;
		}
		
		public int getRejectCount()
		{
			return rejectCount;
		}
		
		public void  setRejectCount(int rejectCount)
		{
			this.rejectCount = rejectCount;
		}
		
		public bool[] getNoteCategories()
		{
			return noteCategories;
		}
		
		public void  setNoteCategories(bool[] noteCategories)
		{
			this.noteCategories = noteCategories;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			47, 107, 109, 108, 109, 108, 109, 108, 
			109, 108, 114
		})]
		public override string toString()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer("{");
			// The status and amount detail appear through their own toString; a null field prints
			// as null.
			buf.append(operationStatus);
			buf.append(", ");
			buf.append(amountDetail);
			buf.append(", ");
			buf.append(uncommitted);
			buf.append(", ");
			buf.append(rejectCount);
			buf.append(", ");
			// Arrays.toString prints the flags in bracketed form such as [true, false], or null
			// when the array is null.
			buf.append(java.util.Arrays.toString(noteCategories));
			return buf.append("}").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
			62, 104, 118, 104, 118, 104, 108, 104, 
			108, 104, 140, 106
		})]
		[global::IKVM.Attributes.Throws(new string[]{"java.text.ParseException"})]
		public void  parse(IParser p)
		{
			// Reads the five fields in the order toString writes them, with the flag array last,
			// just before the closing brace.
			p.parseChar('{');
			operationStatus = (OperationStatus) p.parseEnum(ikvm.@internal.ClassLiteral<OperationStatus>.Value);
			p.parseChar(',');
			amountDetail = (AmountDetail) p.parseObject(ikvm.@internal.ClassLiteral<AmountDetail>.Value);
			p.parseChar(',');
			uncommitted = p.parseBoolean();
			p.parseChar(',');
			rejectCount = p.parseInt();
			p.parseChar(',');
			noteCategories = p.parseBooleanArray();
			p.parseChar('}');
		}
	}
}
