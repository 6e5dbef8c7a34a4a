/*
 * Describes the "pickup" method call: its parameters are authentication data and two untyped
 * lists, pickup infos and new balance infos, and its outcome is an IfcPickupReturn. Parameters and
 * return values go onto the stream with no names or tags, so each Write method and its matching
 * Read method must handle the fields in the same order. WriteReturnTo takes the status, result and
 * failure reason from the return object already held in Returned. ReadReturnFrom builds a fresh
 * IfcPickupReturn from the stream and stores it there. MethodName and GroupId return fixed
 * strings.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class PickupMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private IList pickupInfos;
		private IList newBalanceInfos;

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public IList PickupInfos {
			get { return pickupInfos; }
			set { pickupInfos = value; }
		}

		public IList NewBalanceInfos {
			get { return newBalanceInfos; }
			set { newBalanceInfos = value; }
		}
		public PickupMethod():base(){}

		public override string MethodName(){
			return "pickup";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(pickupInfos, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(newBalanceInfos, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			pickupInfos = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
			newBalanceInfos = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			// Needs Returned to hold an IfcPickupReturn: if it is null, the PosStatus access
			// throws, and any other return type fails the cast inside PickupReturn.
			IfcAbstractObject.AppendIfcObjectTo(PickupReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(PickupReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(PickupReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcPickupReturn aReturned = new IfcPickupReturn();
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcPickupReturn PickupReturn(){
			return (IfcPickupReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
