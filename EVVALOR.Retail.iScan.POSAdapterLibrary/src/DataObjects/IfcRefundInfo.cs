/*
 * Holds a refund number, an entry method, an amount and a currency code. It serializes them after
 * the base properties in that order and reads them back in the same order. Every value is a string
 * or a long, so Clone copies them directly with no nested cloning.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
	/// <summary>
	/// Aims:
	/// - To carry the refunds info from host to the checkout application
	/// - To carry the refund request from the checkout application to the host
	/// </summary>
	public class IfcRefundInfo : IfcAbstractObject {
		private string refundNumber;
		private string entryMethod;
		/// <summary>
		/// Written with AppendLongTo and read with ReadLongFrom, so the third slot of this layout
		/// must be read as a long.
		/// </summary>
		private long amount;
		private string currencyCode;

		public IfcRefundInfo() {
		}

		public string RefundNumber {
			get {
				return refundNumber;
			}
			set {
				this.refundNumber = value;
			}
		}

		public string EntryMethod {
			get {
				return entryMethod;
			}
			set {
				this.entryMethod = value;
			}
		}

		public long Amount {
			get {
				return amount;
			}
			set {
				this.amount = value;
			}
		}

		public string CurrencyCode {
			get {
				return currencyCode;
			}
			set {
				this.currencyCode = value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			AppendStringTo(RefundNumber,output);
			AppendStringTo(EntryMethod,output);
			AppendLongTo(Amount,output);
			AppendStringTo(CurrencyCode,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			RefundNumber=ReadStringFrom(input);
			EntryMethod=ReadStringFrom(input);
			Amount=ReadLongFrom(input);
			CurrencyCode=ReadStringFrom(input);
		}

		/// <summary>
		/// Builds a new instance through the public setters, so the copy and the original can
		/// change independently from then on.
		/// </summary>
		public override IfcObject Clone() {
			IfcRefundInfo refundInfo=new IfcRefundInfo();
			refundInfo.RefundNumber=this.RefundNumber;
			refundInfo.EntryMethod=this.EntryMethod;
			refundInfo.Amount=this.Amount;
			refundInfo.CurrencyCode=this.CurrencyCode;
			return refundInfo;
		}
	}
}
