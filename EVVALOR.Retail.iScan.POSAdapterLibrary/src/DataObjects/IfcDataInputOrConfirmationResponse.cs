/*
 * Carries the reply to an input or confirmation prompt: a response id, the response text, a nested
 * IfcMsrData object and an entry method. It serializes the base properties and then these four
 * values in declaration order, and reads them back in the same order. When cloned, it deep-copies
 * only the nested MsrData.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
	using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
	using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

	/// <summary>
	/// Contains Input from the Attendant/Customer that terminalSession.WriteToDisplay should hand over
	/// to the POSAccess interface.
	/// </summary>
	public class IfcDataInputOrConfirmationResponse : IfcAbstractObject {
		private string responseId;
		private string response;
		private IfcMsrData msrData;
		private string entryMethod;

		public IfcDataInputOrConfirmationResponse() {
		}

		public string ResponseId {
			get {
				return responseId;
			}
			set {
				this.responseId=value;
			}
		}

		public string Response {
			get {
				return response;
			}
			set {
				this.response=value;
			}
		}

		public IfcMsrData MsrData {
			get {
				return msrData;
			}
			set {
				this.msrData=value;
			}
		}

		public string EntryMethod {
			get {
				return entryMethod;
			}
			set {
				this.entryMethod=value;
			}
		}

		protected override void AppendPropertiesTo(DataOutput output) {
			base.AppendPropertiesTo(output);
			AppendStringTo(this.ResponseId,output);
			AppendStringTo(this.Response,output);
			AppendIfcObjectTo(this.MsrData,output);
			AppendStringTo(this.EntryMethod,output);
		}

		protected override void InitPropertiesFrom(DataInput input) {
			base.InitPropertiesFrom(input);
			ResponseId=ReadStringFrom(input);
			Response=ReadStringFrom(input);
			// MsrData sits between two strings in the layout, so its read must stay in this slot;
			// an object here that is not an IfcMsrData throws InvalidCastException.
			MsrData=(IfcMsrData) ReadIfcObjectFrom(input);
			EntryMethod=ReadStringFrom(input);
		}

		public override IfcObject Clone() {
			IfcDataInputOrConfirmationResponse inputOrConfirmationResponse=new IfcDataInputOrConfirmationResponse();
			inputOrConfirmationResponse.ResponseId=this.ResponseId;
			inputOrConfirmationResponse.Response=this.Response;
			// Cloned through CloneIfcObject, so changes to the copy's MsrData do not reach the
			// original; the strings can be shared because they are immutable.
			inputOrConfirmationResponse.MsrData=(IfcMsrData) CloneIfcObject(this.MsrData);
			inputOrConfirmationResponse.EntryMethod=this.EntryMethod;
			return inputOrConfirmationResponse;
		}
	}
}
