/*
 * Defines seven method result codes as a Java-style enum derived from java.lang.Enum, from SUCCESS
 * at ordinal 0 to NOT_IMPLEMENTED at ordinal 6. The static constructor creates each instance once,
 * and read-only properties expose them. values returns the codes in ordinal order and valueOf
 * finds one by exact name. The backing fields are declared at the end of the class, which is
 * harmless because they have no initializers and the static constructor runs before any property
 * is read.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.wn.retail.cm.posif
{
	using System;
	using Enum = java.lang.Enum;
	using IKVM.Attributes;

	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/MethodError;>;")]
	public sealed class MethodError : Enum
	{

		/// <summary>
		/// Each property returns the field the static constructor filled, so repeated reads give
		/// the same instance and reference comparison works.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError SUCCESS
		{
			[HideFromJava]
			get
			{
				return success;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError NOTHING_TO_DO
		{
			[HideFromJava]
			get
			{
				return nothingToDo;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError ILLEGAL_ARGUMENT
		{
			[HideFromJava]
			get
			{
				return illegalArgument;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError ILLEGAL_STATUS
		{
			[HideFromJava]
			get
			{
				return illegalStatus;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError ACCESS_DENIED
		{
			[HideFromJava]
			get
			{
				return accessDenied;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError INSUFFICIENT_MONEY
		{
			[HideFromJava]
			get
			{
				return insufficientMoney;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MethodError NOT_IMPLEMENTED
		{
			[HideFromJava]
			get
			{
				return notImplemented;
			}
		}

		/// <summary>
		/// Copies allValues into a new array on each call, so callers cannot alter the shared
		/// array.
		/// </summary>
		public static MethodError[] values()
		{
			MethodError[] copy = new MethodError[allValues.Length];
			Array.Copy(allValues, copy, allValues.Length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MethodError valueOf(string str)
		{
			// An unrecognised name makes Enum.valueOf throw IllegalArgumentException rather than
			// return a default code.
			return (MethodError)Enum.valueOf(typeof(MethodError), str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MethodError(string name, int ordinal)
			: base(name, ordinal)
		{
			GC.KeepAlive((object)this);
		}

		static MethodError()
		{
			// Ordinals follow the order of creation; for example, INSUFFICIENT_MONEY is created as
			// 5 and placed at index 5 of allValues, matching its position in __Enum.
			success = new MethodError("SUCCESS", 0);
			nothingToDo = new MethodError("NOTHING_TO_DO", 1);
			illegalArgument = new MethodError("ILLEGAL_ARGUMENT", 2);
			illegalStatus = new MethodError("ILLEGAL_STATUS", 3);
			accessDenied = new MethodError("ACCESS_DENIED", 4);
			insufficientMoney = new MethodError("INSUFFICIENT_MONEY", 5);
			notImplemented = new MethodError("NOT_IMPLEMENTED", 6);
			allValues = new MethodError[7]
			    {
			        MethodError.success,
			        MethodError.nothingToDo,
			        MethodError.illegalArgument,
			        MethodError.illegalStatus,
			        MethodError.accessDenied,
			        MethodError.insufficientMoney,
			        MethodError.notImplemented
			    };
		}

		/// <summary>
		/// Lists the seven names in ordinal order, so each member's numeric value equals the
		/// ordinal of the matching instance.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			SUCCESS,
			NOTHING_TO_DO,
			ILLEGAL_ARGUMENT,
			ILLEGAL_STATUS,
			ACCESS_DENIED,
			INSUFFICIENT_MONEY,
			NOT_IMPLEMENTED
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError success;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError nothingToDo;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError illegalArgument;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError illegalStatus;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError accessDenied;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError insufficientMoney;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MethodError notImplemented;

		/// <summary>
		/// Filled once in the static constructor, in ordinal order.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static MethodError[] allValues;
	}
}
