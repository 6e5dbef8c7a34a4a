/*
 * Holds the outcome of a get-status call: the POS status object and the result, both settable with
 * no checks and null until assigned.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	
	public class IfcGetStatusReturn: BasicReturn
	{
		private IfcPOSStatus posStatus;
		private IfcResult result;
		
		public IfcPOSStatus PosStatus
		{
			get
			{
				return this.posStatus;
			}
			set
			{
				this.posStatus = value;
			}
		}
		
		public IfcResult Result
		{
			get
			{
				return this.result;
			}
			set
			{
				this.result = value;
			}
		}
	}
}
