/*
 * Carries the item data for a price computation and moves it through the data stream.
 * AppendPropertiesTo writes the base properties and then the nine fields in a fixed order.
 * InitPropertiesFrom reads them back in that same order, so a field added or moved in one must be
 * matched in the other, or every later value lands in the wrong property. Clone builds a new
 * instance, copying strings and numbers directly and passing MsrData and Responses through the
 * clone helpers.
 */
using System.Collections;
using System.Collections.Generic;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	public class IfcComputePriceInfo : IfcAbstractObject
	{
		private string itemId;
		private string itemCode;
		private string codeType;
		private IfcMsrData msrData;
		private string itemEntryMethod;
		private int quantity;
		private int weight;
		private long referencePricePerUnit;
		/// <summary>
		/// Non-generic list of response objects; it is written and read as one object collection,
		/// after all the other fields.
		/// </summary>
		private IList responses;
		
		public IfcComputePriceInfo()
		{
		}
		public string ItemId
		{
			get { return this.itemId; }
			set { this.itemId = value; }
		}
		
		public string ItemCode
		{
			get { return this.itemCode; }
			set { this.itemCode = value; }
		}
		
		public string CodeType
		{
			get { return this.codeType; }
			set { this.codeType = value; }
		}
		
		public IfcMsrData MsrData
		{
			get { return this.msrData; }
			set { this.msrData = value; }
		}
		
		public string ItemEntryMethod
		{
			get { return this.itemEntryMethod; }
			set { this.itemEntryMethod = value; }
		}
		
		public int Quantity
		{
			get { return this.quantity; }
			set { this.quantity = value; }
		}
		
		public int Weight
		{
			get { return this.weight; }
			set { this.weight = value; }
		}
		
		public long ReferencePricePerUnit
		{
			get { return this.referencePricePerUnit; }
			set { this.referencePricePerUnit = value; }
		}
		
		public IList Responses
		{
			get { return this.responses; }
			set { this.responses = value; }
		}
		
		protected override void AppendPropertiesTo( DataOutput output)
		{
			// Base properties go first, and InitPropertiesFrom also reads the base first, which
			// keeps both sides of the stream aligned.
			base.AppendPropertiesTo(output);
			AppendStringTo(ItemId, output);
			AppendStringTo(ItemCode, output);
			AppendStringTo(CodeType, output);
			AppendIfcObjectTo(MsrData, output);
			AppendStringTo(ItemEntryMethod, output);
			AppendIntTo(Quantity, output);
			AppendIntTo(Weight, output);
			AppendLongTo(ReferencePricePerUnit, output);
			AppendIfcObjectCollectionTo(Responses, output);
		}
		
		protected override void InitPropertiesFrom( DataInput input)
		{
			base.InitPropertiesFrom(input);
			ItemId = ReadStringFrom(input);
			ItemCode = ReadStringFrom(input);
			CodeType = ReadStringFrom(input);
			// A non-null object of another type makes this cast throw InvalidCastException; a null
			// read stays null.
			MsrData = (IfcMsrData)IfcAbstractObject.ReadIfcObjectFrom(input);
			ItemEntryMethod = ReadStringFrom(input);
			Quantity = ReadIntFrom(input);
			Weight = ReadIntFrom(input);
			ReferencePricePerUnit = ReadLongFrom(input);
			Responses = ReadIfcObjectCollectionFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcComputePriceInfo clone = new IfcComputePriceInfo();
			clone.ItemId = ItemId;
			clone.ItemCode = ItemCode;
			clone.CodeType = CodeType;
			clone.MsrData = (IfcMsrData)CloneIfcObject(MsrData);
			clone.ItemEntryMethod = ItemEntryMethod;
			clone.Quantity = Quantity;
			clone.Weight = Weight;
			clone.ReferencePricePerUnit = ReferencePricePerUnit;
			clone.Responses = CloneListOfIfcObjects(Responses);
			return clone;
		}
	}
}
