/*
 * Defines ten fixed server-side error codes as a java.lang.Enum, each one a single shared instance
 * that carries its name and ordinal. All ten instances are created once in the static constructor,
 * and the private constructor prevents any others. Callers reach them through the upper-case
 * properties, which return the same objects as the lower-case fields. They can also list every
 * code with values or look one up by its name with valueOf. The nested __Enum lists the same names
 * in the same order, so its numeric values match the ordinals, from SUCCESS at 0 to NETWORK_ERROR
 * at 9.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;

using java.io;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;

namespace com.wn.retail.cm.posif
{
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ServerLocalError;>;")]
	public sealed class ServerLocalError : java.lang.Enum
	{
		/// <summary>
		/// Each static field holds the only instance of its constant, so comparing by reference
		/// identifies the code.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError success;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError notConnected;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError callInProgress;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError outOfResources;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError servicesAlreadyRunning;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError servicesNotRunning;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError methodSocketError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError eventSocketError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError watchdogError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ServerLocalError networkError;

		/// <summary>
		/// Master list of the constants in ordinal order; it stays private so callers only ever
		/// receive copies from values.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ServerLocalError[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		/// <summary>
		/// Private, so the ten objects built in the static constructor are the only instances; the
		/// name and ordinal are passed up to java.lang.Enum.
		/// </summary>
		[LineNumberTable(4)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ServerLocalError(string name, int ordinal)
			: base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 148,
			112, 112,
			112, 112,
			112, 112,
			112, 112,
			112, 241,
			53
		})]
		static ServerLocalError()
		{
			// Ordinals run from 0 to 9 in this order, which must match each name's position in
			// allValues and in __Enum.
			ServerLocalError.success = new ServerLocalError("SUCCESS", 0);
			ServerLocalError.notConnected = new ServerLocalError("NOT_CONNECTED", 1);
			ServerLocalError.callInProgress = new ServerLocalError("CALL_IN_PROGRESS", 2);
			ServerLocalError.outOfResources = new ServerLocalError("OUT_OF_RESOURCES", 3);
			ServerLocalError.servicesAlreadyRunning = new ServerLocalError("SERVICES_ALREADY_RUNNING", 4);
			ServerLocalError.servicesNotRunning = new ServerLocalError("SERVICES_NOT_RUNNING", 5);
			ServerLocalError.methodSocketError = new ServerLocalError("METHOD_SOCKET_ERROR", 6);
			ServerLocalError.eventSocketError = new ServerLocalError("EVENT_SOCKET_ERROR", 7);
			ServerLocalError.watchdogError = new ServerLocalError("WATCHDOG_ERROR", 8);
			ServerLocalError.networkError = new ServerLocalError("NETWORK_ERROR", 9);
			// Built after every field is assigned, so no entry is null and each array index equals
			// that constant's ordinal.
			ServerLocalError.allValues = new ServerLocalError[]
			{
				success, notConnected, callInProgress, outOfResources, servicesAlreadyRunning,
				servicesNotRunning, methodSocketError, eventSocketError, watchdogError, networkError
			};
		}

		[LineNumberTable(1)]
		public static ServerLocalError[] values()
		{
			// Returns a fresh copy on every call, so a caller writing into the result cannot alter
			// the shared list; values()[9] is NETWORK_ERROR.
			ServerLocalError[] source = ServerLocalError.allValues;
			ServerLocalError[] copy = new ServerLocalError[source.Length];
			global::System.Array.Copy(source, copy, source.Length);
			return copy;
		}

		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ServerLocalError valueOf(string str)
		{
			// Matches the constant name, such as "WATCHDOG_ERROR", not the lower-case field name;
			// java.lang.Enum.valueOf throws IllegalArgumentException for an unknown name.
			return (ServerLocalError)java.lang.Enum.valueOf(ClassLiteral<ServerLocalError>.Value, str);
		}

		/// <summary>
		/// The upper-case properties return the same instances as the fields above, under the names
		/// that valueOf accepts.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError SUCCESS
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.success;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError NOT_CONNECTED
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.notConnected;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError CALL_IN_PROGRESS
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.callInProgress;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError OUT_OF_RESOURCES
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.outOfResources;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError SERVICES_ALREADY_RUNNING
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.servicesAlreadyRunning;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError SERVICES_NOT_RUNNING
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.servicesNotRunning;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError METHOD_SOCKET_ERROR
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.methodSocketError;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError EVENT_SOCKET_ERROR
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.eventSocketError;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError WATCHDOG_ERROR
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.watchdogError;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ServerLocalError NETWORK_ERROR
		{
			[HideFromJava]
			get
			{
				return ServerLocalError.networkError;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Numeric values follow declaration order, so (int)__Enum.WATCHDOG_ERROR is 8, the
			/// same as the ordinal of WATCHDOG_ERROR.
			/// </summary>
			SUCCESS,
			NOT_CONNECTED,
			CALL_IN_PROGRESS,
			OUT_OF_RESOURCES,
			SERVICES_ALREADY_RUNNING,
			SERVICES_NOT_RUNNING,
			METHOD_SOCKET_ERROR,
			EVENT_SOCKET_ERROR,
			WATCHDOG_ERROR,
			NETWORK_ERROR
		}
	}
}
