/*
 * Holds the reply to an item-details request: the item details, a result, a failure reason and a
 * bool flag, all plain settable properties.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	public class IfcGetItemDetailsReturn : BasicReturn
	{
		private IfcItemDetails itemDetails;
		private IfcResult result;
		private IfcMessage failureReason;
		private bool posStatusChanged;
		public IfcItemDetails ItemDetails
		{
			get{return itemDetails;}
			set{itemDetails = value;}
		}
		public IfcResult Result
		{
			get{return result;}
			set{result = value;}
		}
		public IfcMessage FailureReason
		{
			get{return failureReason;}
			set{failureReason = value;}
		}
		/// <summary>
		/// This is a bare flag, where other returns such as IfcHandleAnomalyReturn carry a full
		/// IfcPOSStatus.
		/// </summary>
		public bool PosStatusChanged
		{
			get{return posStatusChanged;}
			set{posStatusChanged = value;}
		}
	}
}
