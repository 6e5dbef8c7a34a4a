/*
 * Describes the "unregisterCustomer" method call, whose only parameter is authentication data and
 * whose outcome is an IfcUnregisterCustomerReturn. Its return layout differs from the pickup,
 * sign-on and store transaction calls: error details come first, then status and result, and there
 * is no failure reason. WriteReturnTo reads the object in Returned, which must already be of this
 * return type. ReadReturnFrom rebuilds that object from the stream in the same order.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class UnregisterCustomerMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}
		public UnregisterCustomerMethod():base(){}

		public override string MethodName(){
			return "unregisterCustomer";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(UnregisterCustomerReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(UnregisterCustomerReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(UnregisterCustomerReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcUnregisterCustomerReturn aReturned = new IfcUnregisterCustomerReturn();
			// Error details are read first to mirror WriteReturnTo; reading status first would
			// hand each cast the wrong object.
			aReturned.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcUnregisterCustomerReturn UnregisterCustomerReturn(){
			return (IfcUnregisterCustomerReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
