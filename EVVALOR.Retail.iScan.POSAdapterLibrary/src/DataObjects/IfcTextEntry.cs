/*
 * Holds one text message with a sequence number and a position string. The POSITION_ constants
 * list string values for Position, but the setter accepts any string and serialization writes
 * whatever is stored. After the base properties the layout is an int, a nested object and a
 * string, read back in the same order.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcTextEntry: IfcAbstractObject
	{
		/// <summary>The String value <code>header</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_HEADER = "header";
		
		/// <summary>The String value <code>footer</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_FOOTER = "footer";
		
		/// <summary>The String value <code>items</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_ITEMS = "items";
		
		/// <summary>The String value <code>reductions</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_PRICEREDUCTIONS = "reductions";
		
		/// <summary>The String value <code>taxes</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_TAXES = "taxes";
		
		/// <summary>The String value <code>tenders</code>. </summary>
		/// <remarks>Generated</remarks>
		public const string POSITION_TENDERS = "tenders";
		
		private int seqNr;
		private IfcMessage message;
		/// <summary>
		/// Position is raw text and nothing here checks it against the POSITION_ constants; setting
		/// "Items", for example, would be written as "Items" and would not equal POSITION_ITEMS
		/// under an ordinal comparison.
		/// </summary>
		private string position;
		
		public IfcTextEntry(): base()
		{
		}
		
		public int SeqNr
		{
			get
			{
				return this.seqNr;
			}
			set
			{
				this.seqNr = value;
			}
		}
		
		public IfcMessage Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}
		
		public string Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIntTo(this.SeqNr, output);
			IfcAbstractObject.AppendIfcObjectTo(this.Message, output);
			IfcAbstractObject.AppendStringTo(this.Position, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.SeqNr = IfcAbstractObject.ReadIntFrom(input);
			this.Message = ((IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.Position = IfcAbstractObject.ReadStringFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcTextEntry that;
			that = new IfcTextEntry();
			that.SeqNr = this.SeqNr;
			// Only Message needs CloneIfcObject; SeqNr and Position are copied by assignment.
			that.Message = ((IfcMessage) CloneIfcObject(this.Message));
			that.Position = this.Position;
			return that;
		}
	}
}
