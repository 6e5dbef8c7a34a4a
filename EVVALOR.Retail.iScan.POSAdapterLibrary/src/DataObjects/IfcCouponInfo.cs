/*
 * Carries one coupon's fields and moves them through the stream after the base class's properties,
 * in one fixed order that writing and reading share. Clone builds a new instance holding the same
 * coupon field values.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcCouponInfo : IfcAbstractObject
	{
		/// <summary>
		/// These are plain string constants. Nothing in this class compares CouponType with them,
		/// so any string may be stored there.
		/// </summary>
		public const string COUPON_VENDOR = "vendorcoupon";
		public const string COUPON_STORE = "storecoupon";
		public const string COUPON_DEPARTMENT = "departmentcoupon";
		private string couponType;
		private string couponNumber;
		private string entryMethod;
		/// <summary>
		/// Amount is a whole number written with AppendLongTo, while AmountInPercent is a double
		/// written with AppendDoubleTo. Both are stored side by side and neither is derived from
		/// the other.
		/// </summary>
		private long amount;
		private string currencyCode;
		private string vendorId;
		private string itemId;
		private double amountInPercent;
		public IfcCouponInfo()
		{
		}
		public string CouponType
		{
			get{return couponType;}
			set{couponType = value;}
		}
		public string CouponNumber
		{
			get{return couponNumber;}
			set{couponNumber = value;}
		}
		public string EntryMethod
		{
			get{return entryMethod;}
			set{entryMethod = value;}
		}
		public long Amount
		{
			get
			{
				long result = amount;
				return result;
			}
			set{amount = value;}
		}
		public string CurrencyCode
		{
			get{return currencyCode;}
			set{currencyCode = value;}
		}
		public string VendorId
		{
			get
			{
				string result = vendorId;
				return result;
			}
			set{vendorId = value;}
		}
		public string ItemId
		{
			get
			{
				string result = itemId;
				return result;
			}
			set{itemId = value;}
		}
		public double AmountInPercent
		{
			get
			{
				double result = amountInPercent;
				return result;
			}
			set{amountInPercent = value;}
		}
		/// <summary>
		/// Reading is positional, so InitPropertiesFrom must read the same eight values, with the
		/// same types, in this same order after the base call. Inserting a field in only one of the
		/// two methods shifts every later value.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(CouponType, output);
			AppendStringTo(CouponNumber, output);
			AppendStringTo(EntryMethod, output);
			AppendLongTo(Amount, output);
			AppendStringTo(CurrencyCode, output);
			AppendStringTo(VendorId, output);
			AppendStringTo(ItemId, output);
			AppendDoubleTo(AmountInPercent, output);
		}
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			CouponType = ReadStringFrom(input);
			CouponNumber = ReadStringFrom(input);
			EntryMethod = ReadStringFrom(input);
			Amount = ReadLongFrom(input);
			CurrencyCode = ReadStringFrom(input);
			VendorId = ReadStringFrom(input);
			ItemId = ReadStringFrom(input);
			AmountInPercent = ReadDoubleFrom(input);
		}
		/// <summary>
		/// Strings are assigned directly; .NET strings cannot change, so these coupon fields share
		/// nothing mutable with the original.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcCouponInfo objClone = new IfcCouponInfo();
			objClone.CouponType = this.CouponType;
			objClone.CouponNumber = this.CouponNumber;
			objClone.EntryMethod = this.EntryMethod;
			objClone.Amount = this.Amount;
			objClone.CurrencyCode = this.CurrencyCode;
			objClone.VendorId = this.VendorId;
			objClone.ItemId = this.ItemId;
			objClone.AmountInPercent = this.AmountInPercent;
			return objClone;
		}
	}
}
