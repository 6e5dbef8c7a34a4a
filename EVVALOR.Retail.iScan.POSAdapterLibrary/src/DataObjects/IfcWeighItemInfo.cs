namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System;

	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


	/// <summary>
	/// Holds the item information needed for weighing an item.
	/// </summary>
	public class IfcWeighItemInfo : IfcAbstractObject
	{
		private String itemId;				// itemId.
		private String itemCode;			// item code
		private String codeType;			// item code type.
		private IfcMsrData msrData;			// mag stripe data.
		private String itemEntryMethod;		// Item Entry method keyed, ...
		private Int64 referencePricePerUnit;	// reference price per unit.

		/// <summary>
		/// Constructor.
		/// </summary>
		public IfcWeighItemInfo()
		{			
		}

		#region Properties

		/// <summary>
		/// GET: Returns the ItemId passed in by the POS Application.
		/// SET: Sets the Item identifier.
		/// </summary>
		public String ItemId
		{
			get { return itemId; }
			set { itemId = value; }
		}

		/// <summary>
		/// GET: Gets the Item code
		/// SET: Sets the item code.
		/// </summary>
		public String ItemCode
		{
			get { return itemCode; }
			set { itemCode = value; }
		}

		/// <summary>
		/// GET: Returns the CodeType of the Item Code
		/// SET: Sets the CodeType of the Item Code.
		/// </summary>
		public String CodeType 
		{
			get { return codeType; }
			set { codeType = value; }
		}

		/// <summary>
		/// GET: Returns the Mag Stripe Data
		/// SET: Sets the Mag Stripe Data
		/// </summary>
		public IfcMsrData MsrData
		{
			get { return msrData; }
			set { msrData = value; }
		}

		/// <summary>
		/// GET: Returns the Item EntryMethod.
		/// SET: Sets the Item EntryMethod.
		/// </summary>
		public String ItemEntryMethod 
		{
			get { return itemEntryMethod; }
			set { itemEntryMethod = value; }
		}

		/// <summary>
		/// GET: Returns the ReferencePricePerUnit 
		/// SET: Sets the reference price per unit.
		/// </summary>
		public long ReferencePricePerUnit
		{
			get { return referencePricePerUnit; }
			set { referencePricePerUnit = value; }
		}
		#endregion

		#region Base Implementation
		/// <summary>
		/// Appends object to output stream.
		/// </summary>
		/// <param name="output"></param>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.ItemId, output);
			IfcAbstractObject.AppendStringTo(this.ItemCode, output);
			IfcAbstractObject.AppendStringTo(this.CodeType, output);
			IfcAbstractObject.AppendIfcObjectTo(this.MsrData, output);
			IfcAbstractObject.AppendStringTo(this.ItemEntryMethod, output);
			IfcAbstractObject.AppendLongTo(this.ReferencePricePerUnit, output);
		}

        /// <summary>
        /// Initializes the object from the stream.
        /// </summary>
        /// <param name="input"></param>
        protected override void InitPropertiesFrom(DataInput input)
        {
            base.InitPropertiesFrom(input);
            this.ItemId = IfcAbstractObject.ReadStringFrom(input);
            this.ItemCode = IfcAbstractObject.ReadStringFrom(input);
            this.CodeType = IfcAbstractObject.ReadStringFrom(input);
            this.MsrData = (IfcMsrData)IfcAbstractObject.ReadIfcObjectFrom(input);
            this.ItemEntryMethod = IfcAbstractObject.ReadStringFrom(input);
            this.ReferencePricePerUnit = IfcAbstractObject.ReadLongFrom(input);
        }
	    #endregion

        #region Clone Implementation

        /// <summary>
        ///  Implementation of IFC OBJECT to clone an Object.
        /// </summary>
        /// <returns> Returns the IfcWeighItemInfo cloned object.</returns>
        public override IfcObject Clone()
	    {
			IfcWeighItemInfo o = new IfcWeighItemInfo();
		    o.ItemId = this.ItemId;
		    o.ItemCode = this.ItemCode;
		    o.CodeType = this.CodeType;
		    o.MsrData = (IfcMsrData)this.CloneIfcObject(this.MsrData);
		    o.ItemEntryMethod = this.ItemEntryMethod;
		    o.ReferencePricePerUnit = this.ReferencePricePerUnit;
		    return o;
	    }
        #endregion
	}
}
