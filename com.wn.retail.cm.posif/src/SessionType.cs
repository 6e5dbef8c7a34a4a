/*
 * Lists the seven kinds of client session as a java.lang.Enum, with each kind a single shared
 * instance created in the static constructor. The upper-case properties return the same instances
 * as the lower-case fields. values returns a copy of the full list in ordinal order, and valueOf
 * finds a constant by its name. The nested __Enum repeats the names in the same order, so its
 * numbers equal the ordinals, from POS at 0 to BUSINESS_SERVER at 6.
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
	/// <summary> Enumerates supported client session types.
	/// 
	/// </summary>
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/SessionType;>;")]
	public sealed class SessionType : java.lang.Enum
	{
		[LineNumberTable(new byte[]
		{
			159, 148,
			112, 112,
			112, 112,
			112, 112,
			112, 240,
			56
		})]
		static SessionType()
		{
			// The fields are assigned here even though they are declared further down; declaration
			// order does not matter because the fields have no initializers of their own.
			SessionType.pos = new SessionType("POS", 0);
			// Ordinals rise by one in this order, from POS at 0 to BUSINESS_SERVER at 6, and must
			// match the order of allValues and __Enum.
			SessionType.dataInterface = new SessionType("DATA_INTERFACE", 1);
			SessionType.backOffice = new SessionType("BACK_OFFICE", 2);
			SessionType.banking = new SessionType("BANKING", 3);
			SessionType.aSop = new SessionType("A_SOP", 4);
			SessionType.tSop = new SessionType("T_SOP", 5);
			SessionType.businessServer = new SessionType("BUSINESS_SERVER", 6);
			// Filled only after all seven fields are set, so no entry is null and each index
			// equals that constant's ordinal.
			SessionType.allValues = new SessionType[]
			{
				pos, dataInterface, backOffice, banking, aSop, tSop, businessServer
			};
		}

		[LineNumberTable(1)]
		public static SessionType[] values()
		{
			// A new copy is made on every call, so writes into the returned array never reach
			// allValues; values().Length is 7.
			SessionType[] source = SessionType.allValues;
			SessionType[] copy = new SessionType[source.Length];
			global::System.Array.Copy(source, copy, source.Length);
			return copy;
		}

		[LineNumberTable(1)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SessionType valueOf(string str)
		{
			// Looks the constant up by its name, such as "A_SOP" rather than "aSop";
			// java.lang.Enum.valueOf throws IllegalArgumentException for a name that is not
			// defined.
			return (SessionType)java.lang.Enum.valueOf(ClassLiteral<SessionType>.Value, str);
		}

		/// <summary>
		/// The upper-case properties hand out the same instances as the fields, so comparing by
		/// reference identifies the session type.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType POS
		{
			[HideFromJava]
			get
			{
				return SessionType.pos;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType DATA_INTERFACE
		{
			[HideFromJava]
			get
			{
				return SessionType.dataInterface;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType BACK_OFFICE
		{
			[HideFromJava]
			get
			{
				return SessionType.backOffice;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType BANKING
		{
			[HideFromJava]
			get
			{
				return SessionType.banking;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType A_SOP
		{
			[HideFromJava]
			get
			{
				return SessionType.aSop;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType T_SOP
		{
			[HideFromJava]
			get
			{
				return SessionType.tSop;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SessionType BUSINESS_SERVER
		{
			[HideFromJava]
			get
			{
				return SessionType.businessServer;
			}
		}

		/// <summary>
		/// Backing fields for the properties above, each holding the only instance of its constant.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType pos;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType dataInterface;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType backOffice;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType banking;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType aSop;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType tSop;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SessionType businessServer;

		/// <summary>
		/// Kept private so outside code sees only the copies returned by values.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static SessionType[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		/// <summary>
		/// Private, so the seven constants created in the static constructor are the only
		/// SessionType objects; the name and ordinal go to the base class.
		/// </summary>
		[LineNumberTable(4)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SessionType(string name, int ordinal)
			: base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Declaration order sets the numeric values, so (int)__Enum.T_SOP is 5, equal to the
			/// ordinal of T_SOP.
			/// </summary>
			POS,
			DATA_INTERFACE,
			BACK_OFFICE,
			BANKING,
			A_SOP,
			T_SOP,
			BUSINESS_SERVER
		}
	}
}
