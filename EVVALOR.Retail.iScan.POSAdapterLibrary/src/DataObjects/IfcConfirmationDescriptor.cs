/*
 * Groups an id, a statistics reference, a message, a list of confirmation option objects and a
 * default option string. AppendPropertiesTo writes the base properties first and then these five
 * fields in declaration order, and InitPropertiesFrom reads them back in that same order, so the
 * two methods form one layout and must change together. Clone assigns the strings directly and
 * passes the nested message and the options list through the base-class clone helpers.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using System.Collections;
	
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcConfirmationDescriptor: IfcAbstractObject
	{
		private string id;
		private string statisticsRef;
		private IfcMessage message;
		/// <summary>
		/// Unlike the string list in IfcBlanketDiscountInfo, this list holds IfcObject instances,
		/// so it uses the object-collection helpers for writing, reading and cloning.
		/// </summary>
		private IList confirmationOptions;
		private string defaultConfirmationOption;
		
		public IfcConfirmationDescriptor(): base()
		{
		}
		
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		
		public string StatisticsRef
		{
			get
			{
				return this.statisticsRef;
			}
			set
			{
				this.statisticsRef = value;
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
		
		public IList ConfirmationOptions
		{
			get
			{
				return this.confirmationOptions;
			}
			set
			{
				this.confirmationOptions = value;
			}
		}
		
		public string DefaultConfirmationOption
		{
			get
			{
				return this.defaultConfirmationOption;
			}
			set
			{
				this.defaultConfirmationOption = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendStringTo(this.Id, output);
			IfcAbstractObject.AppendStringTo(this.StatisticsRef, output);
			IfcAbstractObject.AppendIfcObjectTo(this.Message, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(this.ConfirmationOptions, output);
			// DefaultConfirmationOption comes last, after the options list; moving it in only one
			// of the two methods would make the reader take the wrong bytes for every field from
			// there on.
			IfcAbstractObject.AppendStringTo(this.DefaultConfirmationOption, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			this.Id = IfcAbstractObject.ReadStringFrom(input);
			this.StatisticsRef = IfcAbstractObject.ReadStringFrom(input);
			// The reader returns a plain IfcObject; the cast leaves a null result as null, but
			// throws InvalidCastException if the stream holds some other object type.
			this.Message = ((IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.ConfirmationOptions = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
			this.DefaultConfirmationOption = IfcAbstractObject.ReadStringFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcConfirmationDescriptor that;
			that = new IfcConfirmationDescriptor();
			that.Id = this.Id;
			that.StatisticsRef = this.StatisticsRef;
			that.Message = ((IfcMessage) CloneIfcObject(this.Message));
			that.ConfirmationOptions = CloneListOfIfcObjects(this.ConfirmationOptions);
			that.DefaultConfirmationOption = this.DefaultConfirmationOption;
			return that;
		}
	}
}
