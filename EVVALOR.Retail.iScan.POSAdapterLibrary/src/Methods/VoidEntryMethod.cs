/*
 * Describes the call that voids an entry, identified by an entry id string and sent with
 * authentication data on the main-group channel. The reply is read into an IfcVoidEntryReturn as
 * POS status, result and failure reason. Parameter and return serialization each have a writer and
 * a reader that must agree on order, since values are matched by position.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class VoidEntryMethod: BasicMethod {
	private	IfcAuthenticationData authenticationData;
	private string entryId;
	
	public VoidEntryMethod() {
	}
	public VoidEntryMethod(IfcAuthenticationData authenticationData, string entryId) {
		this.authenticationData = authenticationData;
		this.entryId = entryId;
	}

	public IfcAuthenticationData AuthenticationData {
		get { return authenticationData; }
		set { this.authenticationData = value; }
	}

	public string EntryId {
		get { return entryId; }
		set { this.entryId = value; }
	}

	public override string MethodName() {
		return "voidEntry";
	}

	/// <summary>
	/// Authentication data goes first and the entry id second; ReadParametersFrom reads them back
	/// in that order.
	/// </summary>
	public override void WriteParametersTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
		IfcAbstractObject.AppendStringTo(entryId, output);
	}

	public override void ReadParametersFrom(DataInput input) {
		authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		entryId = IfcAbstractObject.ReadStringFrom(input);
	}

	/// <summary>
	/// Calls VoidEntryReturn three times, so Returned must hold an IfcVoidEntryReturn; if it is
	/// null, the first property access throws.
	/// </summary>
	public override void WriteReturnTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(VoidEntryReturn().PosStatus, output);
		IfcAbstractObject.AppendIfcObjectTo(VoidEntryReturn().Result, output);
		IfcAbstractObject.AppendIfcObjectTo(VoidEntryReturn().FailureReason, output);
	}

	public override void ReadReturnFrom(DataInput input) {
		IfcVoidEntryReturn aReturn = new IfcVoidEntryReturn();
		aReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
		Returned = aReturn;
	}

	public IfcVoidEntryReturn VoidEntryReturn() {
		return (IfcVoidEntryReturn)Returned;
	}

	public override string GroupId() {
		return "mainGroup";
	}
}
}
