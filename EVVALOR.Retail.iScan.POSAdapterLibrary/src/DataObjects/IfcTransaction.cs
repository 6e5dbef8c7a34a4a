/*
 * Carries a whole POS transaction: an id and cancel flag, money amounts as longs, and seven IList
 * collections for items, total overrides, tenders, taxes, price reductions, subtotals and text
 * lines. AppendPropertiesTo and InitPropertiesFrom stream fifteen values after the base properties
 * in one shared order, and each list goes through the Ifc object collection helpers. Clone
 * rebuilds the object, passing each list to CloneListOfIfcObjects and assigning the other fields
 * directly.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcTransaction : IfcAbstractObject
	{
		/// <summary>
		/// Both sentinels are negative, so they cannot collide with a real count of zero or more in
		/// NumberOfReceipts. This class stores and streams that number without interpreting it.
		/// </summary>
		public const int NR_OF_RECEIPTS_SOME = -1;
		public const int NR_OF_RECEIPTS_UNKNOWN = -2;
		private string transactionId;
		private bool cancelled;
		/// <summary>
		/// A new instance starts with every list null, every amount zero and Cancelled false.
		/// </summary>
		private IList itemEntries;
		/// <summary>
		/// Amounts are whole numbers. Nothing here checks that TotalWithTax equals TotalWithoutTax
		/// plus Tax, or relates RemainingAmount and Change to the tenders.
		/// </summary>
		private long totalWithTax;
		private long totalWithoutTax;
		private long remainingAmount;
		private IList totalOverrides;
		private long change;
		private long tax;
		private IList tenderEntries;
		private IList taxEntries;
		private IList priceReductionEntries;
		private IList subtotalEntries;
		private IList textEntries;
		private int numberOfReceipts;
		public IfcTransaction()
		{
		}
		public string TransactionId
		{
			get{return transactionId;}
			set{transactionId = value;}
		}
		public bool Cancelled
		{
			get{return cancelled;}
			set{cancelled = value;}
		}
		public IList ItemEntries
		{
			get{return itemEntries;}
			set{itemEntries = value;}
		}
		public long TotalWithTax
		{
			get{return totalWithTax;}
			set{totalWithTax = value;}
		}
		public long TotalWithoutTax
		{
			get{return totalWithoutTax;}
			set{totalWithoutTax = value;}
		}
		public long RemainingAmount
		{
			get{return remainingAmount;}
			set{remainingAmount = value;}
		}
		public IList TotalOverrides
		{
			get{return totalOverrides;}
			set{totalOverrides = value;}
		}
		public long Change
		{
			get{return change;}
			set{change = value;}
		}
		public long Tax
		{
			get{return tax;}
			set{tax = value;}
		}
		public IList TenderEntries
		{
			get{return tenderEntries;}
			set{tenderEntries = value;}
		}
		public IList TaxEntries
		{
			get{return taxEntries;}
			set{taxEntries = value;}
		}
		public IList PriceReductionEntries
		{
			get{return priceReductionEntries;}
			set{priceReductionEntries = value;}
		}
		public IList SubtotalEntries
		{
			get{return subtotalEntries;}
			set{subtotalEntries = value;}
		}
		public IList TextEntries
		{
			get{return textEntries;}
			set{textEntries = value;}
		}
		public int NumberOfReceipts
		{
			get
			{
				int result = numberOfReceipts;
				return result;
			}
			set{numberOfReceipts = value;}
		}
		/// <summary>
		/// The order on the wire is id, cancelled flag, items, three amounts, overrides, change,
		/// tax, then five lists and the receipt count. InitPropertiesFrom reads the same sequence,
		/// so a field added to one method has to go into the same slot in the other and in Clone.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(TransactionId, output);
			AppendBoolTo(Cancelled, output);
			AppendIfcObjectCollectionTo(ItemEntries, output);
			AppendLongTo(TotalWithTax, output);
			AppendLongTo(TotalWithoutTax, output);
			AppendLongTo(RemainingAmount, output);
			AppendIfcObjectCollectionTo(TotalOverrides, output);
			AppendLongTo(Change, output);
			AppendLongTo(Tax, output);
			AppendIfcObjectCollectionTo(TenderEntries, output);
			AppendIfcObjectCollectionTo(TaxEntries, output);
			AppendIfcObjectCollectionTo(PriceReductionEntries, output);
			AppendIfcObjectCollectionTo(SubtotalEntries, output);
			AppendIfcObjectCollectionTo(TextEntries, output);
			AppendIntTo(NumberOfReceipts, output);
		}
		/// <summary>
		/// Each list property is replaced by whatever ReadIfcObjectCollectionFrom returns, so lists
		/// set before the call are not kept.
		/// </summary>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			TransactionId = ReadStringFrom(input);
			Cancelled = ReadBoolFrom(input);
			ItemEntries = ReadIfcObjectCollectionFrom(input);
			TotalWithTax = ReadLongFrom(input);
			TotalWithoutTax = ReadLongFrom(input);
			RemainingAmount = ReadLongFrom(input);
			TotalOverrides = ReadIfcObjectCollectionFrom(input);
			Change = ReadLongFrom(input);
			Tax = ReadLongFrom(input);
			TenderEntries = ReadIfcObjectCollectionFrom(input);
			TaxEntries = ReadIfcObjectCollectionFrom(input);
			PriceReductionEntries = ReadIfcObjectCollectionFrom(input);
			SubtotalEntries = ReadIfcObjectCollectionFrom(input);
			TextEntries = ReadIfcObjectCollectionFrom(input);
			NumberOfReceipts = ReadIntFrom(input);
		}
		/// <summary>
		/// The seven lists go through CloneListOfIfcObjects, while the id, flag and numbers are
		/// assigned directly.
		/// </summary>
		public override IfcObject Clone()
		{
			IfcTransaction objClone = new IfcTransaction();
			objClone.TransactionId = this.TransactionId;
			objClone.Cancelled = this.Cancelled;
			objClone.ItemEntries = CloneListOfIfcObjects(this.ItemEntries);
			objClone.TotalWithTax = this.TotalWithTax;
			objClone.TotalWithoutTax = this.TotalWithoutTax;
			objClone.RemainingAmount = this.RemainingAmount;
			objClone.TotalOverrides = CloneListOfIfcObjects(this.TotalOverrides);
			objClone.Change = this.Change;
			objClone.Tax = this.Tax;
			objClone.TenderEntries = CloneListOfIfcObjects(this.TenderEntries);
			objClone.TaxEntries = CloneListOfIfcObjects(this.TaxEntries);
			objClone.PriceReductionEntries = CloneListOfIfcObjects(this.PriceReductionEntries);
			objClone.SubtotalEntries = CloneListOfIfcObjects(this.SubtotalEntries);
			objClone.TextEntries = CloneListOfIfcObjects(this.TextEntries);
			objClone.NumberOfReceipts = this.NumberOfReceipts;
			return objClone;
		}
	}
}
