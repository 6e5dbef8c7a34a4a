/*
 * Holds the arguments and the reply of one voucher call and moves them through a DataOutput or
 * DataInput stream. WriteParametersTo and ReadParametersFrom handle the request: authentication
 * data first, then voucher info. WriteReturnTo and ReadReturnFrom handle the reply: error details,
 * POS status, then result. Each pair uses the same field order. The reply is kept in the inherited
 * Returned property, so WriteReturnTo needs Returned set to an IfcAddVoucherReturn, either by
 * assignment or by an earlier ReadReturnFrom.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class AddVoucherMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private IfcVoucherInfo info;

		public AddVoucherMethod():base(){}

		public AddVoucherMethod(IfcAuthenticationData authenticationData, IfcVoucherInfo info) : base() {
			this.authenticationData = authenticationData;
			this.info = info;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public IfcVoucherInfo Info {
			get { return info; }
			set { info = value; }
		}

		public override string MethodName(){
			return "addVoucher";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}

		/// <summary>
		/// Fields must be read in the order WriteParametersTo appended them. A hard cast throws
		/// InvalidCastException if the stream holds another type at that position, while a null
		/// read stays null.
		/// </summary>
		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcVoucherInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
		}

		/// <summary>
		/// AddVoucherReturn() is cast again for each field. If Returned is null, the first field
		/// access throws NullReferenceException.
		/// </summary>
		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(AddVoucherReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(AddVoucherReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(AddVoucherReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input){
			// A new return object is built on every call, so an earlier Returned is replaced
			// rather than updated.
			IfcAddVoucherReturn aReturned = new IfcAddVoucherReturn();
			aReturned.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcAddVoucherReturn AddVoucherReturn(){
			return (IfcAddVoucherReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
