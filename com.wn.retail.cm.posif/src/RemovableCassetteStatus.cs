/*
 * Defines a Java-style enum of four removable cassette states: UNKNOWN, MISSING, VALID and
 * INVALID, with ordinals 0 to 3. Each state is one shared instance, created by a static field
 * initializer and exposed through a read-only property, so instances can be compared by reference.
 * The nested __Enum lists the same names in the same order. values hands out a fresh copy of the
 * constant array, and valueOf finds a constant by its exact name through the base Enum.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using Modifiers = IKVM.Attributes.Modifiers;
namespace com.wn.retail.cm.posif
{
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/RemovableCassetteStatus;>;"), Serializable]
	public sealed class RemovableCassetteStatus : java.lang.Enum
	{
		/// <summary>
		/// Keep these members in the same order as the ordinals below, so each position matches its
		/// constant.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			UNKNOWN,
			MISSING,
			VALID,
			INVALID
		}

		/// <summary>
		/// The name passed here is what valueOf matches and toString returns. The ordinal sets the
		/// order used by ordinal() and compareTo.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RemovableCassetteStatus unknownValue = new RemovableCassetteStatus("UNKNOWN", 0);

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RemovableCassetteStatus missingValue = new RemovableCassetteStatus("MISSING", 1);

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RemovableCassetteStatus validValue = new RemovableCassetteStatus("VALID", 2);

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RemovableCassetteStatus invalidValue = new RemovableCassetteStatus("INVALID", 3);

		/// <summary>
		/// Filled in the static constructor, which runs after the four field initializers above, so
		/// none of the entries is null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static RemovableCassetteStatus[] allValues;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RemovableCassetteStatus UNKNOWN
		{
			[HideFromJava]
			get
			{
				return RemovableCassetteStatus.unknownValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RemovableCassetteStatus MISSING
		{
			[HideFromJava]
			get
			{
				return RemovableCassetteStatus.missingValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RemovableCassetteStatus VALID
		{
			[HideFromJava]
			get
			{
				return RemovableCassetteStatus.validValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RemovableCassetteStatus INVALID
		{
			[HideFromJava]
			get
			{
				return RemovableCassetteStatus.invalidValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(4)]
		private RemovableCassetteStatus(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeClass()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			148,
			112,
			112,
			112,
			240,
			59
		})]
		static RemovableCassetteStatus()
		{
			RemovableCassetteStatus.allValues = new RemovableCassetteStatus[]
			{
				RemovableCassetteStatus.unknownValue,
				RemovableCassetteStatus.missingValue,
				RemovableCassetteStatus.validValue,
				RemovableCassetteStatus.invalidValue
			};
		}

		[LineNumberTable(1)]
		public static RemovableCassetteStatus[] values()
		{
			// A copy is returned so that callers who change their array cannot change allValues.
			// Setting copy[0] to null still leaves UNKNOWN first on the next call.
			RemovableCassetteStatus[] copy = new RemovableCassetteStatus[RemovableCassetteStatus.allValues.Length];
			ByteCodeHelper.arraycopy_fast(RemovableCassetteStatus.allValues, 0, copy, 0, copy.Length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public static RemovableCassetteStatus valueOf(string str)
		{
			// The match is by exact, case-sensitive name, so "VALID" works and "valid" does not.
			// Java's Enum.valueOf throws IllegalArgumentException for a name it does not know.
			return (RemovableCassetteStatus)java.lang.Enum.valueOf(ClassLiteral<RemovableCassetteStatus>.Value, str);
		}
	}
}
