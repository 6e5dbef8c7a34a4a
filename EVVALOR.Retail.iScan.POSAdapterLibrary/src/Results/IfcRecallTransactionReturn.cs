using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	/// <summary>
	/// Holds error details, a POS status and a result as a return value based on BasicReturn. The
	/// properties store whatever they are given, including null, and there is no stream code here.
	/// </summary>
	public class IfcRecallTransactionReturn : BasicReturn
	{
		private IfcErrorDetails errorDetails;
		private IfcPOSStatus posStatus;
		private IfcResult result;

		public IfcErrorDetails ErrorDetails
		{
			get { return this.errorDetails; }
			set { this.errorDetails = value; }
		}
		
		public IfcPOSStatus PosStatus
		{
			get { return this.posStatus; }
			set { this.posStatus = value; }
		}
		
		public IfcResult Result
		{
			get { return this.result; }
			set { this.result = value; }
		}
	}
}
