/*
 * Holds a result and a failure reason message as a return value based on BasicReturn. Its
 * properties are plain stores with no checks, so either may be null.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	public class IfcPrintReturn : POSAdapterLibrary.Results.BasicReturn
	{
		private IfcResult result;
		private IfcMessage failureReason;
		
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
