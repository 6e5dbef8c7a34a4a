/*
 * Holds the IfcResult shared by the return types that derive from it, such as IfcStatusReturn.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	using IfcResult = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcResult;
	
	public class IfcReturn
	{
		private IfcResult result;
		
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
