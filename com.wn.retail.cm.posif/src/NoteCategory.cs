using System;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;


namespace com.wn.retail.cm.posif
{
		/// <summary>
		/// The category of note classifications a device is capable of.
		/// </summary>
		[Serializable]
		public sealed class NoteCategory : java.lang.Enum
	{
			[Serializable]
			public enum __Enum
			{
					NO_MONEY = 0,
					COUNTERFEIT = 1,
					SUSPECT = 2,
					GOOD = 3,
					UNFIT = 4,
					MACULATED = 5,
			}
			/// <summary>
			/// No note category.
			/// </summary>
		public static NoteCategory NO_MONEY { get; private set; }
			
			/// <summary>
			/// Counterfeited or fake notes.
			/// </summary>
		public static NoteCategory COUNTERFEIT { get; private set; }
			
			/// <summary>
			/// Notes in which the validity of the note is not fully determined.
			/// </summary>
		public static NoteCategory SUSPECT { get; private set; }
			
			/// <summary>
			/// Good notes that are valid, fit for recirculation and not maculated.
			/// </summary>
		public static NoteCategory GOOD { get; private set; }
			
			/// <summary>
			/// Genuine notes, but unfit for cash circulation.
			/// </summary>
		public static NoteCategory UNFIT { get; private set; }
			
			/// <summary>
			/// A special mark of a note.
			/// </summary>
		public static NoteCategory MACULATED { get; private set; }

		private static NoteCategory[] __enumConstants;

		public static NoteCategory[] values()
		{
			NoteCategory[] copy = new NoteCategory[NoteCategory.__enumConstants.Length];
			Array.Copy(NoteCategory.__enumConstants, 0, copy, 0, copy.Length);
			return copy;
		}

		public static NoteCategory valueOf(string str)
		{
			return (NoteCategory)java.lang.Enum.valueOf(ClassLiteral<NoteCategory>.Value, str);
		}

		static NoteCategory()
		{
			NoteCategory.NO_MONEY = new NoteCategory("NO_MONEY", 0);
			NoteCategory.COUNTERFEIT = new NoteCategory("COUNTERFEIT", 1);
			NoteCategory.SUSPECT = new NoteCategory("SUSPECT", 2);
			NoteCategory.GOOD = new NoteCategory("GOOD", 3);
			NoteCategory.UNFIT = new NoteCategory("UNFIT", 4);
			NoteCategory.MACULATED = new NoteCategory("MACULATED", 5);
			NoteCategory.__enumConstants = new NoteCategory[]
			{
				NoteCategory.NO_MONEY,
				NoteCategory.COUNTERFEIT,
				NoteCategory.SUSPECT,
				NoteCategory.GOOD,
				NoteCategory.UNFIT,
				NoteCategory.MACULATED
			};
		}

		private NoteCategory(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
	}
}
