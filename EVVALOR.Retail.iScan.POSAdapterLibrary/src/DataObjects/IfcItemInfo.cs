/*
 * Holds one sale line: how the item was identified and entered, quantity, weight, prices, flags
 * and any responses. It is serialized after the base object's data in a fixed order. MsrData goes
 * in as a nested object and Responses as a collection of objects. InitPropertiesFrom reads in
 * exactly that order. Clone copies plain values directly and copies the nested object and the
 * response list through the base class's clone helpers.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcItemInfo : IfcAbstractObject
    {
		private string itemId;
		private string itemCode;
		private string codeType;
		/// <summary>
		/// Written with AppendIfcObjectTo and read back with ReadIfcObjectFrom, so its own fields
		/// ride inside this item's data.
		/// </summary>
		private IfcMsrData msrData;
		private string itemEntryMethod;
		private int quantity;
		private int weight;
		/// <summary>
		/// ReferencePricePerUnit and FinalPrice are longs written with AppendLongTo. Quantity and
		/// Weight are ints written with AppendIntTo, and each side must use the same width.
		/// </summary>
		private long referencePricePerUnit;
		private long finalPrice;
		private bool forceUseOfFinalPrice;
		private bool salesReturn;
		/// <summary>
		/// Serialized as a collection of objects, not of strings, so its entries are handled by the
		/// object collection helpers.
		/// </summary>
		private IList responses;
		
		public IfcItemInfo()
		{}
		
		public string ItemId
		{
			get { return itemId; }
			set { this.itemId = value; }
		}
		
		public string ItemCode
		{
			get { return itemCode; }
			set { this.itemCode = value; }
		}
		
		public string CodeType
		{
			get { return codeType; }
			set { this.codeType = value; }
		}
		
		public IfcMsrData MsrData
		{
			get { return msrData; }
			set { this.msrData = value; }
		}
		
		public string ItemEntryMethod
		{
			get { return itemEntryMethod; }
			set { this.itemEntryMethod = value; }
		}
		
		public int Quantity
		{
			get { return quantity; }
			set { this.quantity = value;}
		}
		
		public int Weight
		{
			get { return weight; }
			set { this.weight = value; }
		}
		
		public long ReferencePricePerUnit
		{
			get { return referencePricePerUnit; }
			set { this.referencePricePerUnit = value; }
		}
		
		public long FinalPrice
		{
			get { return finalPrice; }
			set { this.finalPrice = value; }
		}
		
		public bool ForceUseOfFinalPrice
		{
			get { return forceUseOfFinalPrice; }
			set { this.forceUseOfFinalPrice = value; }
		}
		
		public bool SalesReturn
		{
			get { return salesReturn; }
			set { this.salesReturn = value; }
		}
		
		public IList Responses
		{
			get { return responses; }
			set { this.responses = value; }
		}

		/// <summary>
		/// The order of these calls is the wire layout and must match InitPropertiesFrom line for
		/// line. For example, after CodeType the reader expects a nested object, then a string,
		/// then two ints.
		/// </summary>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			AppendStringTo(ItemId, output);
			AppendStringTo(ItemCode, output);			
			AppendStringTo(CodeType, output);			
			AppendIfcObjectTo(MsrData, output);			
			AppendStringTo(ItemEntryMethod, output);			
			AppendIntTo(Quantity, output);			
			AppendIntTo(Weight, output);			
			AppendLongTo(ReferencePricePerUnit, output);			
			AppendLongTo(FinalPrice, output);			
			AppendBoolTo(ForceUseOfFinalPrice, output);			
			AppendBoolTo(SalesReturn, output);			
			AppendIfcObjectCollectionTo(Responses, output);			
		}

		protected override void InitPropertiesFrom(DataInput input)
		{
            base.InitPropertiesFrom(input);
			ItemId = ReadStringFrom(input);
            ItemCode = ReadStringFrom(input);
            CodeType = ReadStringFrom(input);
            // The cast passes a null through unchanged. It throws InvalidCastException if the
            // object read at this position is not an IfcMsrData.
            MsrData = (IfcMsrData) ReadIfcObjectFrom(input);
            ItemEntryMethod = ReadStringFrom(input);
            Quantity = ReadIntFrom(input);
            Weight = ReadIntFrom(input);
            ReferencePricePerUnit = ReadLongFrom(input);
            FinalPrice = ReadLongFrom(input);
            ForceUseOfFinalPrice = ReadBoolFrom(input);
            SalesReturn = ReadBoolFrom(input);
            Responses = ReadIfcObjectCollectionFrom(input);
		}
		
		/// <summary>
		/// MsrData and Responses go through CloneIfcObject and CloneListOfIfcObjects instead of
		/// being assigned directly. All other fields are assigned as they are.
		/// </summary>
		public override IfcObject Clone()
		{
            IfcItemInfo r = new IfcItemInfo();
		    r.ItemId = this.ItemId;
			r.ItemCode = this.ItemCode;
			r.CodeType = this.CodeType;
			r.MsrData = (IfcMsrData) CloneIfcObject(this.MsrData);
			r.ItemEntryMethod = this.ItemEntryMethod;
			r.Quantity = this.Quantity;
			r.Weight = this.Weight;
			r.ReferencePricePerUnit = this.ReferencePricePerUnit;
			r.FinalPrice = this.FinalPrice;
			r.ForceUseOfFinalPrice = this.ForceUseOfFinalPrice;
			r.SalesReturn = this.SalesReturn;
			r.Responses = CloneListOfIfcObjects(this.Responses);
            return r;
		}
	}
}
