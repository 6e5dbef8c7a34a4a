/*
 * Defines a closed set of two collect modes as a Java-style enum built on java.lang.Enum. The
 * static constructor creates each instance once with its name and ordinal and stores them in
 * valuesArray in ordinal order. The public properties, values and valueOf all hand out those same
 * instances, so callers can compare them by reference. The nested __Enum repeats the names with
 * matching numbers for code that needs a plain .NET enum.
 */
namespace com.wn.retail.cm.posif
{

/// <summary> Collect options.
/// 
/// </summary>
[System.Serializable]
[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/CollectOption;>;")]
[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
public sealed class CollectOption:java.lang.Enum
{
	/// <summary> Collect all cash into the base level, empty all other levels, denominations are independent.
	/// </summary>
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
	public static CollectOption TO_BASELEVEL
	{
		// Reading this property first runs the static constructor if it has not yet run, so
		// toBaseLevel is always set by the time it is returned.
		[global::IKVM.Attributes.HideFromJava]
		get
		{
			return com.wn.retail.cm.posif.CollectOption.toBaseLevel;
		}
		
	}
	
	/// <summary>
	/// Backing instance for TO_BASELEVEL, ordinal 0, assigned once in the static constructor.
	/// </summary>
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
	internal static CollectOption toBaseLevel;
	
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
	public static CollectOption ALL_EMPTY
	{
		[global::IKVM.Attributes.HideFromJava]
		get
		{
			return com.wn.retail.cm.posif.CollectOption.allEmpty;
		}
		
	}
	
	/// <summary>
	/// Backing instance for ALL_EMPTY, ordinal 1, assigned once in the static constructor.
	/// </summary>
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Enum)]
	internal static CollectOption allEmpty;
	
	/// <summary>
	/// Holds every constant in ordinal order; it stays private, and only copies of it leave the
	/// class.
	/// </summary>
	[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
	private static CollectOption[] valuesArray;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public static void  initialize()
	{
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(4)]	
	private CollectOption(string name, int ordinal):base(name, ordinal)
	{global::System.GC.KeepAlive(this);}
	
	[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 148, 112, 240, 61 })]
	static CollectOption()
	{
		// The ordinal passed here must match the position in valuesArray and the number in __Enum,
		// or ordinal, values and __Enum would disagree.
		toBaseLevel = new com.wn.retail.cm.posif.CollectOption("TO_BASELEVEL", 0);
		allEmpty = new com.wn.retail.cm.posif.CollectOption("ALL_EMPTY", 1);
		valuesArray = new CollectOption[]{toBaseLevel, allEmpty};
	}
	
	[global::IKVM.Attributes.LineNumberTable(1)]
	public static CollectOption[] values()
	{
		// Each call returns a fresh two-element copy, so a caller writing into the result cannot
		// change what later callers see.
		CollectOption[] copy = new CollectOption[CollectOption.valuesArray.Length];
		System.Array.Copy(CollectOption.valuesArray, 0, copy, 0, CollectOption.valuesArray.Length);
		return copy;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[global::IKVM.Attributes.LineNumberTable(1)]
	public static CollectOption valueOf(string str)
	{
		// Matches the exact constant name, such as "ALL_EMPTY"; an unknown name or a different
		// case is rejected by java.lang.Enum.valueOf with an IllegalArgumentException.
		return (CollectOption) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CollectOption>.Value, str);
	}
	
	[System.SerializableAttribute()]
	[global::IKVM.Attributes.HideFromJava]
	public enum __Enum : int
	{
		/// <summary>
		/// These numbers equal the ordinals given in the static constructor.
		/// </summary>
		TO_BASELEVEL = 0,
		ALL_EMPTY = 1,
	}
}
}
