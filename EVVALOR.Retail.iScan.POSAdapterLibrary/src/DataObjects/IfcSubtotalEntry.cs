/*
 * Represents one subtotal line as a sequence number, entry id, voidable flag and amount, and
 * serializes it after the base class's properties. The write and read methods use the identical
 * order int, string, bool, long, because the stream carries values by position alone. Clone copies
 * all four values into a fresh instance.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcSubtotalEntry: IfcAbstractObject
	{
		private int seqNr;

		private string entryId;

		private bool isVoidable;

		private long amount;

		public IfcSubtotalEntry(): base()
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

		/// <summary>
		/// The base class's properties go first; each field here must then be read back by
		/// InitPropertiesFrom at the same position.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendIntTo(this.SeqNr, output);
			AppendStringTo(this.EntryId, output);
			AppendBoolTo(this.IsVoidable, output);
			AppendLongTo(this.Amount, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.SeqNr = ReadIntFrom(input);
			this.EntryId = ReadStringFrom(input);
			this.IsVoidable = ReadBoolFrom(input);
			this.Amount = ReadLongFrom(input);
		}

		/// <summary>
		/// Every field is a value type or an immutable string, so assignment yields an independent
		/// copy of this entry's own fields.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcSubtotalEntry o = new IfcSubtotalEntry();
			o.SeqNr = this.SeqNr;
			o.EntryId = this.EntryId;
			o.IsVoidable = this.IsVoidable;
			o.Amount = this.Amount;
			return o;
		}
	}
}
