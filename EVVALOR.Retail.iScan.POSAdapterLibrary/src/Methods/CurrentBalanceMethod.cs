/*
 * Carries a balance query and its reply through the stream helpers. The request is authentication
 * data plus an untyped list of balance entries. The reply is POS status, result and failure
 * reason. The list goes through IfcAbstractObject's collection helpers as a whole, so its elements
 * come back as whatever objects the stream holds. The reply sits in the inherited Returned, which
 * must hold an IfcCurrentBalanceReturn before WriteReturnTo runs.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class CurrentBalanceMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		/// <summary>
		/// The list is untyped and nothing here checks its element types. The constructor stores
		/// the caller's reference, so edits made to that list later are what WriteParametersTo
		/// sends.
		/// </summary>
		private IList balanceInfos;

		public CurrentBalanceMethod():base(){}

		public CurrentBalanceMethod(IfcAuthenticationData authenticationData, IList balanceInfos) : base() {
			this.authenticationData = authenticationData;
			this.balanceInfos = balanceInfos;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public IList BalanceInfos {
			get { return balanceInfos; }
			set { balanceInfos = value; }
		}

		public override string MethodName(){
			return "currentBalance";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(balanceInfos, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			// The list read from the stream replaces the stored one rather than being merged into
			// it.
			balanceInfos = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
		}

		/// <summary>
		/// The order here is PosStatus, Result, FailureReason, and it must stay the same as in
		/// ReadReturnFrom. Any reordering has to be made on both sides, or the fields are read into
		/// the wrong slots.
		/// </summary>
		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(CurrentBalanceReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(CurrentBalanceReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(CurrentBalanceReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			IfcCurrentBalanceReturn aReturned = new IfcCurrentBalanceReturn();
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		/// <summary>
		/// Throws InvalidCastException if Returned holds another return type, and returns null if
		/// Returned is null.
		/// </summary>
		public IfcCurrentBalanceReturn CurrentBalanceReturn(){
			return (IfcCurrentBalanceReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
