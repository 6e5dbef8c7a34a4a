/*
 * Defines the short discount type codes and sorts them into two groups, item-level and
 * transaction-level. A static constructor builds both lists once.
 */
using System.Collections;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public abstract class IfcDiscountTypes
	{
		public const string ITEM_ABSOLUTE = "a";
		public const string ITEM_PERCENTAGE = "p";
		public const string TRANSACTION_ABSOLUTE = "ta";
		public const string TRANSACTION_PERCENTAGE = "tp";
		
		private static IList ITEM_RELATED_DISCOUNT_IDS;

        /// <summary>
        /// Runs once before first use of the class, so both lists are already filled when either
        /// accessor is called.
        /// </summary>
        static IfcDiscountTypes()
        {
            ITEM_RELATED_DISCOUNT_IDS = new ArrayList();
            ITEM_RELATED_DISCOUNT_IDS.Add(ITEM_ABSOLUTE);
            ITEM_RELATED_DISCOUNT_IDS.Add(ITEM_PERCENTAGE);
            
            TRANSACTION_RELATED_DISCOUNT_IDS = new ArrayList();
            TRANSACTION_RELATED_DISCOUNT_IDS.Add(TRANSACTION_ABSOLUTE);
            TRANSACTION_RELATED_DISCOUNT_IDS.Add(TRANSACTION_PERCENTAGE);
        }
		

		/// <summary>
		/// Returns the shared list itself, so any change a caller makes is seen by every later
		/// caller.
		/// </summary>
		public static IList itemRelatedDiscountIds()
		{
			return ITEM_RELATED_DISCOUNT_IDS;
		}

		private static IList TRANSACTION_RELATED_DISCOUNT_IDS;

		public static IList transactionRelatedDiscountIds()
		{
			return TRANSACTION_RELATED_DISCOUNT_IDS;
		}
		/// <summary>
		/// The class is abstract with a protected constructor, so it is only used through its
		/// static members.
		/// </summary>
		protected IfcDiscountTypes()
		{
		}
	}
}
