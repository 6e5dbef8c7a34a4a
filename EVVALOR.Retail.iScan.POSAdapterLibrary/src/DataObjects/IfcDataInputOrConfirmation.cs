/*
 * Bundles a sequence number and a response id with up to four nested descriptors for the stream
 * interface: an input and a confirmation for the attendant, and the same pair for the customer.
 * Serialization writes the base properties, then the two scalars, then the four nested objects in
 * the order attendant input, attendant confirmation, customer input, customer confirmation.
 * InitPropertiesFrom reads in the identical order and casts each nested object back to its
 * declared type. Clone deep-copies the descriptors through CloneIfcObject, so the copy shares no
 * nested object with the original.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

	public class IfcDataInputOrConfirmation : IfcAbstractObject {
		private int seqNr;
		private string responseId;
		private IfcInputDescriptor attendantInput;
		private IfcConfirmationDescriptor attendantConfirmation;
		private IfcInputDescriptor customerInput;
		private IfcConfirmationDescriptor customerConfirmation;

		public IfcDataInputOrConfirmation()
		{
		}
		
		public int SeqNr {
			get {
				return seqNr;
			}
			set {
				this.seqNr=value;
			}
		}

		public string ResponseId {
			get {
				return this.responseId;
			}
			set {
				this.responseId=value;
			}
		}

		public IfcInputDescriptor AttendantInput {
			get {
				return attendantInput;
			}
			set {
				this.attendantInput=value;
			}
		}

		public IfcConfirmationDescriptor AttendantConfirmation {
			get {
				return attendantConfirmation;
			}
			set {
				this.attendantConfirmation=value;
			}
		}

		public IfcInputDescriptor CustomerInput {
			get {
				return customerInput;
			}
			set {
				this.customerInput=value;
			}
		}

		public IfcConfirmationDescriptor CustomerConfirmation {
			get {
				return customerConfirmation;
			}
			set {
				this.customerConfirmation=value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			// The order here is the wire layout: swapping two lines here without swapping them in
			// InitPropertiesFrom puts every later value into the wrong property.
			AppendIntTo(this.SeqNr,output);
			AppendStringTo(this.ResponseId,output);
			AppendIfcObjectTo(this.AttendantInput,output);
			AppendIfcObjectTo(this.AttendantConfirmation,output);
			AppendIfcObjectTo(this.CustomerInput,output);
			AppendIfcObjectTo(this.CustomerConfirmation,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			SeqNr=ReadIntFrom(input);
			ResponseId=ReadStringFrom(input);
			// Each read is cast to its slot's type, so an object of another type at this position
			// throws InvalidCastException; a null result passes through the cast unchanged.
			AttendantInput=(IfcInputDescriptor) ReadIfcObjectFrom(input);
			AttendantConfirmation=(IfcConfirmationDescriptor) ReadIfcObjectFrom(input);
			CustomerInput=(IfcInputDescriptor) ReadIfcObjectFrom(input);
			CustomerConfirmation=(IfcConfirmationDescriptor) ReadIfcObjectFrom(input);
		}

		public override IfcObject Clone() {
			IfcDataInputOrConfirmation dataInputOrConfirmation=new IfcDataInputOrConfirmation();
			dataInputOrConfirmation.SeqNr=this.SeqNr;
			// ResponseId is shared rather than copied, which has no effect on the original because
			// strings are immutable.
			dataInputOrConfirmation.ResponseId=this.ResponseId;
			dataInputOrConfirmation.AttendantInput=(IfcInputDescriptor) CloneIfcObject(this.AttendantInput);
			dataInputOrConfirmation.AttendantConfirmation=(IfcConfirmationDescriptor) CloneIfcObject(this.AttendantConfirmation);
			dataInputOrConfirmation.CustomerInput=(IfcInputDescriptor) CloneIfcObject(this.CustomerInput);
			dataInputOrConfirmation.CustomerConfirmation=(IfcConfirmationDescriptor) CloneIfcObject(this.CustomerConfirmation);
			return dataInputOrConfirmation;
		}
	}
}
