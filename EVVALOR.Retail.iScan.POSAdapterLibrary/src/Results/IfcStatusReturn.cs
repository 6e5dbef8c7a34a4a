/*
 * Extends IfcReturn with a POS status, so a derived return object carries both a result and a
 * status; neither class has serialization code, which the method classes supply.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
	using IfcObject = EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts.IfcObject;
	using IfcPOSStatus = EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects.IfcPOSStatus;
	
	public class IfcStatusReturn: IfcReturn
	{
		private IfcPOSStatus posStatus;
		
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
	}
}
