using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary
{
	/// <summary>
	/// Cancel POS event group.
	/// </summary>
	public interface IIfcCancelPosEventsGroup
	{
		/// <summary>
		/// Cancelposevent.
		/// </summary>
		/// <param name="result">
		/// The result code.
		/// </param>
		
		void CancelPosEvent(out IfcResult result);
	}
}
