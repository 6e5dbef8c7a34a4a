/*
 * Defines seventeen transaction kinds as singleton instances of a java.lang.Enum subclass. The
 * static constructor builds each kind once with its name and an ordinal from 0 to 16, then stores
 * all of them in allValues in ordinal order. values() returns a copy of that array, and valueOf()
 * resolves a name through java.lang.Enum. Each kind is exposed through an upper-case property that
 * returns the instance from an internal lower camel case field, and the nested __Enum lists the
 * same names in the same order. The constructor calls, allValues and __Enum must stay aligned by
 * position for ordinals and numeric values to agree.
 */
using System;

using ikvm.@internal;

namespace com.wn.retail.cm.posif
{
	
	/// <summary>
	/// Sealed, with only a private constructor, so code outside the class cannot add kinds. The set
	/// is fixed at the seventeen created in the static constructor.
	/// </summary>
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/wn/retail/cm/posif/ClientTransactionType;>;")]
	public sealed class ClientTransactionType : java.lang.Enum
	{
		
		/// <summary>
		/// Each internal field holds one kind, and its upper-case property returns the same
		/// reference. The constant's name is the upper-case string passed to the constructor; for
		/// example, field pickUp has the name "PICK_UP".
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType loan;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType pickUp;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType exchange;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType cit;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType cashback;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType posToPos;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType balancing;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType endToEnd;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType revision;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType correctionPayment;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType returns;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType payment;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType accountingCutoff;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType atm;
		
		/// <summary>
		/// unknown is an ordinary constant with ordinal 14. valueOf() does not return it for names
		/// that fail to match; those throw instead.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType unknown;
		
		/// <summary>
		/// balancingVs is a separate constant from balancing, with the name "BALANCING_VS" and
		/// ordinal 15. valueOf() needs the full name to return it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType balancingVs;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		internal static ClientTransactionType adjustment;
		
		/// <summary>
		/// Holds all seventeen kinds in ordinal order, so allValues[i].ordinal() equals i. values()
		/// hands out copies, so this array itself is never exposed.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
		private static ClientTransactionType[] allValues;
		
		/// <summary>
		/// Has no body. A call makes the runtime run the explicit static constructor first if
		/// needed, so every constant field is non-null once it returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ensureLoaded()
		{
		}
		
		/// <summary>
		/// Forwards name and ordinal to java.lang.Enum, which stores them for name(), ordinal(),
		/// toString() and compareTo(). Ordinals decide comparison order, so LOAN (0) sorts before
		/// ADJUSTMENT (16).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(4)]
		private ClientTransactionType(string name, int ordinal)
			: base(name, ordinal)
		{
			// Keeps this instance reachable through the end of the constructor.
			System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Runs once, before any static member is used. The ordinals are consecutive from 0 through
		/// 16, with no gaps or repeats.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		            {
		                159, 148, 112, 112, 112, 112, 112, 112, 112, 112, 
		                112, 113, 113, 113, 113, 113, 113, 113, 241, 46
		            })]
		static ClientTransactionType()
		{
			// Ordinals follow the order of these calls. Reordering them would change the ordinal()
			// result and the comparison order of every kind after the change.
			loan = new ClientTransactionType("LOAN", 0);
			pickUp = new ClientTransactionType("PICK_UP", 1);
			exchange = new ClientTransactionType("EXCHANGE", 2);
			cit = new ClientTransactionType("CIT", 3);
			cashback = new ClientTransactionType("CASHBACK", 4);
			posToPos = new ClientTransactionType("POS_TO_POS", 5);
			balancing = new ClientTransactionType("BALANCING", 6);
			endToEnd = new ClientTransactionType("END_TO_END", 7);
			revision = new ClientTransactionType("REVISION", 8);
			correctionPayment = new ClientTransactionType("CORRECTION_PAYMENT", 9);
			returns = new ClientTransactionType("RETURNS", 10);
			payment = new ClientTransactionType("PAYMENT", 11);
			accountingCutoff = new ClientTransactionType("ACCOUNTING_CUTOFF", 12);
			atm = new ClientTransactionType("ATM", 13);
			unknown = new ClientTransactionType("UNKNOWN", 14);
			// balancingVs and adjustment come after unknown. A new kind would take ordinal 17 and
			// be appended after adjustment here, in allValues, and in __Enum.
			balancingVs = new ClientTransactionType("BALANCING_VS", 15);
			adjustment = new ClientTransactionType("ADJUSTMENT", 16);
			// Uses the same order as the constructor calls above; for example, index 12 holds
			// accountingCutoff, which was created with ordinal 12.
			allValues = new ClientTransactionType[]{loan, pickUp, exchange, cit, cashback, posToPos, balancing,
				                    endToEnd, revision, correctionPayment, returns, payment, accountingCutoff, atm, unknown, balancingVs,
				                    adjustment};
		}
		
		/// <summary>
		/// Allocates an array of allValues.Length (seventeen) and copies every element, so each
		/// call returns a separate array that callers may sort or edit freely.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientTransactionType[] values()
		{
			ClientTransactionType[] copy = new ClientTransactionType[allValues.Length];
			Array.Copy(allValues, 0, copy, 0, allValues.Length);
			return copy;
		}
		
		/// <summary>
		/// Name lookup is exact and case-sensitive on the upper-case names: "POS_TO_POS" returns
		/// posToPos, but neither "posToPos" nor "POS-TO-POS" matches.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1)]
		public static ClientTransactionType valueOf(string str)
		{
			
			
			// java.lang.Enum.valueOf throws IllegalArgumentException when no constant has this
			// name and NullPointerException when str is null. It does not fall back to UNKNOWN.
			return (ClientTransactionType)java.lang.Enum.valueOf(ClassLiteral<ClientTransactionType>.Value, str);
		}
		
		/// <summary>
		/// Public accessors return the shared instances, so LOAN == valueOf("LOAN") holds by
		/// reference. Each getter is hidden from Java code.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType LOAN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return loan;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType PICK_UP
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return pickUp;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType EXCHANGE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return exchange;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType CIT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return cit;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType CASHBACK
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return cashback;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType POS_TO_POS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return posToPos;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType BALANCING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return balancing;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType END_TO_END
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return endToEnd;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType REVISION
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return revision;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType CORRECTION_PAYMENT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return correctionPayment;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType RETURNS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return returns;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType PAYMENT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return payment;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType ACCOUNTING_CUTOFF
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return accountingCutoff;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType ATM
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return atm;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType UNKNOWN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return unknown;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType BALANCING_VS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return balancingVs;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static ClientTransactionType ADJUSTMENT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return adjustment;
			}
		}

		/// <summary>
		/// The .NET counterpart of the constants: members are numbered from 0 in declaration order,
		/// matching the ordinals, so (int)__Enum.CIT is 3 and CIT.ordinal() is also 3.
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			LOAN,
			PICK_UP,
			EXCHANGE,
			CIT,
			CASHBACK,
			POS_TO_POS,
			BALANCING,
			END_TO_END,
			REVISION,
			CORRECTION_PAYMENT,
			RETURNS,
			PAYMENT,
			ACCOUNTING_CUTOFF,
			ATM,
			/// <summary>
			/// UNKNOWN here has the value 14, like the constant. It must stay at the same position
			/// as its ordinal for the two numbering schemes to agree.
			/// </summary>
			UNKNOWN,
			BALANCING_VS,
			ADJUSTMENT
		}
	}
}
