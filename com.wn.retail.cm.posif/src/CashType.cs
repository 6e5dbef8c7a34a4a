/*
 * A Java-style enum with two constants, NOTE and COIN, each created once in the static
 * constructor. values returns a fresh copy of the private array. valueOf looks a constant up by
 * its name, and the NOTE and COIN properties return the same shared instances.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.text;

namespace com.wn.retail.cm.posif
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/CashType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
	public sealed class CashType : java.lang.Enum
	{
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			NOTE,
			COIN
		}

		[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
		internal static CashType __NOTE;

		[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
		internal static CashType __COIN;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static CashType[] __VALUES;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(4)]
		private CashType(string name, int ordinal) : base(name, ordinal)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 148, 112, 240, 61
		})]
		static CashType()
		{
			// Ordinals follow creation order, NOTE 0 and COIN 1, and the __VALUES array lists the
			// constants in that order.
			CashType.__NOTE = new CashType("NOTE", 0);
			CashType.__COIN = new CashType("COIN", 1);
			CashType.__VALUES = new CashType[]
			{
				CashType.__NOTE,
				CashType.__COIN
			};
		}

		[LineNumberTable(1)]
		public static CashType[] values()
		{
			// A new copy is made on each call, so changes a caller makes to the returned array
			// leave __VALUES intact.
			CashType[] copy = new CashType[CashType.__VALUES.Length];
			ByteCodeHelper.arraycopy_fast(CashType.__VALUES, 0, copy, 0, copy.Length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static CashType valueOf(string str)
		{
			// Delegates to java.lang.Enum.valueOf, which throws IllegalArgumentException for an
			// unknown name and NullPointerException for null.
			return (CashType)java.lang.Enum.valueOf(ClassLiteral<CashType>.Value, str);
		}

		[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
		public static CashType NOTE
		{
			[HideFromJava]
			get
			{
				return CashType.__NOTE;
			}
		}

		[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
		public static CashType COIN
		{
			[HideFromJava]
			get
			{
				return CashType.__COIN;
			}
		}
	}
}
