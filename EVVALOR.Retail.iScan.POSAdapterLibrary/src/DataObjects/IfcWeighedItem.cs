using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	/// <summary>
	/// Implementation of data object IfcWeighedItem.
	/// </summary>
	/// Represents an item that has just been weighed, such as produce.
	public class IfcWeighedItem : IfcAbstractObject
	{
		#region Variable Graph Nodes
		private string itemId;
		private long finalPrice;
		private long referencePricePerUnit;
		private int weight;
		private int tareWeight;
		private string description;
		private string checkValue;
		#endregion

		/// <summary>
		/// Constructs a new instance of the class with no data.
		/// </summary>
		public IfcWeighedItem() {}

		/// <summary>
		/// childComponents itemId
		/// </summary>
		public string ItemId 
		{
			get {return itemId;}
			set {itemId = value;}
		}

		/// <summary>
		/// childComponents finalPrice
		/// Indicates the final price that was paid for a weighed item.
		/// </summary>
		public long FinalPrice 
		{
			get {return finalPrice;}
			set {finalPrice = value;}
		}

		/// <summary>
		/// childComponents referencePricePerUnit
		/// Indicates the indicated reference price per unit that
		/// was indicated for a weighed item.
		/// </summary>
		public long ReferencePricePerUnit 
		{
			get {return referencePricePerUnit;}
			set {referencePricePerUnit = value;}
		}

		/// <summary>
		/// childComponents weight
		/// </summary>
		public int Weight 
		{
			get {return weight;}
			set {weight = value;}
		}

		/// <summary>
		/// childComponents tareWeight
		/// Indicates the tare weight of the weighed item.
		/// </summary>
		public int TareWeight 
		{
			get {return tareWeight;}
			set {tareWeight = value;}
		}

		/// <summary>
		/// childComponents description
		/// </summary>
		public string Description 
		{
			get {return description;}
			set {description = value;}
		}

		/// <summary>
		/// childComponents checkValue
		/// The check value of the weighed item representation in the
		/// barcode (indicates the barcode result if applicable).
		/// </summary>
		public string CheckValue 
		{
			get {return checkValue;}
			set {checkValue = value;}
		}

		/// <summary>
		/// Appends all properties of this IfcObject object to the given data output.
		/// </summary>
		/// <param name="output">
		/// The data output to append this IfcObject object to.
		/// </param>
		protected override void AppendPropertiesTo(DataOutput output) 
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(ItemId, output);
			IfcAbstractObject.AppendLongTo(FinalPrice, output);
			IfcAbstractObject.AppendLongTo(ReferencePricePerUnit, output);
			IfcAbstractObject.AppendIntTo(Weight, output);
			IfcAbstractObject.AppendIntTo(TareWeight, output);
			IfcAbstractObject.AppendStringTo(Description, output);
			IfcAbstractObject.AppendStringTo(CheckValue, output);
		}

		/// <summary>
		/// Initializes all REST access properties of this IfcObject object from the given
		/// data input (with respect to the correct order if the data input).
		/// </summary>
		/// <param name="input">
		/// The data input to retrieve IfcObject properties from.
		/// </param>
		protected override void InitPropertiesFrom(DataInput input) 
		{
			base.InitPropertiesFrom(input);
			ItemId = IfcAbstractObject.ReadStringFrom(input);
			FinalPrice = IfcAbstractObject.ReadLongFrom(input);
			ReferencePricePerUnit = IfcAbstractObject.ReadLongFrom(input);
			Weight = IfcAbstractObject.ReadIntFrom(input);
			TareWeight = IfcAbstractObject.ReadIntFrom(input);
			Description = IfcAbstractObject.ReadStringFrom(input);
			CheckValue = IfcAbstractObject.ReadStringFrom(input);
		}

		/// <summary>
		/// Simple implementation of the object Clone() method.
		/// </summary>
		/// <returns>
		/// The new object clone.
		/// </returns>
		public override IfcObject Clone() 
		{
			// Create the new object clone instance.
			IfcWeighedItem clone			= new IfcWeighedItem();
			clone.ItemId					= ItemId;
			clone.FinalPrice				= FinalPrice;
			clone.ReferencePricePerUnit		= ReferencePricePerUnit;
			clone.Weight					= Weight;
			clone.TareWeight				= TareWeight;
			clone.Description				= Description;
			clone.CheckValue				= CheckValue;
			// Return the completed new object clone.
			return clone;
		}



	} // End of class
}
