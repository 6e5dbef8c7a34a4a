/*
 * Carries a loan call and its reply through the stream helpers. The request is authentication data
 * followed by two untyped lists, loan entries and new balance entries. The reply is POS status,
 * result and failure reason. The two lists are appended back to back by the same collection helper
 * and read back in that order. Swapping the order on one side would swap their contents without
 * any error, because both are plain IList values. The reply is kept in the inherited Returned.
 */
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods{
	public class LoanMethod : BasicMethod {
		private IfcAuthenticationData authenticationData;
		private IList loanInfos;
		private IList newBalanceInfos;

		public LoanMethod():base(){}

		/// <summary>
		/// Stores the caller's list references, so later changes to those lists show up when
		/// WriteParametersTo runs.
		/// </summary>
		public LoanMethod(IfcAuthenticationData authenticationData, IList loanInfos, IList newBalanceInfos) : base() {
			this.authenticationData = authenticationData;
			this.loanInfos = loanInfos;
			this.newBalanceInfos = newBalanceInfos;
		}

		public IfcAuthenticationData AuthenticationData {
			get { return authenticationData; }
			set { authenticationData = value; }
		}

		public IList LoanInfos {
			get { return loanInfos; }
			set { loanInfos = value; }
		}

		public IList NewBalanceInfos {
			get { return newBalanceInfos; }
			set { newBalanceInfos = value; }
		}

		public override string MethodName(){
			return "loan";
		}

		public override void WriteParametersTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(loanInfos, output);
			IfcAbstractObject.AppendIfcObjectCollectionTo(newBalanceInfos, output);
		}

		public override void ReadParametersFrom(DataInput input){
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			// loanInfos must be read before newBalanceInfos to match the write order. Otherwise
			// both lists are read without error but end up in the wrong fields.
			loanInfos = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
			newBalanceInfos = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
		}

		/// <summary>
		/// Needs Returned to hold an IfcLoanReturn. A null Returned throws NullReferenceException
		/// at the first field.
		/// </summary>
		public override void WriteReturnTo(DataOutput output){
			IfcAbstractObject.AppendIfcObjectTo(LoanReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(LoanReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(LoanReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input){
			// A new return object replaces any earlier Returned.
			IfcLoanReturn aReturned = new IfcLoanReturn();
			aReturned.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
			aReturned.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = aReturned;
		}

		public IfcLoanReturn LoanReturn(){
			return (IfcLoanReturn)Returned;
		}

		public override string GroupId() {
			return "mainGroup";
		}
	}
}
