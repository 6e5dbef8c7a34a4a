namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


	/// <summary>
	/// Represent a line fragment component.
	/// </summary>
	public class IfcLineFragment: IfcAbstractObject
	{
		public const string FORMAT_BOLD = "bold";
		public const string FORMAT_ITALIC = "italic";
		public const string FORMAT_BOLDITALIC = "bolditalic";

		public IfcLineFragment ()
		{
		}

		#region Properties
		private String formatId;		// MUST BE ONE OF theFORMAT_* constants.
		private String contents;
    
		/// <summary>
		/// GET: Returns the string format id.
		/// SET: Sets the string format id.
		/// </summary>
		public String FormatId 
		{ 
			get { return formatId; } 
			set { formatId = value; }
		}
    
		/// <summary>
		/// GET: Returns the formatted text string.
		/// SET: Sets the formatted text string.
		/// </summary>
		public String Contents 
		{ 
			get { return contents; } 
			set { contents = value; }
		}
		#endregion

		#region base implementation
    
		/// <summary>
		/// Appends object to output stream.
		/// </summary>
		/// <param name="output"></param>
		protected override void AppendPropertiesTo(DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.FormatId, output);
			IfcAbstractObject.AppendStringTo(this.Contents, output);
		}

		/// <summary>
		/// Initialize object from input stream.
		/// </summary>
		/// <param name="input"></param>
		protected override void InitPropertiesFrom(DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.FormatId = IfcAbstractObject.ReadStringFrom(input);
			this.Contents = IfcAbstractObject.ReadStringFrom(input);
		}
		#endregion

		#region Clone Implementation
    
		/// <summary>
		/// Cloning support.
		/// </summary>
		/// <returns></returns>
		public override IfcObject Clone()
		{
			IfcLineFragment o = new IfcLineFragment();
			o.FormatId = this.FormatId;
			o.Contents = this.Contents;
			return o;
		}
		#endregion

	}
}
