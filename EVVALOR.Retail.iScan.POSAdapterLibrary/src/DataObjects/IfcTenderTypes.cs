/*
 * Collects tender-type string constants on one class; nothing here reads or checks them.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public abstract class IfcTenderTypes
	{
		/// <summary>
		/// The values are lowercase with no separators. Being const, they are compiled into any
		/// code that references them, so changing a value needs that code rebuilt.
		/// </summary>
		public const string CASH = "cash";
		public const string BANKING_CARD = "bankingcard";
		public const string DEBIT_CARD = "debitcard";
		public const string CREDIT_CARD = "creditcard";
		public const string CHIP_AND_PIN = "chipandpin";
		public const string GIFT_CARD = "giftcard";
		public const string CUSTOMER_CARD = "customercard";
		public const string ACCORD_LANMERIO_CARD = "accordauchancard";
		public const string UNPAYED = "unpayed";
		public const string CUSTOMER_ACCOUNT = "customeraccount";
		public const string DIRECT_DEBIT = "directdebit";
		public const string INSTALMENT = "instalment";
		public const string ELECTRONIC_PURSE = "electronicpurse";
		public const string FOOD_STAMPS = "foodstamps";
		public const string CREDIT_NOTE = "creditnote";
		public const string PUBLICITY_COUPON = "publicitycoupon";
		public const string CHEQUE = "cheque";
		public const string UNSPECIFIED = "unspecified";
		public const string PAY_OUT = "payout";
		public const string STAFF = "staff";
		public const string COUPON1 = "coupon1";
		public const string COUPON2 = "coupon2";
		public const string COUPON3 = "coupon3";
		/// <summary>
		/// The class is abstract with a protected constructor, so it cannot be instantiated except
		/// through a subclass and serves only as a holder of constants.
		/// </summary>
		protected IfcTenderTypes()
		{
		}
	}
}
