/*
 * Carries a card payment and its reply through the stream helpers. The request is authentication
 * data, card info, a tender type string and a long amount. The reply is error details, POS status
 * and result. Each kind of value uses its own helper: objects, strings and longs. The reading side
 * must call the matching Read helper at the same position, or later fields are decoded from the
 * wrong bytes. The reply is kept in the inherited Returned, which must be an IfcPayWithCardReturn
 * before WriteReturnTo runs.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class PayWithCardMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private IfcCardInfo info;
		private string tenderType;
		/// <summary>
		/// The amount is passed through AppendLongTo and ReadLongFrom unchanged. Nothing here
		/// checks its range or sign.
		/// </summary>
		private long amount;

		public PayWithCardMethod():base(){}

		public PayWithCardMethod(IfcAuthenticationData authenticationData, IfcCardInfo info, string tenderType, long amount) : base() {
			this.authenticationData = authenticationData;
			this.info = info;
			this.tenderType = tenderType;
			this.amount = amount;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public IfcCardInfo Info {
			get { return info; }
			set { info = value; }
		}

		public string TenderType {
			get { return tenderType; }
			set { tenderType = value; }
		}

		public long Amount {
			get { return amount; }
			set { amount = value; }
		}

		public override string MethodName(){
			return "payWithCard";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
			IfcAbstractObject.AppendStringTo(tenderType, output);
			// The amount is written last, so it must also be read last. Reading it earlier would
			// take bytes belonging to another field.
			IfcAbstractObject.AppendLongTo(amount, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcCardInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
			tenderType = IfcAbstractObject.ReadStringFrom(input);
			// The casts above throw InvalidCastException on a wrong object type, while a null
			// object or null string passes through as null.
			amount = IfcAbstractObject.ReadLongFrom(input);
		}

		/// <summary>
		/// Writes in the order ErrorDetails, PosStatus, Result, which matches ReadReturnFrom.
		/// </summary>
		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(PayWithCardReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(PayWithCardReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(PayWithCardReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcPayWithCardReturn aReturned = new IfcPayWithCardReturn();
			aReturned.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		/// <summary>
		/// Returns null when Returned is unset, and throws InvalidCastException when it holds
		/// another return type.
		/// </summary>
		public IfcPayWithCardReturn PayWithCardReturn(){
			return (IfcPayWithCardReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
