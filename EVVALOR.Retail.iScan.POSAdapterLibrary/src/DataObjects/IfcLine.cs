namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System.Collections;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


	/// <summary>
	/// Holds a sequence of fragments that make up a line.
	/// </summary>
	public class IfcLine : IfcAbstractObject
	{
		IList fragments;

		/// <summary>
		/// Constructor.
		/// </summary>
		public IfcLine()
		{
		}


		#region Properties
    
		/// <summary>
		/// GET: Accesses elements of the collection as IfcLineFragments.
		/// SET: Sets fragments of the collection.
		/// </summary>
		public IList Fragments 
		{ 
			get { return fragments; } 
			set { fragments = value; }
		}
		#endregion
		#region base implementation
    
		/// <summary>
		/// Adds properties to output stream.
		/// </summary>
		/// <param name="output"></param>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(Fragments, output);
		}
		/// <summary>
		/// Initialize object from input stream.
		/// </summary>
		/// <param name="input"></param>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.Fragments = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
		}
		#endregion
		#region clone Implementation
    
		/// <summary>
		/// Cloning support.
		/// </summary>
		/// <returns></returns>
		public override IfcObject Clone()
		{
			IfcLine o = new IfcLine();
			o.Fragments = this.CloneListOfIfcObjects(this.Fragments);
			return o;
		}
		#endregion
	}
}
