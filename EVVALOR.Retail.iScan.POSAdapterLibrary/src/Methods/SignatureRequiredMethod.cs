/*
 * Describes the signature-required call, which carries one message as its parameter and gets back
 * only a result. Its GroupId places it on the POS events channel, separate from the main and
 * cancel groups that other methods use.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class SignatureRequiredMethod: BasicMethod {
	private	IfcMessage message;
	
	public SignatureRequiredMethod() {
	}
	public SignatureRequiredMethod(IfcMessage message) {
		this.message = message;
	}

	public IfcMessage Message {
		get { return message; }
		set { this.message = value; }
	}

	public override string MethodName() {
		return "signatureRequired";
	}

	public override void WriteParametersTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(message, output);
	}

	public override void ReadParametersFrom(DataInput input) {
		message = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
	}

	public override void WriteReturnTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(SignatureRequiredReturn().Result, output);
	}

	/// <summary>
	/// Builds a new return object on every read and replaces whatever Returned held before.
	/// </summary>
	public override void ReadReturnFrom(DataInput input) {
		IfcSignatureRequiredReturn aReturn = new IfcSignatureRequiredReturn();
		aReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
		Returned = aReturn;
	}

	/// <summary>
	/// Returns null until a reply has been read or set, and throws InvalidCastException if Returned
	/// holds another return type.
	/// </summary>
	public IfcSignatureRequiredReturn SignatureRequiredReturn() {
		return (IfcSignatureRequiredReturn)Returned;
	}

	public override string GroupId() {
		return "posEventsGroup";
	}
}
}
