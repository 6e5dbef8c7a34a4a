/*
 * Defines five connection states as singleton instances of a java.lang.Enum subclass, created once
 * by the static constructor with ordinals 0 to 4 and listed in allValues in that order. Callers
 * read the states through the upper-case properties, enumerate them with values(), which returns a
 * copy, or look one up by exact name with valueOf(). The nested __Enum repeats the names in the
 * same order for .NET code.
 */
using System;

using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ClientStatus;>;")]
	public sealed class ClientStatus : java.lang.Enum
	{
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientStatus disconnected;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientStatus connected;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientStatus ready;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientStatus busy;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientStatus suspended;
		
		/// <summary>
		/// Index i holds the state with ordinal i; for example, busy, created with ordinal 3, is at
		/// index 3.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
		private static ClientStatus[] allValues;
		
		/// <summary>
		/// Has no body. Calling it makes the explicit static constructor run first if it has not
		/// yet, so all five fields are set afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ensureLoaded()
		{
		}
		
		/// <summary>
		/// Private, so the five instances below are the only ones any code creates. The ordinal
		/// must match the state's position in allValues and in __Enum.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(4)]
		private ClientStatus(string name, int ordinal)
			: base(name, ordinal)
		{
			System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Runs once, before first use. Adding a state means using the next free ordinal, 5, plus
		/// an entry at the end of allValues, a property, and an __Enum member.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 148, 112, 112, 112, 112, 240, 58
		            })]
		static ClientStatus()
		{
			disconnected = new ClientStatus("DISCONNECTED", 0);
			connected = new ClientStatus("CONNECTED", 1);
			ready = new ClientStatus("READY", 2);
			busy = new ClientStatus("BUSY", 3);
			suspended = new ClientStatus("SUSPENDED", 4);
			allValues = new ClientStatus[]{disconnected, connected, ready, busy, suspended};
		}
		
		/// <summary>
		/// Copies the five-element array so callers cannot change the shared allValues.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientStatus[] values()
		{
			ClientStatus[] copy = new ClientStatus[allValues.Length];
			Array.Copy(allValues, 0, copy, 0, allValues.Length);
			return copy;
		}
		
		/// <summary>
		/// Matches only the exact constant names, such as "READY". Per java.lang.Enum.valueOf, any
		/// other name throws IllegalArgumentException and null throws NullPointerException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientStatus valueOf(string str)
		{
			return (ClientStatus)java.lang.Enum.valueOf(ClassLiteral<ClientStatus>.Value, str);
		}
		
		/// <summary>
		/// Returns the shared singleton, so identity comparison with instances from valueOf() or
		/// values() holds.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientStatus DISCONNECTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return disconnected;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientStatus CONNECTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return connected;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientStatus READY
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return ready;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientStatus BUSY
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return busy;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientStatus SUSPENDED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return suspended;
			}
		}

		/// <summary>
		/// Numeric values follow the declaration order, so (int)__Enum.SUSPENDED is 4, the same as
		/// SUSPENDED.ordinal().
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			DISCONNECTED,
			CONNECTED,
			READY,
			BUSY,
			SUSPENDED
		}
	}
}
