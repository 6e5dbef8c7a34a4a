/*
 * Holds the reply of the attendant confirmation request call, which is a single result object that
 * stays null until set.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
public class IfcNbAttendantConfirmationRequestReturn: BasicReturn {
	
	private	IfcResult result;

	public IfcResult Result {
		set {
			result = value;
		}
		get {
			return result;
		}
	}
}
}
