/*
 * Describes the cancel call, whose only parameter is authentication data and whose reply carries
 * just a result. GroupId routes it to the cancel group's channel, separate from the main group.
 * The parameter and return writers and readers mirror each other and must keep the same order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class CancelMethod: BasicMethod {
	private	IfcAuthenticationData authenticationData;
	
	public CancelMethod() {
	}
	public CancelMethod(IfcAuthenticationData authenticationData) {
		this.authenticationData = authenticationData;
	}

	public IfcAuthenticationData AuthenticationData {
		get { return authenticationData; }
		set { this.authenticationData = value; }
	}

	public override string MethodName() {
		return "cancel";
	}

	public override void WriteParametersTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
	}

	public override void ReadParametersFrom(DataInput input) {
		authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
	}

	/// <summary>
	/// Returned must already hold an IfcCancelReturn; if it is null, the .Result access throws
	/// NullReferenceException.
	/// </summary>
	public override void WriteReturnTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(CancelReturn().Result, output);
	}

	public override void ReadReturnFrom(DataInput input) {
		IfcCancelReturn aReturn = new IfcCancelReturn();
		aReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
		Returned = aReturn;
	}

	public IfcCancelReturn CancelReturn() {
		return (IfcCancelReturn)Returned;
	}

	public override string GroupId() {
		return "cancelGroup";
	}
}
}
