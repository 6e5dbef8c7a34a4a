/*
 * Carries a notification whose only argument is a message giving the reason, and whose reply holds
 * only a result. It sends no authentication data, and GroupId reports "posEventsGroup", the same
 * as CustomerStatusTextMethod.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class PosStatusChangeMethod : BasicMethod {
		private IfcMessage reason;

		public PosStatusChangeMethod():base(){}

		public PosStatusChangeMethod(IfcMessage reason) : base() {
			this.reason = reason;
		}

		public IfcMessage Reason {
			get { return reason; }
			set { reason = value; }
		}

		public override string MethodName(){
			return "posStatusChange";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(reason, output);
		}

		public override void ReadParametersFrom(DataInput input){
			// A hard cast, so a non-message object throws InvalidCastException, while a null read
			// leaves reason null.
			reason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			// Throws NullReferenceException if Returned is null, and InvalidCastException if it
			// holds another return type.
			IfcAbstractObject.AppendIfcObjectTo(PosStatusChangeReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input){
			// A new return object replaces any earlier Returned.
			IfcPosStatusChangeReturn aReturned = new IfcPosStatusChangeReturn();
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcPosStatusChangeReturn PosStatusChangeReturn(){
			return (IfcPosStatusChangeReturn)Returned;
		}

		public override string GroupId() {
			return "posEventsGroup";
		}
	}
}
