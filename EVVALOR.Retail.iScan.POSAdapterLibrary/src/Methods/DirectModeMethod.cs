/*
 * Describes the direct-mode call, which sends authentication data as its single parameter. The
 * reply is read back as POS status, result and failure reason into an IfcDirectModeReturn stored
 * in Returned. GroupId puts the call on the main-group channel.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class DirectModeMethod: BasicMethod {
	private	IfcAuthenticationData authenticationData;
	
	public DirectModeMethod() {
	}
	public DirectModeMethod(IfcAuthenticationData authenticationData) {
		this.authenticationData = authenticationData;
	}

	public IfcAuthenticationData AuthenticationData {
		get { return authenticationData; }
		set { this.authenticationData = value; }
	}

	public override string MethodName() {
		return "directMode";
	}

	public override void WriteParametersTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
	}

	public override void ReadParametersFrom(DataInput input) {
		authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
	}

	/// <summary>
	/// Writes the three reply objects in the order ReadReturnFrom reads them; swapping any two
	/// would cast the wrong object on the reading side.
	/// </summary>
	public override void WriteReturnTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(DirectModeReturn().PosStatus, output);
		IfcAbstractObject.AppendIfcObjectTo(DirectModeReturn().Result, output);
		IfcAbstractObject.AppendIfcObjectTo(DirectModeReturn().FailureReason, output);
	}

	/// <summary>
	/// Each object is cast to its expected type, so a stream written in a different order would
	/// fail the cast or land in the wrong field.
	/// </summary>
	public override void ReadReturnFrom(DataInput input) {
		IfcDirectModeReturn aReturn = new IfcDirectModeReturn();
		aReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
		Returned = aReturn;
	}

	public IfcDirectModeReturn DirectModeReturn() {
		return (IfcDirectModeReturn)Returned;
	}

	public override string GroupId() {
		return "mainGroup";
	}
}
}
