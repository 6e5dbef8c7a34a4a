/*
 * Describes the transactionFinished call in the mainGroup. Its single parameter is an
 * IfcAuthenticationData object, and its reply is a receipt count followed by POS status, result
 * and failure reason. ReadReturnFrom builds an IfcTransactionFinishedReturn into Returned, and
 * WriteReturnTo reads one back from there.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class TransactionFinishedMethod : BasicMethod
	{
		private IfcAuthenticationData authenticationData;
		/// <summary>
		/// Leaves authenticationData null; ReadParametersFrom fills it when parameters are read
		/// from the stream.
		/// </summary>
		public TransactionFinishedMethod()
		{
		}
		public TransactionFinishedMethod(IfcAuthenticationData authenticationData)
		{
			this.authenticationData = authenticationData;
		}
		public IfcAuthenticationData AuthenticationData
		{
			get{return authenticationData;}
			set{authenticationData = value;}
		}
		public override string MethodName()
		{
			return "transactionFinished";
		}
		public override void WriteParametersTo(DataOutput output)
		{
			AppendIfcObjectTo(authenticationData, output);
		}
		public override void ReadParametersFrom(DataInput input)
		{
			authenticationData = (IfcAuthenticationData)ReadIfcObjectFrom(input);
		}
		/// <summary>
		/// The int goes first and the three objects follow in the order ReadReturnFrom expects.
		/// Each line recasts Returned through TransactionFinishedReturn, so Returned must already
		/// hold an IfcTransactionFinishedReturn.
		/// </summary>
		public override void WriteReturnTo(DataOutput output)
		{
			AppendIntTo(TransactionFinishedReturn().NumberOfReceipts, output);
			AppendIfcObjectTo(TransactionFinishedReturn().PosStatus, output);
			AppendIfcObjectTo(TransactionFinishedReturn().Result, output);
			AppendIfcObjectTo(TransactionFinishedReturn().FailureReason, output);
		}
		public override void ReadReturnFrom(DataInput input)
		{
			IfcTransactionFinishedReturn theReturn = new IfcTransactionFinishedReturn();
			theReturn.NumberOfReceipts = ReadIntFrom(input);
			theReturn.PosStatus = (IfcPOSStatus)ReadIfcObjectFrom(input);
			theReturn.Result = (IfcResult)ReadIfcObjectFrom(input);
			theReturn.FailureReason = (IfcMessage)ReadIfcObjectFrom(input);
			Returned = theReturn;
		}
		public IfcTransactionFinishedReturn TransactionFinishedReturn()
		{
			return (IfcTransactionFinishedReturn)Returned;
		}
		public override string GroupId()
		{
			return "mainGroup";
		}
	}
}
