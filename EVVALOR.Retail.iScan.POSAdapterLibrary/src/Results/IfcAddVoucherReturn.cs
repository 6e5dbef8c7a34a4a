/*
 * Holds the outcome of an add-voucher call as three settable properties: error details, POS status
 * and result. Unlike the add-item return, it carries error details rather than a failure reason
 * message.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using IfcErrorDetails = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcErrorDetails;
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	
	public class IfcAddVoucherReturn: BasicReturn
	{
		/// <summary>
		/// Null until set; the class does no validation.
		/// </summary>
		private IfcErrorDetails errorDetails;
		private IfcPOSStatus posStatus;
		private IfcResult result;
		
		public IfcErrorDetails ErrorDetails
		{
			get
			{
				return this.errorDetails;
			}
			set
			{
				this.errorDetails = value;
			}
		}
		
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
