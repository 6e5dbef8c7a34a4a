/*
 * Defines a closed set of nine result codes as a subclass of java.lang.Enum, so Java and .NET
 * callers share one set of singleton instances. The static constructor creates each constant once
 * with its name and ordinal and records all of them in allValues in ordinal order. values() hands
 * out copies of that array, and valueOf() finds a constant by its exact name. Public upper-case
 * properties return the same instances held in the internal lower-case fields, and the nested
 * __Enum repeats the names in the same order as a plain .NET enum.
 */
using System;

using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	
	/// <summary>
	/// Sealed, with only a private constructor, so no code outside the class can create instances.
	/// The nine constants built in the static constructor are the whole set, and callers compare
	/// them by reference or by ordinal.
	/// </summary>
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ClientLocalError;>;")]
	public sealed class ClientLocalError : java.lang.Enum
	{
		
		/// <summary>
		/// Each constant lives in an internal field named in lower camel case. Code outside the
		/// assembly reaches it through the matching upper-case property below.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError success;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError notConnected;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError alreadyConnected;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError callInProgress;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError unknownHost;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError serverNotReachable;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError interruptedCall;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError networkError;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientLocalError outOfResources;
		
		/// <summary>
		/// Holds every constant in ordinal order, so index i holds the constant with ordinal i.
		/// values() copies this array rather than returning it, so callers cannot reorder or
		/// overwrite the shared array.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
		private static ClientLocalError[] allValues;
		
		/// <summary>
		/// Has no body. Because the class declares an explicit static constructor, calling this
		/// makes that constructor run first if it has not run yet, so every constant field is set
		/// once the call returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ensureLoaded()
		{
		}
		
		/// <summary>
		/// Name and ordinal go to java.lang.Enum, which returns them from name() and ordinal(). The
		/// ordinal passed must equal the constant's index in allValues and its position in __Enum.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(4)]
		private ClientLocalError(string name, int ordinal)
			: base(name, ordinal)
		{
			// Keeps the new instance reachable until the constructor has finished.
			System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Runs once, before any constant is read. Ordinals run from 0 to 8 with no gaps, so a new
		/// constant needs ordinal 9, an entry at the end of allValues, a property, and an __Enum
		/// member in the same position.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 148, 112, 112, 112, 112, 112, 112, 112, 112, 
		                240, 54
		            })]
		static ClientLocalError()
		{
			success = new ClientLocalError("SUCCESS", 0);
			notConnected = new ClientLocalError("NOT_CONNECTED", 1);
			alreadyConnected = new ClientLocalError("ALREADY_CONNECTED", 2);
			callInProgress = new ClientLocalError("CALL_IN_PROGRESS", 3);
			unknownHost = new ClientLocalError("UNKNOWN_HOST", 4);
			serverNotReachable = new ClientLocalError("SERVER_NOT_REACHABLE", 5);
			interruptedCall = new ClientLocalError("INTERRUPTED_CALL", 6);
			networkError = new ClientLocalError("NETWORK_ERROR", 7);
			outOfResources = new ClientLocalError("OUT_OF_RESOURCES", 8);
			// The order here must match the ordinals above; for example, networkError, built with
			// ordinal 7, sits at index 7.
			allValues = new ClientLocalError[]{success, notConnected, alreadyConnected, callInProgress, unknownHost, serverNotReachable, interruptedCall, networkError,
				                   outOfResources};
		}
		
		/// <summary>
		/// Returns a new nine-element array on each call, so changes to it do not affect allValues
		/// or later calls.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientLocalError[] values()
		{
			ClientLocalError[] copy = new ClientLocalError[allValues.Length];
			Array.Copy(allValues, 0, copy, 0, allValues.Length);
			return copy;
		}
		
		/// <summary>
		/// Looks up a constant by the exact name passed to its constructor: "NETWORK_ERROR" returns
		/// networkError, but "networkError" matches nothing. As with java.lang.Enum.valueOf, an
		/// unknown name throws IllegalArgumentException and a null name throws
		/// NullPointerException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientLocalError valueOf(string str)
		{
			return (ClientLocalError)java.lang.Enum.valueOf(ClassLiteral<ClientLocalError>.Value, str);
		}
		
		/// <summary>
		/// Each property returns the shared instance from its field, so SUCCESS ==
		/// valueOf("SUCCESS") holds by reference. The getter is hidden from Java code.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError SUCCESS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return success;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError NOT_CONNECTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return notConnected;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError ALREADY_CONNECTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return alreadyConnected;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError CALL_IN_PROGRESS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return callInProgress;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError UNKNOWN_HOST
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return unknownHost;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError SERVER_NOT_REACHABLE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return serverNotReachable;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError INTERRUPTED_CALL
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return interruptedCall;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError NETWORK_ERROR
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return networkError;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientLocalError OUT_OF_RESOURCES
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return outOfResources;
			}
		}

		/// <summary>
		/// A plain .NET enum with the same names in the same order, so each member's numeric value
		/// equals the ordinal of the like-named constant; for example, (int)__Enum.OUT_OF_RESOURCES
		/// is 8. It is hidden from Java code.
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			SUCCESS,
			NOT_CONNECTED,
			ALREADY_CONNECTED,
			CALL_IN_PROGRESS,
			UNKNOWN_HOST,
			SERVER_NOT_REACHABLE,
			INTERRUPTED_CALL,
			NETWORK_ERROR,
			OUT_OF_RESOURCES
		}
	}
}
