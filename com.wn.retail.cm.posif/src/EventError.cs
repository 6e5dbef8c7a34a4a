/*
 * Defines the two-value error code SUCCESS / INTERRUPTED_CALL as a Java-style enum. The static
 * constructor creates both constants and the allValues table once. values() and valueOf(String)
 * are the only ways to enumerate the constants or look one up by name.
 */
namespace com.wn.retail.cm.posif
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Versioning;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using java.lang;
	
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/EventError;>;")]
	public sealed class EventError
		: java.lang.Enum
	{
		
		/// <summary>
		/// Backing field for SUCCESS, assigned once by the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EventError success;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EventError SUCCESS
		{
			[HideFromJava]
			get
			{
				return success;
			}
		}
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EventError interruptedCall;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EventError INTERRUPTED_CALL
		{
			[HideFromJava]
			get
			{
				return interruptedCall;
			}
		}
		
		/// <summary>
		/// Master list of constants in ordinal order; values() hands out copies of it, never the
		/// array itself.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EventError[] allValues;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(4)]
		private EventError(string name, int ordinal)
			: base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		
		[LineNumberTable(new byte[]
							{
								159, 148, 112, 240, 61
							})]
		static EventError()
		{
			// Ordinals follow creation order (SUCCESS 0, INTERRUPTED_CALL 1), so reordering these
			// lines changes ordinal() results.
			EventError.success = new EventError("SUCCESS", 0);
			EventError.interruptedCall = new EventError("INTERRUPTED_CALL", 1);
			// Built only after both constants exist, so it never holds a null entry.
			EventError.allValues = new EventError[]
								{
									EventError.success, 
									EventError.interruptedCall
								};
		}
		
		[LineNumberTable(1)]
		public static EventError[] values()
		{
			// Returns a fresh copy so a caller writing into the result cannot alter allValues or
			// later calls.
			EventError[] source = EventError.allValues;
			EventError[] copy = new EventError[source.Length];
			ByteCodeHelper.arraycopy_fast(source, 0, copy, 0, copy.Length);
			return copy;
		}
		
		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EventError valueOf(string str)
		{
			// Matches the exact constant name, e.g. "INTERRUPTED_CALL" gives interruptedCall; per
			// java.lang.Enum.valueOf, an unknown name throws IllegalArgumentException and null
			// throws NullPointerException.
			return (EventError)java.lang.Enum.valueOf(ClassLiteral<EventError>.Value, str);
		}
	}
}
