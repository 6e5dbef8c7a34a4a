/*
 * Holds a single IfcResult as the whole reply, with no status or failure details.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	public class IfcSignatureRequiredReturn : BasicReturn
	{
		private IfcResult result;
		public IfcResult Result
		{
			get{return result;}
			set{result = value;}
		}
	}
}
