/*
 * Wraps a single price reduction as an entry with a sequence number, an entry identifier and a
 * voidable flag, and serializes it after the base object's properties. The nested reduction is
 * written and read as a whole object. Writing and reading follow the same field order. Clone
 * copies the scalar and string fields directly and passes the nested reduction through
 * CloneIfcObject.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcPriceReductionEntry:IfcAbstractObject
	{
		private int seqNr;
		
		/// <summary>
		/// The identifier that refers to the entry
		/// </summary>
		private string entryId;
		
		private bool isVoidable;
		private IfcPriceReduction priceReduction;
		
		
		public IfcPriceReductionEntry()
		{
		}

		public int SeqNr
		{
			get { return this.seqNr;}
			set { this.seqNr = value;}
		}
		

		public string EntryId
		{
			get { return this.entryId;}
			set { this.entryId = value;}
		}
		

		public bool IsVoidable
		{
			get { return this.isVoidable;}
			set { this.isVoidable = value;}
		}
		

		public IfcPriceReduction PriceReduction
		{
			get { return this.priceReduction;}
			set { this.priceReduction = value;}
		}
		
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIntTo(this.SeqNr, output);
			IfcAbstractObject.AppendStringTo(this.EntryId, output);
			IfcAbstractObject.AppendBoolTo(this.IsVoidable, output);
			IfcAbstractObject.AppendIfcObjectTo(this.PriceReduction, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.SeqNr = IfcAbstractObject.ReadIntFrom(input);
			this.EntryId = IfcAbstractObject.ReadStringFrom(input);
			this.IsVoidable = IfcAbstractObject.ReadBoolFrom(input);
			// The generic reader returns an IfcObject, so this cast throws InvalidCastException if
			// the stream holds some other object type at this position.
			this.PriceReduction = (IfcPriceReduction) IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		public override IfcObject Clone(){
			IfcPriceReductionEntry clone = new IfcPriceReductionEntry();
			clone.SeqNr = this.SeqNr;
			clone.EntryId = this.EntryId;
			clone.IsVoidable = this.IsVoidable;
			clone.PriceReduction = (IfcPriceReduction) CloneIfcObject(this.PriceReduction);
			return clone; 
		}
	}
}
