/*
 * Holds a POS status, a result and a failure reason message as a return value based on
 * BasicReturn. It has no stream code of its own, and its plain properties accept any value,
 * including null.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	public class IfcPreparePaymentReturn : POSAdapterLibrary.Results.BasicReturn
	{
		private IfcPOSStatus posStatus;
		private IfcResult result;
		private IfcMessage failureReason;
		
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
		
		public IfcMessage FailureReason
		{
			get { return this.failureReason; }
			set { this.failureReason = value; }
		}
	}
}
