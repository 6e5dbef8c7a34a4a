/*
 * Describes the "voidTransaction" call in "mainGroup". Its parameters are the authentication data
 * as an object and the reason as a plain string. Its return is the POS status, the result and a
 * failure message. Each Write method and its Read partner handle the same values in the same
 * order. ReadReturnFrom puts the decoded return into Returned, which WriteReturnTo and
 * VoidTransactionReturn both read through a cast.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class VoidTransactionMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		/// <summary>
		/// Sent with AppendStringTo rather than as a nested object, so ReadParametersFrom must read
		/// it with ReadStringFrom.
		/// </summary>
		private String reason;
		
		/// <summary>
		/// Leaves both parameters null so that ReadParametersFrom can fill them.
		/// </summary>
		public VoidTransactionMethod()
		{}
		
		public VoidTransactionMethod(IfcAuthenticationData authenticationData,
			String reason)
		{
			this.authenticationData = authenticationData;
			this.reason = reason;
		}

		public IfcAuthenticationData AuthenticationData
		{
			get { return authenticationData; }
			set { this.authenticationData = value; }
		}

		public string Reason
		{
			get { return reason; }
			set { this.reason = value; }
		}

        public override string MethodName()
        {
            return "voidTransaction";
        }

		/// <summary>
		/// The authentication data is written before the reason, and ReadParametersFrom relies on
		/// that order.
		/// </summary>
		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendStringTo(reason, output);
		}		

		public override void ReadParametersFrom(DataInput input)
		{
			authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
			reason = IfcAbstractObject.ReadStringFrom(input);
		}		

		/// <summary>
		/// Needs Returned to be an IfcVoidTransactionReturn. A null throws NullReferenceException
		/// and another type throws InvalidCastException. The order PosStatus, Result, FailureReason
		/// mirrors ReadReturnFrom.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(VoidTransactionReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(VoidTransactionReturn().Result, output);
			IfcAbstractObject.AppendIfcObjectTo(VoidTransactionReturn().FailureReason, output);
		}

		public override void ReadReturnFrom(DataInput input)
		{
			IfcVoidTransactionReturn r = new IfcVoidTransactionReturn();
			r.PosStatus = (IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.Result = (IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.FailureReason = (IfcMessage) IfcAbstractObject.ReadIfcObjectFrom(input);
			Returned = r;
		}

		/// <summary>
		/// A direct cast of the shared Returned value. It is null until ReadReturnFrom, or other
		/// code, sets Returned.
		/// </summary>
		public IfcVoidTransactionReturn VoidTransactionReturn()
		{
			return (IfcVoidTransactionReturn)Returned;
		}


        public override string GroupId()
        {
            return "mainGroup";
        }
	}
}
