using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcItemEntry:IfcAbstractObject
	{
		private int seqNr;
		
		/// <summary>
		/// The identifier that refers to the entry
		/// </summary>
		private string entryId;
		
		private bool isVoidable;
		
		private string itemId;
		
		private string parentEntryId;
		
		private string originatingItemId;
		
		private string itemDescription;
		
		private int itemQuantity;
		
		/// <summary>
		/// The price of the item per standard unit, e.g. per unit when dealing
		/// with pieces, per KG in case of bulk items. In smalles currency denomination (cents)
		/// </summary>
		private long itemPrice;
		
		/// <summary>
		/// The actual amount on which the VAT has been calculated
		/// </summary>
		private string itemAmount;
		
		/// <summary>
		/// Additional information concerning the totals
		/// e.g.  "value based on x Unit(s) still to be staffed"
		/// </summary>
		private string optionalAmountInfo;
		
		/// <summary>
		/// The price per unit in the standard unit. This is
		/// only set when in fact not the standard unit is purchased. In smallest
		/// currency denomination.
		/// </summary>
		private long referencePricePerUnit;
		
		/// <summary>
		/// The reference unit based on which the standard value is calculate: e.g. 250 ML SCHWEPPES ?
		/// </summary>
		private string referenceUnit;
		
		/// <summary>
		/// Must be of the form: "x,yy% + z,zz% + u,uu% + ..."
		/// </summary>
		private string taxDescription;
		
		private string securityWeightClass;
		
		/// <summary>
		/// The lowest age of the customer required to purchase this
		/// 		item. Is reset to 0 as soon as item is voided.
		/// </summary>
		private int minimumCustomerAge;
		
		/// <summary>
		/// To be defined according to customer's needs. Will be
		/// reset to false as soon as item is voided.
		/// </summary>
		private bool highRisk;
		
		/// <summary>
		/// True if price change is allowed
		///	</summary>
		private bool priceOverrideAllowed;
		
		/// <summary>
		/// If this list is empty no particular discount is allowed.
		/// This means every discount is allowed e.g. every employee is allowed
		/// to buy this item for some discount.
		/// This means his principal discount is reset to 0 and his actual discount is denied.
		/// </summary>
		private IList allowedParticularDiscounts;
		
		private IList priceReductions;
		
		/// <summary>
		/// Additional promotion information for the item to be sent to customer display.
		/// </summary>
		private string promotionText;
		
		
		public IfcItemEntry()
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
		

		public string ItemId
		{
			get { return this.itemId;}
			set { this.itemId = value;}
		}
		

		public string ParentEntryId
		{
			get { return this.parentEntryId;}
			set { this.parentEntryId = value;}
		}
		

		public string OriginatingItemId
		{
			get { return this.originatingItemId;}
			set { this.originatingItemId = value;}
		}
		

		public string ItemDescription
		{
			get { return this.itemDescription;}
			set { this.itemDescription = value;}
		}
		

		public int ItemQuantity
		{
			get { return this.itemQuantity;}
			set { this.itemQuantity = value;}
		}
		

		public long ItemPrice
		{
			get { return this.itemPrice;}
			set { this.itemPrice = value;}
		}
		

		public string ItemAmount
		{
			get { return this.itemAmount;}
			set { this.itemAmount = value;}
		}
		

		public string OptionalAmountInfo
		{
			get { return this.optionalAmountInfo;}
			set { this.optionalAmountInfo = value;}
		}
		

		public long ReferencePricePerUnit
		{
			get { return this.referencePricePerUnit;}
			set { this.referencePricePerUnit = value;}
		}
		

		public string ReferenceUnit
		{
			get { return this.referenceUnit;}
			set { this.referenceUnit = value;}
		}
		

		public string TaxDescription
		{
			get { return this.taxDescription;}
			set { this.taxDescription = value;}
		}
		

		public string SecurityWeightClass
		{
			get { return this.securityWeightClass;}
			set { this.securityWeightClass = value;}
		}
		

		public int MinimumCustomerAge
		{
			get { return this.minimumCustomerAge;}
			set { this.minimumCustomerAge = value;}
		}
		

		public bool HighRisk
		{
			get { return this.highRisk;}
			set { this.highRisk = value;}
		}
		
		/// <summary>
		/// When this item is scanned it will be specified in the backoffice system. We however want to be able to
		/// override the price in the shop in some cases (e.g. associate purchase).
		/// </summary>
		public bool PriceOverrideAllowed
		{
			get { return this.priceOverrideAllowed;}
			set { this.priceOverrideAllowed = value;}
		}

		public IList AllowedParticularDiscounts
		{
			get { return this.allowedParticularDiscounts;}
			set { this.allowedParticularDiscounts = value;}
		}
		

		public IList PriceReductions
		{
			get { return this.priceReductions;}
			set { this.priceReductions = value;}
		}
		

		public string PromotionText
		{
			get { return this.promotionText;}
			set { this.promotionText = value;}
		}
		
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIntTo(this.SeqNr, output);
			IfcAbstractObject.AppendStringTo(this.EntryId, output);
			IfcAbstractObject.AppendBoolTo(this.IsVoidable, output);
			IfcAbstractObject.AppendStringTo(this.ItemId, output);
			IfcAbstractObject.AppendStringTo(this.ParentEntryId, output);
			IfcAbstractObject.AppendStringTo(this.OriginatingItemId, output);
			IfcAbstractObject.AppendStringTo(this.ItemDescription, output);
			IfcAbstractObject.AppendIntTo(this.ItemQuantity, output);
			IfcAbstractObject.AppendLongTo(this.ItemPrice, output);
			IfcAbstractObject.AppendStringTo(this.ItemAmount, output);
			IfcAbstractObject.AppendStringTo(this.OptionalAmountInfo, output);
			IfcAbstractObject.AppendLongTo(this.ReferencePricePerUnit, output);
			IfcAbstractObject.AppendStringTo(this.ReferenceUnit, output);
			IfcAbstractObject.AppendStringTo(this.TaxDescription, output);
			IfcAbstractObject.AppendStringTo(this.SecurityWeightClass, output);
			IfcAbstractObject.AppendIntTo(this.MinimumCustomerAge, output);
			IfcAbstractObject.AppendBoolTo(this.HighRisk, output);
			IfcAbstractObject.AppendBoolTo(this.PriceOverrideAllowed, output);
			IfcAbstractObject.AppendStringCollectionTo(this.AllowedParticularDiscounts, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(this.PriceReductions, output);
			IfcAbstractObject.AppendStringTo(this.PromotionText, output);
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.SeqNr = IfcAbstractObject.ReadIntFrom(input);
			this.EntryId = IfcAbstractObject.ReadStringFrom(input);
			this.IsVoidable = IfcAbstractObject.ReadBoolFrom(input);
			this.ItemId = IfcAbstractObject.ReadStringFrom(input);
			this.ParentEntryId = IfcAbstractObject.ReadStringFrom(input);
			this.OriginatingItemId = IfcAbstractObject.ReadStringFrom(input);
			this.ItemDescription = IfcAbstractObject.ReadStringFrom(input);
			this.ItemQuantity = IfcAbstractObject.ReadIntFrom(input);
			this.ItemPrice = IfcAbstractObject.ReadLongFrom(input);
			this.ItemAmount = IfcAbstractObject.ReadStringFrom(input);
			this.OptionalAmountInfo = IfcAbstractObject.ReadStringFrom(input);
			this.ReferencePricePerUnit = IfcAbstractObject.ReadLongFrom(input);
			this.ReferenceUnit = IfcAbstractObject.ReadStringFrom(input);
			this.TaxDescription = IfcAbstractObject.ReadStringFrom(input);
			this.SecurityWeightClass = IfcAbstractObject.ReadStringFrom(input);
			this.MinimumCustomerAge = IfcAbstractObject.ReadIntFrom(input);
			this.HighRisk = IfcAbstractObject.ReadBoolFrom(input);
			this.PriceOverrideAllowed = IfcAbstractObject.ReadBoolFrom(input);
			this.AllowedParticularDiscounts = IfcAbstractObject.ReadStringCollectionFrom(input);
			this.PriceReductions = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
			this.PromotionText = IfcAbstractObject.ReadStringFrom(input);
		}

		public override IfcObject Clone(){
			IfcItemEntry clone = new IfcItemEntry();
			clone.SeqNr = this.SeqNr;
			clone.EntryId = this.EntryId;
			clone.IsVoidable = this.IsVoidable;
			clone.ItemId = this.ItemId;
			clone.ParentEntryId = this.ParentEntryId;
			clone.OriginatingItemId = this.OriginatingItemId;
			clone.ItemDescription = this.ItemDescription;
			clone.ItemQuantity = this.ItemQuantity;
			clone.ItemPrice = this.ItemPrice;
			clone.ItemAmount = this.ItemAmount;
			clone.OptionalAmountInfo = this.OptionalAmountInfo;
			clone.ReferencePricePerUnit = this.ReferencePricePerUnit;
			clone.ReferenceUnit = this.ReferenceUnit;
			clone.TaxDescription = this.TaxDescription;
			clone.SecurityWeightClass = this.SecurityWeightClass;
			clone.MinimumCustomerAge = this.MinimumCustomerAge;
			clone.HighRisk = this.HighRisk;
			clone.PriceOverrideAllowed = this.PriceOverrideAllowed;
			clone.AllowedParticularDiscounts = CloneList(this.AllowedParticularDiscounts);
			clone.PriceReductions = CloneListOfIfcObjects(this.PriceReductions);
			clone.PromotionText = this.PromotionText;
			return clone; 
		}
	}
}
