/*
 * Describes the "recallTransaction" call in "mainGroup". Its parameters are the authentication
 * data and the transaction info. Its return is the error details, the POS status and the result.
 * Each Write method has a Read partner that handles the same values in the same order.
 * ReadReturnFrom stores the decoded return in Returned. WriteReturnTo reads Returned back through
 * RecallTransactionReturn, so Returned must already hold an IfcRecallTransactionReturn before it
 * runs.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class RecallTransactionMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		private IfcTransactionInfo info;
		/// <summary>
		/// Leaves both parameters null so that ReadParametersFrom can fill them from a stream.
		/// </summary>
		public RecallTransactionMethod()
		{}
		
		public RecallTransactionMethod(IfcAuthenticationData authenticationData,
			IfcTransactionInfo info)
		{
			this.authenticationData = authenticationData;
			this.info = info;
		}

		public IfcAuthenticationData AuthenticationData
		{
			get { return authenticationData; }
			set { this.authenticationData = value; }
		}

		public IfcTransactionInfo Info
		{
			get { return info; }
			set { this.info = value; }
		}

        public override string MethodName()
        {
            return "recallTransaction";
        }

		public override void WriteParametersTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
			IfcAbstractObject.AppendIfcObjectTo(info, output);
		}		

		/// <summary>
		/// Reads the authentication data first and the info second, matching WriteParametersTo.
		/// Each cast throws InvalidCastException if the stream holds another object type at that
		/// position.
		/// </summary>
		public override void ReadParametersFrom(DataInput input)
		{
			authenticationData = (IfcAuthenticationData) IfcAbstractObject.ReadIfcObjectFrom(input);
			info = (IfcTransactionInfo) IfcAbstractObject.ReadIfcObjectFrom(input);
		}		

		/// <summary>
		/// Each line casts Returned again. If Returned is null this throws NullReferenceException,
		/// and if it is another return type it throws InvalidCastException. The order ErrorDetails,
		/// PosStatus, Result must match ReadReturnFrom.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			IfcAbstractObject.AppendIfcObjectTo(RecallTransactionReturn().ErrorDetails, output);
			IfcAbstractObject.AppendIfcObjectTo(RecallTransactionReturn().PosStatus, output);
			IfcAbstractObject.AppendIfcObjectTo(RecallTransactionReturn().Result, output);
		}

		public override void ReadReturnFrom(DataInput input)
		{
			IfcRecallTransactionReturn r = new IfcRecallTransactionReturn();
			r.ErrorDetails = (IfcErrorDetails) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.PosStatus = (IfcPOSStatus) IfcAbstractObject.ReadIfcObjectFrom(input);
			r.Result = (IfcResult) IfcAbstractObject.ReadIfcObjectFrom(input);
			// Later calls to RecallTransactionReturn see this object.
			Returned = r;
		}

		public IfcRecallTransactionReturn RecallTransactionReturn()
		{
			return (IfcRecallTransactionReturn)Returned;
		}

        public override string GroupId()
        {
            return "mainGroup";
        }
	}
}
