/*
 * Defines the nine cassette roles as a Java-style enum. The static constructor creates each
 * constant once, as a shared instance with a name and an ordinal from 0 to 8, and a read-only
 * property exposes it. values returns a new copy of the internal array in ordinal order, and
 * valueOf looks a constant up by its name. The nested __Enum repeats the same names with the same
 * numbers.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// The constructor is private, so no code outside the class can create instances beyond the
	/// nine built in the static constructor.
	/// </summary>
	[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/CassetteType;>;")]
	public sealed class CassetteType : java.lang.Enum
	{
		/// <summary>
		/// The ordinal passed to each constructor must equal the constant's position in _values and
		/// its number in __Enum. For example, RECYCLE gets ordinal 2, is the third array element,
		/// and __Enum.RECYCLE is 2.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 148, 112, 112, 112, 112, 112, 112, 112, 112,
			240, 54
		})]
		static CassetteType()
		{
			CassetteType._deposit = new CassetteType("DEPOSIT", 0);
			CassetteType._dispense = new CassetteType("DISPENSE", 1);
			CassetteType._recycle = new CassetteType("RECYCLE", 2);
			CassetteType._collect = new CassetteType("COLLECT", 3);
			CassetteType._overflow = new CassetteType("OVERFLOW", 4);
			CassetteType._endToEnd = new CassetteType("END_TO_END", 5);
			CassetteType._counterfeit = new CassetteType("COUNTERFEIT", 6);
			CassetteType._reject = new CassetteType("REJECT", 7);
			CassetteType._jam = new CassetteType("JAM", 8);
			CassetteType._values = new CassetteType[]
			{
				CassetteType._deposit,
				CassetteType._dispense,
				CassetteType._recycle,
				CassetteType._collect,
				CassetteType._overflow,
				CassetteType._endToEnd,
				CassetteType._counterfeit,
				CassetteType._reject,
				CassetteType._jam
			};
		}

		/// <summary>
		/// Copies _values into a new array, so a caller that changes the returned array cannot
		/// reorder or replace the shared constants. With nine constants the result always has
		/// length 9.
		/// </summary>
		[LineNumberTable(1)]
		public static CassetteType[] values()
		{
			CassetteType[] result = new CassetteType[CassetteType._values.Length];
			Array.Copy(CassetteType._values, 0, result, 0, CassetteType._values.Length);
			return result;
		}

		/// <summary>
		/// Delegates to java.lang.Enum.valueOf for this class, so the lookup uses the names given
		/// in the static constructor, such as "END_TO_END" and not _endToEnd. As in Java, an
		/// unknown name raises IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(1)]
		public static CassetteType valueOf(string str)
		{
			return (CassetteType)java.lang.Enum.valueOf(ClassLiteral<CassetteType>.Value, str);
		}

		/// <summary>
		/// Hands the name and ordinal to java.lang.Enum, which keeps them for name(), ordinal() and
		/// comparison.
		/// </summary>
		[LineNumberTable(4)]
		private CassetteType(string name, int ordinal) : base(name, ordinal)
		{
		}

		/// <summary>
		/// Each property returns the instance stored by the static constructor. C# runs that
		/// constructor before the first static member access, so these getters never see an
		/// unassigned field.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType DEPOSIT
		{
			[HideFromJava]
			get
			{
				return CassetteType._deposit;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType DISPENSE
		{
			[HideFromJava]
			get
			{
				return CassetteType._dispense;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType RECYCLE
		{
			[HideFromJava]
			get
			{
				return CassetteType._recycle;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType COLLECT
		{
			[HideFromJava]
			get
			{
				return CassetteType._collect;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType OVERFLOW
		{
			[HideFromJava]
			get
			{
				return CassetteType._overflow;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType END_TO_END
		{
			[HideFromJava]
			get
			{
				return CassetteType._endToEnd;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType COUNTERFEIT
		{
			[HideFromJava]
			get
			{
				return CassetteType._counterfeit;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType REJECT
		{
			[HideFromJava]
			get
			{
				return CassetteType._reject;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CassetteType JAM
		{
			[HideFromJava]
			get
			{
				return CassetteType._jam;
			}
		}

		/// <summary>
		/// These are the backing fields for the properties above, each assigned once in the static
		/// constructor.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _deposit;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _dispense;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _recycle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _collect;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _overflow;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _endToEnd;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _counterfeit;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _reject;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CassetteType _jam;

		/// <summary>
		/// _values keeps the constants in ordinal order and is never returned directly; values
		/// hands out copies.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static CassetteType[] _values;

		/// <summary>
		/// Each __Enum member carries the ordinal of the constant with the same name. Any
		/// conversion between the two relies on these numbers staying in step with the static
		/// constructor.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			DEPOSIT = 0,
			DISPENSE = 1,
			RECYCLE = 2,
			COLLECT = 3,
			OVERFLOW = 4,
			END_TO_END = 5,
			COUNTERFEIT = 6,
			REJECT = 7,
			JAM = 8
		}
	}
}
