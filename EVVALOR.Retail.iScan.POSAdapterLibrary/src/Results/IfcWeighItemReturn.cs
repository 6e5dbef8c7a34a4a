/*
 * Holds the outcome of a weigh-item call: the weighed item, the POS status, the result and a
 * failure reason, each a plain settable property with no checks between them.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using IfcMessage = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcMessage;
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	using IfcWeighedItem = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcWeighedItem;
	
	public class IfcWeighItemReturn: BasicReturn
	{
		/// <summary>
		/// Carries the weighed item as its own IfcWeighedItem object next to the status fields;
		/// null until set.
		/// </summary>
		private IfcWeighedItem weighedItem;
		private IfcPOSStatus posStatus;
		private IfcResult result;
		/// <summary>
		/// A message object rather than a plain string.
		/// </summary>
		private IfcMessage failureReason;
		
		public IfcWeighedItem WeighedItem
		{
			get
			{
				return this.weighedItem;
			}
			set
			{
				this.weighedItem = value;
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
		
		public IfcMessage FailureReason
		{
			get
			{
				return this.failureReason;
			}
			set
			{
				this.failureReason = value;
			}
		}
	}
}
