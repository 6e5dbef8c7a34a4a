/*
 * Defines the options for the DispenseAmount command as a Java-style enum of four fixed instances.
 * The static constructor builds each one with its name and ordinal, and the properties return
 * those shared instances. values() and valueOf() look them up by declaration order or by name.
 */
using System;
using ikvm.@internal;
using Enum = java.lang.Enum;

namespace com.wn.retail.cm.posif
{
	/// <summary> Option that can be passed with the command DispenseAmount.</summary>
	[Serializable]
	public sealed class DispenseOption:Enum
	{
		public static DispenseOption TO_BASELEVEL
		{
			get
			{
				return toBaseLevel;
			}
			
		}
		public static DispenseOption ALL_EMPTY
		{
			get
			{
				return allEmpty;
			}
			
		}
		public static DispenseOption WAITING_FOR_NOTE_REMOVAL
		{
			get
			{
				return waitingForNoteRemoval;
			}
			
		}
		public static DispenseOption NO_WAITING_FOR_NOTE_REMOVAL
		{
			get
			{
				return noWaitingForNoteRemoval;
			}
			
		}
		internal static DispenseOption toBaseLevel;
		internal static DispenseOption allEmpty;
		internal static DispenseOption waitingForNoteRemoval;
		internal static DispenseOption noWaitingForNoteRemoval;
		/// <summary>
		/// Keeps declaration order, so index equals ordinal: 0 to 3, matching the __Enum numbers.
		/// </summary>
		private static DispenseOption[] allValues;
		
		[Serializable]
		public enum __Enum
		{
			TO_BASELEVEL = 0,
			ALL_EMPTY = 1,
			WAITING_FOR_NOTE_REMOVAL = 2,
			NO_WAITING_FOR_NOTE_REMOVAL = 3
		}
		
		private DispenseOption(System.String name, int ordinal):base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		static DispenseOption()
		{
			toBaseLevel = new DispenseOption("TO_BASELEVEL", 0);
			allEmpty = new DispenseOption("ALL_EMPTY", 1);
			waitingForNoteRemoval = new DispenseOption("WAITING_FOR_NOTE_REMOVAL", 2);
			noWaitingForNoteRemoval = new DispenseOption("NO_WAITING_FOR_NOTE_REMOVAL", 3);
			allValues = new DispenseOption[]{toBaseLevel, allEmpty, waitingForNoteRemoval, noWaitingForNoteRemoval};
		}
		/// <summary>
		/// Returns a fresh copy on each call, so a caller who changes the returned array cannot
		/// alter allValues.
		/// </summary>
		public static DispenseOption[] values()
		{
			DispenseOption[] copy = new DispenseOption[allValues.Length];
			Array.Copy(allValues, copy, allValues.Length);
			return copy;
		}
		
		/// <summary>
		/// Matches the exact constant name, so "ALL_EMPTY" yields allEmpty; for an unknown name,
		/// Enum.valueOf throws IllegalArgumentException.
		/// </summary>
		public static DispenseOption valueOf(System.String str)
		{
			return (DispenseOption)Enum.valueOf(ClassLiteral<DispenseOption>.Value, str);
		}

	}
}
