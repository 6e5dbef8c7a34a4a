/*
 * Holds two IfcMessage objects, CustomerInfo and AttendantInfo, together with an Urgent flag.
 * After the base properties they are written as two nested objects and then a bool, and read back
 * in that order; Clone passes each message through CloneIfcObject and copies the flag.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
	using StreamIO = EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using IfcAbstractObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcAbstractObject;
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	
	public class IfcErrorDetails: IfcAbstractObject
	{
		private IfcMessage customerInfo;
		private IfcMessage attendantInfo;
		private bool urgent;
		
		public IfcErrorDetails(): base()
		{
		}
		
		public IfcMessage CustomerInfo
		{
			get
			{
				return this.customerInfo;
			}
			set
			{
				this.customerInfo = value;
			}
		}
		
		public IfcMessage AttendantInfo
		{
			get
			{
				return this.attendantInfo;
			}
			set
			{
				this.attendantInfo = value;
			}
		}
		
		public bool Urgent
		{
			get
			{
				return this.urgent;
			}
			set
			{
				this.urgent = value;
			}
		}
		
		protected override void AppendPropertiesTo(StreamIO.DataOutput output)
		{
			base.AppendPropertiesTo(output);
			IfcAbstractObject.AppendIfcObjectTo(this.CustomerInfo, output);
			IfcAbstractObject.AppendIfcObjectTo(this.AttendantInfo, output);
			IfcAbstractObject.AppendBoolTo(this.Urgent, output);
		}
		
		protected override void InitPropertiesFrom(StreamIO.DataInput input)
		{
			base.InitPropertiesFrom(input);
			// Each message comes back as an IfcObject and is cast; a null result stays null, while
			// an object of another type throws InvalidCastException at this line.
			this.CustomerInfo = ((IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.AttendantInfo = ((IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input));
			this.Urgent = IfcAbstractObject.ReadBoolFrom(input);
		}
		
		public override IfcObject Clone()
		{
			IfcErrorDetails that;
			that = new IfcErrorDetails();
			that.CustomerInfo = ((IfcMessage) CloneIfcObject(this.CustomerInfo));
			that.AttendantInfo = ((IfcMessage) CloneIfcObject(this.AttendantInfo));
			that.Urgent = this.Urgent;
			return that;
		}
	}
}
