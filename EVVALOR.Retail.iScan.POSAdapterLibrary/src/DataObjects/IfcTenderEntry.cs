/*
 * Holds six values for a tender entry: a sequence number, an entry id, a voidable flag, a
 * description, an amount and a cash-out-upon-void amount. After the base properties they are
 * written as int, string, bool, string, long, long, and InitPropertiesFrom reads them in exactly
 * that sequence, so a field added or moved must go to the same position in both methods. Clone
 * assigns every field directly, as each is a value type or a string.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcTenderEntry: IfcAbstractObject
	{
		private int seqNr;
		private string entryId;
		private bool isVoidable;
		private string tenderDescription;
		/// <summary>
		/// Amount and CashOutUponVoid are both longs and sit next to each other at the end of the
		/// layout; swapping their order in only one of the two methods would still read without
		/// error but would silently exchange the two values.
		/// </summary>
		private long amount;
		private long cashOutUponVoid;
		
		public IfcTenderEntry(): base()
		{
		}
		
		public int SeqNr
		{
			get
			{
				return this.seqNr;
			}
			set
			{
				this.seqNr = value;
			}
		}
		
		public string EntryId
		{
			get
			{
				return this.entryId;
			}
			set
			{
				this.entryId = value;
			}
		}
		
		public bool IsVoidable
		{
			get
			{
				return this.isVoidable;
			}
			set
			{
				this.isVoidable = value;
			}
		}
		
		public string TenderDescription
		{
			get
			{
				return this.tenderDescription;
			}
			set
			{
				this.tenderDescription = value;
			}
		}
		
		public long Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
		
		public long CashOutUponVoid
		{
			get
			{
				return this.cashOutUponVoid;
			}
			set
			{
				this.cashOutUponVoid = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIntTo(this.SeqNr, output);
			IfcAbstractObject.AppendStringTo(this.EntryId, output);
			IfcAbstractObject.AppendBoolTo(this.IsVoidable, output);
			IfcAbstractObject.AppendStringTo(this.TenderDescription, output);
			IfcAbstractObject.AppendLongTo(this.Amount, output);
			IfcAbstractObject.AppendLongTo(this.CashOutUponVoid, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.SeqNr = IfcAbstractObject.ReadIntFrom(input);
			this.EntryId = IfcAbstractObject.ReadStringFrom(input);
			this.IsVoidable = IfcAbstractObject.ReadBoolFrom(input);
			this.TenderDescription = IfcAbstractObject.ReadStringFrom(input);
			this.Amount = IfcAbstractObject.ReadLongFrom(input);
			this.CashOutUponVoid = IfcAbstractObject.ReadLongFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcTenderEntry that;
			that = new IfcTenderEntry();
			that.SeqNr = this.SeqNr;
			that.EntryId = this.EntryId;
			that.IsVoidable = this.IsVoidable;
			that.TenderDescription = this.TenderDescription;
			that.Amount = this.Amount;
			that.CashOutUponVoid = this.CashOutUponVoid;
			return that;
		}
	}
}
