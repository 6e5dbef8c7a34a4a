/*
 * Describes the payment call, sent on the main-group channel. Its parameters are authentication
 * data, a tender type string and a 64-bit amount. The reply fills an IfcPerformPaymentReturn with
 * error details, POS status and result. Each Write method and its Read partner move the same
 * values in the same order, since the stream carries no field names.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class PerformPaymentMethod: BasicMethod {
	private IfcAuthenticationData authenticationData;
	private string tenderType;
	/// <summary>
	/// Sent as a long through AppendLongTo; the code sets no unit or range for it.
	/// </summary>
	private	long amount;
	
	public PerformPaymentMethod() {
	}
	public PerformPaymentMethod(IfcAuthenticationData authenticationData, string tenderType, long amount) {
		this.authenticationData = authenticationData;
		this.tenderType = tenderType;
		this.amount = amount;
	}

	public IfcAuthenticationData AuthenticationData {
		get { return authenticationData; }
		set { this.authenticationData = value; }
	}

	public string TenderType {
		get { return tenderType; }
		set { this.tenderType = value; }
	}

	public long Amount {
		get { return amount; }
		set { this.amount = value; }
	}

	public override string MethodName() {
		return "performPayment";
	}

	public override void WriteParametersTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
		IfcAbstractObject.AppendStringTo(tenderType, output);
		IfcAbstractObject.AppendLongTo(amount, output);
	}

	public override void ReadParametersFrom(DataInput input) {
		authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		tenderType = IfcAbstractObject.ReadStringFrom(input);
		amount = IfcAbstractObject.ReadLongFrom(input);
	}

	/// <summary>
	/// The reply order here is error details, then POS status, then result, unlike the status-first
	/// order used by direct mode and void entry; ReadReturnFrom must match it.
	/// </summary>
	public override void WriteReturnTo(DataOutput output) {
		IfcAbstractObject.AppendIfcObjectTo(PerformPaymentReturn().ErrorDetails, output);
		IfcAbstractObject.AppendIfcObjectTo(PerformPaymentReturn().PosStatus, output);
		IfcAbstractObject.AppendIfcObjectTo(PerformPaymentReturn().Result, output);
	}

	public override void ReadReturnFrom(DataInput input) {
		IfcPerformPaymentReturn aReturn = new IfcPerformPaymentReturn();
		aReturn.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
		aReturn.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
		Returned = aReturn;
	}

	/// <summary>
	/// Casts Returned, so it yields null until a reply has been read or set.
	/// </summary>
	public IfcPerformPaymentReturn PerformPaymentReturn() {
		return (IfcPerformPaymentReturn)Returned;
	}

	public override string GroupId() {
		return "mainGroup";
	}
}
}
