/*
 * Defines seven journal entry statuses as a Java-style enum: a class derived from java.lang.Enum
 * with one shared instance per constant. The static constructor builds each instance with a name
 * and an ordinal from 0 to 6. Read-only properties expose those instances, values returns them in
 * ordinal order, and valueOf looks one up by name. The nested __Enum lists the same names in the
 * same order, so its numeric values line up with the ordinals.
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
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/JournalEntryStatus;>;")]
	public sealed class JournalEntryStatus : Enum
	{
		/// <summary>
		/// Underlying values run from 0 to 6 by position, matching the ordinals given in the static
		/// constructor; changing one list without the other breaks that match.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			PREPARED,
			FAILURE,
			REVISED,
			STOPPED,
			SUCCESS_USER_OPERATION,
			SUCCESS_DEVICE_OPERATION,
			WAITING_FOR_CONFIRMATION
		}

		/// <summary>
		/// Each field holds the single instance of its constant, so instances can be compared by
		/// reference. The fields are set only in the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus prepared;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus failure;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus revised;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus stopped;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus successUserOperation;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus successDeviceOperation;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JournalEntryStatus waitingForConfirmation;

		/// <summary>
		/// Holds every constant in ordinal order; values hands out copies rather than this array.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static JournalEntryStatus[] allValues;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus PREPARED
		{
			[HideFromJava]
			get
			{
				return prepared;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus FAILURE
		{
			[HideFromJava]
			get
			{
				return failure;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus REVISED
		{
			[HideFromJava]
			get
			{
				return revised;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus STOPPED
		{
			[HideFromJava]
			get
			{
				return stopped;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus SUCCESS_USER_OPERATION
		{
			[HideFromJava]
			get
			{
				return successUserOperation;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus SUCCESS_DEVICE_OPERATION
		{
			[HideFromJava]
			get
			{
				return successDeviceOperation;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JournalEntryStatus WAITING_FOR_CONFIRMATION
		{
			[HideFromJava]
			get
			{
				return waitingForConfirmation;
			}
		}

		/// <summary>
		/// Private, so the seven instances made in the static constructor are the only ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JournalEntryStatus(string name, int ordinal)
			: base(name, ordinal)
		{
			GC.KeepAlive((object)this);
		}

		static JournalEntryStatus()
		{
			// Each name equals its property name, which valueOf matches against. Each ordinal
			// equals the position in allValues; for example, REVISED is 2 and sits at index 2.
			prepared = new JournalEntryStatus("PREPARED", 0);
			failure = new JournalEntryStatus("FAILURE", 1);
			revised = new JournalEntryStatus("REVISED", 2);
			stopped = new JournalEntryStatus("STOPPED", 3);
			successUserOperation = new JournalEntryStatus("SUCCESS_USER_OPERATION", 4);
			successDeviceOperation = new JournalEntryStatus("SUCCESS_DEVICE_OPERATION", 5);
			waitingForConfirmation = new JournalEntryStatus("WAITING_FOR_CONFIRMATION", 6);
			allValues = new JournalEntryStatus[7]
			    {
			        JournalEntryStatus.prepared,
			        JournalEntryStatus.failure,
			        JournalEntryStatus.revised,
			        JournalEntryStatus.stopped,
			        JournalEntryStatus.successUserOperation,
			        JournalEntryStatus.successDeviceOperation,
			        JournalEntryStatus.waitingForConfirmation
			    };
		}

		/// <summary>
		/// Returns a fresh copy on every call, so writing into the result cannot change allValues
		/// or what later calls return.
		/// </summary>
		public static JournalEntryStatus[] values()
		{
			JournalEntryStatus[] copy = new JournalEntryStatus[allValues.Length];
			Array.Copy(allValues, copy, allValues.Length);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JournalEntryStatus valueOf(string str)
		{
			// Delegates to java.lang.Enum.valueOf, which needs the exact constant name, such as
			// "STOPPED", and throws IllegalArgumentException for an unknown one.
			return (JournalEntryStatus)Enum.valueOf(typeof(JournalEntryStatus), str);
		}
	}
}
