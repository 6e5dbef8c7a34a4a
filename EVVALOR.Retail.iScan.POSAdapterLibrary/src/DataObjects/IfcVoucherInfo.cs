using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcVoucherInfo:IfcAbstractObject
	{
		public const string VOUCHER_UNSPECIFIED = "unspecified";
		
		/// <summary>
		/// Voucher type to be sent to backoffice and printed on the rceipt
		/// </summary>
		private string voucherType;
		
		/// <summary>
		/// Voucher type that further specifies the voucher type. The regular voucher type is printed on
		/// the receipt and send to the backoffice. The internal voucher type is not used for that. 
		/// </summary>
		private string internalType;
		
		/// <summary>
		/// Amount in for voucher in the smallest currency unit.
		/// </summary>
		private long amount;
		
		/// <summary>
		/// Currency code of the amount that was entered.
		/// </summary>
		private string currencyCode;
		
		/// <summary>
		/// One of:
		/// "UNKNOWN","MANUAL","SCAN",   "WEB","NFC","DISSOCIATIVE","MOBILE_PAYMENT","FULL_TRACK_DATA"
		/// </summary>
		private string entryMethod;
		
		/// <summary>
		/// The voucher identification barcode. Identifies the voucher.
		/// This barcode has to be presented at every partial redeem 
		/// transaction
		/// </summary>
		private string voucherNumber;
		
		/// <summary>
		/// The store id where this voucher is used.
		/// </summary>
		private string storeId;
		
		
		public IfcVoucherInfo()
		{
		}

		public string VoucherType
		{
			get { return this.voucherType;}
			set { this.voucherType = value;}
		}
			

		public string InternalType
		{
			get { return this.internalType;}
			set { this.internalType = value;}
		}
		

		public long Amount
		{
			get { return this.amount;}
			set { this.amount = value;}
		}
		

		public string CurrencyCode
		{
			get { return this.currencyCode;}
			set { this.currencyCode = value;}
		}
		

		public string EntryMethod
		{
			get { return this.entryMethod;}
			set { this.entryMethod = value;}
		}
		

		public string VoucherNumber
		{
			get { return this.voucherNumber;}
			set { this.voucherNumber = value;}
		}
		

		public string StoreId
		{
			get { return this.storeId;}
			set { this.storeId = value;}
		}
		
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.VoucherType, output);
			IfcAbstractObject.AppendStringTo(this.InternalType, output);
			IfcAbstractObject.AppendLongTo(this.Amount, output);
			IfcAbstractObject.AppendStringTo(this.CurrencyCode, output);
			IfcAbstractObject.AppendStringTo(this.EntryMethod, output);
			IfcAbstractObject.AppendStringTo(this.VoucherNumber, output);
			IfcAbstractObject.AppendStringTo(this.StoreId, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.VoucherType = IfcAbstractObject.ReadStringFrom(input);
			this.InternalType = IfcAbstractObject.ReadStringFrom(input);
			this.Amount = IfcAbstractObject.ReadLongFrom(input);
			this.CurrencyCode = IfcAbstractObject.ReadStringFrom(input);
			this.EntryMethod = IfcAbstractObject.ReadStringFrom(input);
			this.VoucherNumber = IfcAbstractObject.ReadStringFrom(input);
			this.StoreId = IfcAbstractObject.ReadStringFrom(input);
		}

		public override IfcObject Clone(){
			IfcVoucherInfo clone = new IfcVoucherInfo();
			clone.VoucherType = this.VoucherType;
			clone.InternalType = this.InternalType;
			clone.Amount = this.Amount;
			clone.CurrencyCode = this.CurrencyCode;
			clone.EntryMethod = this.EntryMethod;
			clone.VoucherNumber = this.VoucherNumber;
			clone.StoreId = this.StoreId;
			return clone; 
		}
	}
}
