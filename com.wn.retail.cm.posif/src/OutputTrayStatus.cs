/*
 * Represents the four states of an output tray as a Java-style enum on java.lang.Enum. The static
 * constructor creates one shared instance per state, with ordinals 0 to 3, and stores them in an
 * array. values() and valueOf read from those instances.
 */
using System;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;


namespace com.wn.retail.cm.posif
{
		[Serializable]
		public sealed class OutputTrayStatus : java.lang.Enum
	{
			[Serializable]
			public enum __Enum
			{
					/// <summary>
					/// These numbers equal the ordinals passed in the static constructor, so both
					/// must change together.
					/// </summary>
					EMPTY = 0,
					NOT_EMPTY = 1,
					FULL = 2,
					MISSING = 3,
			}
		public static OutputTrayStatus EMPTY { get; private set; }
			
		public static OutputTrayStatus NOT_EMPTY { get; private set; }
			
		public static OutputTrayStatus FULL { get; private set; }
			
		public static OutputTrayStatus MISSING { get; private set; }

		private static OutputTrayStatus[] __enumConstants;

		public static OutputTrayStatus[] values()
		{
			// Returning a copy keeps callers from altering the shared constant array.
			OutputTrayStatus[] copy = new OutputTrayStatus[OutputTrayStatus.__enumConstants.Length];
			Array.Copy(OutputTrayStatus.__enumConstants, 0, copy, 0, copy.Length);
			return copy;
		}

		public static OutputTrayStatus valueOf(string str)
		{
			// The name must match exactly, for example "FULL". java.lang.Enum.valueOf throws
			// IllegalArgumentException for an unknown name.
			return (OutputTrayStatus)java.lang.Enum.valueOf(ClassLiteral<OutputTrayStatus>.Value, str);
		}

		static OutputTrayStatus()
		{
			OutputTrayStatus.EMPTY = new OutputTrayStatus("EMPTY", 0);
			OutputTrayStatus.NOT_EMPTY = new OutputTrayStatus("NOT_EMPTY", 1);
			OutputTrayStatus.FULL = new OutputTrayStatus("FULL", 2);
			OutputTrayStatus.MISSING = new OutputTrayStatus("MISSING", 3);
			// The array order follows the ordinals, so values()[2] is FULL.
			OutputTrayStatus.__enumConstants = new OutputTrayStatus[]
			{
				OutputTrayStatus.EMPTY,
				OutputTrayStatus.NOT_EMPTY,
				OutputTrayStatus.FULL,
				OutputTrayStatus.MISSING
			};
		}

		private OutputTrayStatus(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
	}
}
