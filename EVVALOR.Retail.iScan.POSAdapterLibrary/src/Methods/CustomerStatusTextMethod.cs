/*
 * Carries a single message and a reply that holds only a result. Unlike the calls that report
 * "mainGroup", it sends no authentication data, and GroupId reports "posEventsGroup".
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class CustomerStatusTextMethod : BasicMethod {
		private IfcMessage message;

		public CustomerStatusTextMethod():base(){}

		public CustomerStatusTextMethod(IfcMessage message) : base() {
			this.message = message;
		}

		public IfcMessage Message {
			get { return message; }
			set { message = value; }
		}

		public override string MethodName(){
			return "customerStatusText";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(message, output);
		}

		public override void ReadParametersFrom(DataInput input){
			// A hard cast, so a non-message object at this stream position throws
			// InvalidCastException, while a null read leaves message null.
			message = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		public override void WriteReturnTo(DataOutput output){
			// Throws NullReferenceException if Returned is null, and InvalidCastException if it
			// holds another return type.
			IfcAbstractObject.AppendIfcObjectTo(CustomerStatusTextReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcCustomerStatusTextReturn aReturned = new IfcCustomerStatusTextReturn();
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcCustomerStatusTextReturn CustomerStatusTextReturn(){
			return (IfcCustomerStatusTextReturn)Returned;
		}

		public override string GroupId() {
			return "posEventsGroup";
		}
	}
}
