/*
 * Defines the exception that channel operations throw, carrying one of four error kinds from the
 * nested Error enum. The public constructor stores the error in _error, and getError reads it
 * back; getError is internal, so only code in this assembly can call it. Error follows the same
 * pattern as the other enums here. A static constructor builds four shared instances with ordinals
 * 0 to 3, values returns a copy of them in that order, and valueOf finds one by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.wn.retail.cm.posif
{
	[Serializable]
    public class ChannelException : java.lang.Exception
    {
        /// <summary>
        /// Takes no message and calls the base constructor without arguments, so the error kind is
        /// the only detail this constructor records.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			159, 157, 104, 103
		})]
		public ChannelException(ChannelException.Error error)
		{
			this._error = error;
		}

		internal virtual ChannelException.Error getError()
		{
			return this._error;
		}

		/// <summary>
		/// Restores the base exception state from serialization data; it reads nothing into _error.
		/// </summary>
		[HideFromJava]
		protected ChannelException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 1L;

		private ChannelException.Error _error;

		/// <summary>
		/// The constructor is private, so the four instances built in the static constructor are
		/// the only values.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ChannelException$Error;>;")]
		[SourceFile("ChannelException.java")]
		public sealed class Error : java.lang.Enum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(5)]
			private Error(string name, int ordinal) : base(name, ordinal)
			{
			}

			/// <summary>
			/// Ordinals 0 to 3 must match the positions in _values and the numbers in __Enum. For
			/// example, NETWORK_ERROR is 2 in all three.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 149, 31, 33
			})]
			static Error()
			{
				ChannelException.Error._serializationError = new ChannelException.Error("SERIALIZATION_ERROR", 0);
				ChannelException.Error._outOfResources = new ChannelException.Error("OUT_OF_RESOURCES", 1);
				ChannelException.Error._networkError = new ChannelException.Error("NETWORK_ERROR", 2);
				ChannelException.Error._watchdogError = new ChannelException.Error("WATCHDOG_ERROR", 3);
				ChannelException.Error._values = new ChannelException.Error[]
				{
					ChannelException.Error._serializationError,
					ChannelException.Error._outOfResources,
					ChannelException.Error._networkError,
					ChannelException.Error._watchdogError
				};
			}

			/// <summary>
			/// Returns a fresh four-element copy in ordinal order, so changes to the result do not
			/// affect _values.
			/// </summary>
			[LineNumberTable(1)]
			public static ChannelException.Error[] values()
			{
				ChannelException.Error[] result = new ChannelException.Error[ChannelException.Error._values.Length];
				Array.Copy(ChannelException.Error._values, 0, result, 0, ChannelException.Error._values.Length);
				return result;
			}

			/// <summary>
			/// Looks a constant up by its exact name through java.lang.Enum.valueOf; for example
			/// "WATCHDOG_ERROR" yields the instance with ordinal 3.
			/// </summary>
			[LineNumberTable(1), MethodImpl(MethodImplOptions.NoInlining)]
			public static ChannelException.Error valueOf(string str)
			{
				return (ChannelException.Error)java.lang.Enum.valueOf(ClassLiteral<ChannelException.Error>.Value, str);
			}

			/// <summary>
			/// The four properties only return the instances assigned in the static constructor,
			/// which runs before any of them is read.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ChannelException.Error SERIALIZATION_ERROR
			{
				[HideFromJava]
				get
				{
					return ChannelException.Error._serializationError;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ChannelException.Error OUT_OF_RESOURCES
			{
				[HideFromJava]
				get
				{
					return ChannelException.Error._outOfResources;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ChannelException.Error NETWORK_ERROR
			{
				[HideFromJava]
				get
				{
					return ChannelException.Error._networkError;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ChannelException.Error WATCHDOG_ERROR
			{
				[HideFromJava]
				get
				{
					return ChannelException.Error._watchdogError;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ChannelException.Error _serializationError;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ChannelException.Error _outOfResources;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ChannelException.Error _networkError;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static ChannelException.Error _watchdogError;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static ChannelException.Error[] _values;

			/// <summary>
			/// Mirrors the four constants by name, with each one's ordinal as its numeric value.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				SERIALIZATION_ERROR = 0,
				OUT_OF_RESOURCES = 1,
				NETWORK_ERROR = 2,
				WATCHDOG_ERROR = 3
			}
		}
    }
}
