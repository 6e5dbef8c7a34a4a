/*
 * Carries a large set of item attributes (identifiers, text, quantity, prices, security-weight
 * data, age limits, flags and three object lists) and moves them to and from the library's stream
 * format. AppendPropertiesTo writes the base properties first and then each attribute in one fixed
 * sequence. InitPropertiesFrom reads the base properties and then the same sequence back through
 * the property setters. Nothing tags the fields in the stream, so the two methods must keep
 * identical order and types, or every later field is read as the wrong value. Clone builds a fresh
 * instance and copies each attribute, sending the three lists through CloneListOfIfcObjects.
 */
using System.Collections;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// All state lives in private fields behind plain get/set properties with no validation. Any
    /// value, including null strings and null lists, is accepted and later passed to the serializer
    /// as is.
    /// </summary>
    public class IfcItemDetails : Abstracts.IfcAbstractObject
    {
        /// <summary>
        /// Named values meant for SecurityWeightClass. The property setter does not compare against
        /// them, so any string set there is stored and serialized unchanged.
        /// </summary>
        public const string SECURITYCLASS_NONWEIGHED = "nonweighed";
        public const string SECURITYCLASS_LIGHT      = "light";
        public const string SECURITYCLASS_VARIABLE   = "variable";
        
        private string itemId;
        private string itemDescription;
        /// <summary>
        /// Quantity is an int while the price fields are long. The serialized widths follow these
        /// types through AppendIntTo and AppendLongTo, so changing a field's type also changes the
        /// stream layout.
        /// </summary>
        private int itemQuantity;
        private long itemPrice;
        /// <summary>
        /// Unlike itemPrice, the amount and the optional amount info are kept as text and written
        /// with AppendStringTo.
        /// </summary>
        private string itemAmount;
        private string optionalAmountInfo;
        private long referencePricePerUnit;
        private string referenceUnit;
        private string securityWeightClass;
        private int securityWeight;
        /// <summary>
        /// Stored as an int and written with AppendIntTo right after SecurityWeight. The class
        /// itself never combines the two values.
        /// </summary>
        private int securityWeightTolerancePermille;
        private string taxDescription;
        private int minimumCustomerAge;
        private int minimumEmployeeAge;
        private bool highRisk;
        /// <summary>
        /// The three IList fields are untyped. They are written with AppendIfcObjectCollectionTo
        /// and copied with CloneListOfIfcObjects, so their elements must be of a kind those helpers
        /// accept.
        /// </summary>
        private IList licenseSalesRestrictions;
        private IList itemSalesProhibPeriods;
        private int tareWeight;
        /// <summary>
        /// The seven flags from WeighingRequired to PriceOverrideAllowed are each written with
        /// AppendBoolTo in declaration order. The class does not check them against one another, so
        /// a combination such as QuantityEntryRequired together with QuantityDisallowed is stored
        /// exactly as given.
        /// </summary>
        private bool weighingRequired;
        private bool dimensionsInputRequired;
        private bool priceVerifyRequired;
        private bool priceEntryRequired;
        private bool quantityEntryRequired;
        private bool quantityDisallowed;
        private bool priceOverrideAllowed;
        /// <summary>
        /// The minimum and maximum per-unit reference prices are stored independently, and no check
        /// keeps the minimum at or below the maximum.
        /// </summary>
        private long minReferencePricePerUnit;
        private long maxReferencePricePerUnit;
        /// <summary>
        /// NotForSale and NotForScoSale are separate flags; setting one does not change the other.
        /// </summary>
        private bool notForSale;
        private bool notForScoSale;
        private bool pharmacyItem;
        private string promotionText;
        private IList dataInputs;
    
        /// <summary>
        /// Leaves every field at its default until the setters or InitPropertiesFrom fill them:
        /// strings and lists null, numbers zero and flags false.
        /// </summary>
        public IfcItemDetails()
        {
        }
    
        public string ItemId
        {
            get { return itemId; }
            set { this.itemId = value; }
        }
    
        public string ItemDescription
        {
            get { return itemDescription; }
            set { this.itemDescription = value; }
        }
    
        public int ItemQuantity
        {
            get { return itemQuantity; }
            set { this.itemQuantity = value; }
        }
    
        public long ItemPrice
        {
            get { return itemPrice; }
            set { this.itemPrice = value; }
        }
    
        public string ItemAmount
        {
            get { return itemAmount; }
            set { this.itemAmount = value; }
        }
    
        public string OptionalAmountInfo
        {
            get { return optionalAmountInfo; }
            set { this.optionalAmountInfo = value; }
        }
    
        public long ReferencePricePerUnit
        {
            get { return referencePricePerUnit; }
            set { this.referencePricePerUnit = value; }
        }
    
        public string ReferenceUnit
        {
            get { return referenceUnit; }
            set { this.referenceUnit = value; }
        }
    
        public string SecurityWeightClass
        {
            get { return securityWeightClass; }
            set { this.securityWeightClass = value; }
        }
    
        public int SecurityWeight
        {
            get { return securityWeight; }
            set { this.securityWeight = value; }
        }
    
        public int SecurityWeightTolerancePermille
        {
            get { return securityWeightTolerancePermille; }
            set { this.securityWeightTolerancePermille = value; }
        }
    
        public string TaxDescription
        {
            get { return taxDescription; }
            set { this.taxDescription = value; }
        }
    
        public int MinimumCustomerAge
        {
            get { return minimumCustomerAge; }
            set { this.minimumCustomerAge = value; }
        }
    
        public int MinimumEmployeeAge
        {
            get { return minimumEmployeeAge; }
            set { this.minimumEmployeeAge = value; }
        }
    
        public bool HighRisk
        {
            get { return highRisk; }
            set { this.highRisk = value; }
        }
    
        public IList LicenseSalesRestrictions
        {
            get { return licenseSalesRestrictions; }
            set { this.licenseSalesRestrictions = value; }
        }
    
        public IList ItemSalesProhibPeriods
        {
            get { return itemSalesProhibPeriods; }
            set { this.itemSalesProhibPeriods = value; }
        }
    
        public int TareWeight
        {
            get { return tareWeight; }
            set { this.tareWeight = value; }
        }
    
        public bool WeighingRequired
        {
            get { return weighingRequired; }
            set { this.weighingRequired = value; }
        }
    
        public bool DimensionsInputRequired
        {
            get { return dimensionsInputRequired; }
            set { this.dimensionsInputRequired = value; }
        }
    
        public bool PriceVerifyRequired
        {
            get { return priceVerifyRequired; }
            set { this.priceVerifyRequired = value; }
        }
    
        public bool PriceEntryRequired
        {
            get { return priceEntryRequired; }
            set { this.priceEntryRequired = value; }
        }
    
        public bool QuantityEntryRequired
        {
            get { return quantityEntryRequired; }
            set { this.quantityEntryRequired = value; }
        }
    
        public bool QuantityDisallowed
        {
            get { return quantityDisallowed; }
            set { this.quantityDisallowed = value; }
        }
    
        public bool PriceOverrideAllowed
        {
            get { return priceOverrideAllowed; }
            set { this.priceOverrideAllowed = value; }
        }
    
        public long MinReferencePricePerUnit
        {
            get { return minReferencePricePerUnit; }
            set { this.minReferencePricePerUnit = value; }
        }
    
        public long MaxReferencePricePerUnit
        {
            get { return maxReferencePricePerUnit; }
            set { this.maxReferencePricePerUnit = value; }
        }
    
        public bool NotForSale
        {
            get { return notForSale; }
            set { this.notForSale = value; }
        }
    
        public bool NotForScoSale
        {
            get { return notForScoSale; }
            set { this.notForScoSale = value; }
        }
    
        public bool PharmacyItem
        {
            get { return pharmacyItem; }
            set { this.pharmacyItem = value; }
        }
    
        public string PromotionText
        {
            get { return promotionText; }
            set { this.promotionText = value; }
        }
    
        public IList DataInputs
        {
            get { return dataInputs; }
            set { this.dataInputs = value; }
        }
        
        /// <summary>
        /// Writes the base class's properties before this class's own, matching InitPropertiesFrom,
        /// which reads the base part first.
        /// </summary>
        protected override void AppendPropertiesTo(DataOutput output)
        {
            base.AppendPropertiesTo(output);
            // From here the sequence is the stream layout. For example, the reader expects
            // ItemQuantity as an int right after the two strings ItemId and ItemDescription.
            // Inserting, removing or moving any line here needs the same change in
            // InitPropertiesFrom.
            AppendStringTo(ItemId, output);
            AppendStringTo(ItemDescription, output);
            AppendIntTo(ItemQuantity, output);
            AppendLongTo(ItemPrice, output);
            AppendStringTo(ItemAmount, output);
            AppendStringTo(OptionalAmountInfo, output);
            AppendLongTo(ReferencePricePerUnit, output);
            AppendStringTo(ReferenceUnit, output);
            AppendStringTo(SecurityWeightClass, output);
            AppendIntTo(SecurityWeight, output);
            AppendIntTo(SecurityWeightTolerancePermille, output);
            AppendStringTo(TaxDescription, output);
            AppendIntTo(MinimumCustomerAge, output);
            AppendIntTo(MinimumEmployeeAge, output);
            AppendBoolTo(HighRisk, output);
            // Both lists are written whole through AppendIfcObjectCollectionTo, between HighRisk
            // and TareWeight. Their exact encoding comes from that helper.
            AppendIfcObjectCollectionTo(LicenseSalesRestrictions, output);
            AppendIfcObjectCollectionTo(ItemSalesProhibPeriods, output);
            AppendIntTo(TareWeight, output);
            AppendBoolTo(WeighingRequired, output);
            AppendBoolTo(DimensionsInputRequired, output);
            AppendBoolTo(PriceVerifyRequired, output);
            AppendBoolTo(PriceEntryRequired, output);
            AppendBoolTo(QuantityEntryRequired, output);
            AppendBoolTo(QuantityDisallowed, output);
            AppendBoolTo(PriceOverrideAllowed, output);
            AppendLongTo(MinReferencePricePerUnit, output);
            AppendLongTo(MaxReferencePricePerUnit, output);
            AppendBoolTo(NotForSale, output);
            AppendBoolTo(NotForScoSale, output);
            AppendBoolTo(PharmacyItem, output);
            AppendStringTo(PromotionText, output);
            // DataInputs is the last value written, so any attribute added at the end must also be
            // read after DataInputs in InitPropertiesFrom.
            AppendIfcObjectCollectionTo(DataInputs, output);
        }
    
        /// <summary>
        /// Assigns each attribute through its property setter in exactly the order
        /// AppendPropertiesTo wrote them. A stream with a different order or field list misreads
        /// every field after the first mismatch. Lists are replaced with whatever
        /// ReadIfcObjectCollectionFrom returns, not merged into existing ones.
        /// </summary>
        protected override void InitPropertiesFrom(DataInput input)
        {
            // Must run first because AppendPropertiesTo put the base properties at the start of
            // the stream.
            base.InitPropertiesFrom(input);
            ItemId = ReadStringFrom(input);
            ItemDescription = ReadStringFrom(input);
            ItemQuantity = ReadIntFrom(input);
            ItemPrice = ReadLongFrom(input);
            ItemAmount = ReadStringFrom(input);
            OptionalAmountInfo = ReadStringFrom(input);
            ReferencePricePerUnit = ReadLongFrom(input);
            ReferenceUnit = ReadStringFrom(input);
            SecurityWeightClass = ReadStringFrom(input);
            SecurityWeight = ReadIntFrom(input);
            SecurityWeightTolerancePermille = ReadIntFrom(input);
            TaxDescription = ReadStringFrom(input);
            MinimumCustomerAge = ReadIntFrom(input);
            MinimumEmployeeAge = ReadIntFrom(input);
            HighRisk = ReadBoolFrom(input);
            LicenseSalesRestrictions = ReadIfcObjectCollectionFrom(input);
            ItemSalesProhibPeriods = ReadIfcObjectCollectionFrom(input);
            TareWeight = ReadIntFrom(input);
            WeighingRequired = ReadBoolFrom(input);
            DimensionsInputRequired = ReadBoolFrom(input);
            PriceVerifyRequired = ReadBoolFrom(input);
            PriceEntryRequired = ReadBoolFrom(input);
            QuantityEntryRequired = ReadBoolFrom(input);
            QuantityDisallowed = ReadBoolFrom(input);
            PriceOverrideAllowed = ReadBoolFrom(input);
            MinReferencePricePerUnit = ReadLongFrom(input);
            MaxReferencePricePerUnit = ReadLongFrom(input);
            NotForSale = ReadBoolFrom(input);
            NotForScoSale = ReadBoolFrom(input);
            PharmacyItem = ReadBoolFrom(input);
            PromotionText = ReadStringFrom(input);
            // Read last, mirroring its position as the final value written.
            DataInputs = ReadIfcObjectCollectionFrom(input);
        }

        /// <summary>
        /// Creates a new IfcItemDetails and copies each attribute by assignment. Strings are
        /// immutable, so sharing them between the two objects is fine. The three lists are passed
        /// through CloneListOfIfcObjects rather than assigned directly.
        /// </summary>
        public override Abstracts.IfcObject Clone()
        {
            IfcItemDetails to = new IfcItemDetails();
            to.ItemId = ItemId;
            to.ItemDescription = ItemDescription;
            to.ItemQuantity = ItemQuantity;
            to.ItemPrice = ItemPrice;
            to.ItemAmount = ItemAmount;
            to.OptionalAmountInfo = OptionalAmountInfo;
            to.ReferencePricePerUnit = ReferencePricePerUnit;
            to.ReferenceUnit = ReferenceUnit;
            to.SecurityWeightClass = SecurityWeightClass;
            to.SecurityWeight = SecurityWeight;
            to.SecurityWeightTolerancePermille = SecurityWeightTolerancePermille;
            to.TaxDescription = TaxDescription;
            to.MinimumCustomerAge = MinimumCustomerAge;
            to.MinimumEmployeeAge = MinimumEmployeeAge;
            to.HighRisk = HighRisk;
            to.LicenseSalesRestrictions = CloneListOfIfcObjects(LicenseSalesRestrictions);
            to.ItemSalesProhibPeriods = CloneListOfIfcObjects(ItemSalesProhibPeriods);
            to.TareWeight = TareWeight;
            to.WeighingRequired = WeighingRequired;
            to.DimensionsInputRequired = DimensionsInputRequired;
            to.PriceVerifyRequired = PriceVerifyRequired;
            to.PriceEntryRequired = PriceEntryRequired;
            to.QuantityEntryRequired = QuantityEntryRequired;
            to.QuantityDisallowed = QuantityDisallowed;
            to.PriceOverrideAllowed = PriceOverrideAllowed;
            to.MinReferencePricePerUnit = MinReferencePricePerUnit;
            to.MaxReferencePricePerUnit = MaxReferencePricePerUnit;
            to.NotForSale = NotForSale;
            to.NotForScoSale = NotForScoSale;
            to.PharmacyItem = PharmacyItem;
            to.PromotionText = PromotionText;
            to.DataInputs = CloneListOfIfcObjects(DataInputs);
            return to;
        }
    }
}
