namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System;
	using System.Collections;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

	/// <summary>
	/// Holds a particular discount with its parameters.
	/// </summary>
	public class IfcParticularDiscountInfo: IfcAbstractObject
	{
		private String entryId;				// id of the entry the discount applies to.
		private String particularDiscountId;	// id of the particular discount.
		private IList parameters;				// List of string parameters of the discount.

		/// <summary>
		/// Constructor.
		/// </summary>
		public IfcParticularDiscountInfo ()
		{
		}

		#region Properties
		/// <summary>
		/// GET: Returns the entry id.
		/// Set: Sets the entry id.
		/// </summary>
		public String EntryId
		{
			get { return entryId; }
			set { entryId = value; }
		}

		/// <summary>
		/// GET: Returns the particular discount id.
		/// SET: Sets the particular discount id.
		/// </summary>
		public String ParticularDiscountId
		{
			get { return particularDiscountId; }
			set { particularDiscountId = value; }
		}

		/// <summary>
		/// GET: Returns the discount parameters.
		/// SET: Sets the discount parameters.
		/// </summary>
		public IList Parameters
		{
			get { return parameters; }
			set { parameters = value; }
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
			IfcAbstractObject.AppendStringTo(this.EntryId, output);
			IfcAbstractObject.AppendStringTo(this.ParticularDiscountId, output);
			IfcAbstractObject.AppendStringCollectionTo(this.Parameters, output);
		}

		/// <summary>
		/// Initializes the object from the stream.
		/// </summary>
		/// <param name="input"></param>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			EntryId = IfcAbstractObject.ReadStringFrom(input);
			ParticularDiscountId = IfcAbstractObject.ReadStringFrom(input);
			Parameters = IfcAbstractObject.ReadStringCollectionFrom(input);
		}
	
		#endregion

		#region Clone Implementation

		/// <summary>
		/// Implementation of cloning for this type.
		/// </summary>
		/// <returns></returns>
		public override IfcObject Clone()
		{
			IfcParticularDiscountInfo o = new IfcParticularDiscountInfo();
			o.EntryId = this.EntryId;
			o.ParticularDiscountId = this.ParticularDiscountId;
			o.Parameters = this.CloneList(this.Parameters);
			return o;
		}
		#endregion
	}
}
