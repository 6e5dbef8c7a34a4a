using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary
{
	/// <summary>
	/// Cancel group.
	/// </summary>
	public interface IIfcCancelGroup
	{
		/// <summary>
		/// Cancel.
		/// </summary>
		/// <param name="authenticationData">
		/// The authentication data.<br/>
		/// The authentication data of a previous signOn.
		/// </param>
		/// <param name="result">
		/// The result code.
		/// </param>
		
		void Cancel(IfcAuthenticationData authenticationData, out IfcResult result);
	}
}
