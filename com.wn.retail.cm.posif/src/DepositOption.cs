/*
 * Declares the deposit modes as a Java-style enum on java.lang.Enum, with the single constant
 * CHANGE_REFILL. The static constructor creates that instance once with ordinal 0 and stores it in
 * valuesArray. The CHANGE_REFILL property, values and valueOf all return that same instance. The
 * nested __Enum mirrors the name with the same number.
 */
namespace com.wn.retail.cm.posif
{
	
	/// <summary> Deposit options.
	/// 
	/// </summary>
	[System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/DepositOption;>;")]
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
	public sealed class DepositOption:java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
		public static DepositOption CHANGE_REFILL
		{
			// Reading the property runs the static constructor first if it has not yet run, so
			// changeRefill is never returned before it is set.
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return com.wn.retail.cm.posif.DepositOption.changeRefill;
			}
			
		}
		
		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
		internal static DepositOption changeRefill;
		
		/// <summary>
		/// Holds every constant in ordinal order; only copies of it leave the class.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
		private static DepositOption[] valuesArray;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void  initialize()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(4)]	
		private DepositOption(string name, int ordinal)
			: base(name, ordinal)
		{global::System.GC.KeepAlive(this);}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 148, 16 })]
		static DepositOption()
		{
			// Ordinal 0 must match the position in valuesArray and the value in __Enum.
			changeRefill = new com.wn.retail.cm.posif.DepositOption("CHANGE_REFILL", 0);
			valuesArray = new DepositOption[]{changeRefill};
		}
		
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static DepositOption[] values()
		{
			// Returns a new one-element array on each call, so writing into it leaves valuesArray
			// untouched.
			DepositOption[] copy = new DepositOption[DepositOption.valuesArray.Length];
			System.Array.Copy(DepositOption.valuesArray, 0, copy, 0, DepositOption.valuesArray.Length);
			return copy;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static DepositOption valueOf(string str)
		{
			// An unknown name, or one in a different case such as "change_refill", is rejected by
			// java.lang.Enum.valueOf with an IllegalArgumentException.
			return (DepositOption) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<DepositOption>.Value, str);
		}
		
		[System.SerializableAttribute()]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum : int
		{
			/// <summary>
			/// This number equals the ordinal given in the static constructor.
			/// </summary>
			CHANGE_REFILL = 0,
		}
	}
}
