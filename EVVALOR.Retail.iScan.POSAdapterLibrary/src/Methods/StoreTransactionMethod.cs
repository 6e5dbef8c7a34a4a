/*
 * Describes the "storeTransaction" method call: it sends authentication data and a confirmed
 * customer age, and gets back an IfcStoreTransactionReturn holding status, result and failure
 * reason. Each Write method and its Read counterpart handle the fields in the same order, since
 * nothing on the stream names them. WriteReturnTo reads from the return object in Returned, which
 * must already be an IfcStoreTransactionReturn. ReadReturnFrom creates a new one and stores it
 * there.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class StoreTransactionMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private int confirmedCustomerAge;

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public int ConfirmedCustomerAge {
			get { return confirmedCustomerAge; }
			set { confirmedCustomerAge = value; }
		}
		public StoreTransactionMethod():base(){}

		public override string MethodName(){
			return "storeTransaction";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			// The age is sent as a plain int with no range check here; if it was never set, the
			// field's default of 0 is written.
			IfcAbstractObject.AppendIntTo(confirmedCustomerAge, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			confirmedCustomerAge = IfcAbstractObject.ReadIntFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(StoreTransactionReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(StoreTransactionReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(StoreTransactionReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcStoreTransactionReturn aReturned = new IfcStoreTransactionReturn();
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcStoreTransactionReturn StoreTransactionReturn(){
			return (IfcStoreTransactionReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
