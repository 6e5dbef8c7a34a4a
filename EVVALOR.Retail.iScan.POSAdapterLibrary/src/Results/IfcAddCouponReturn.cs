/*
 * Holds the reply to adding a coupon as three plain properties: error details, POS status and
 * result. No property is checked, and each stays null until set.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
public class IfcAddCouponReturn: BasicReturn {
	
	private	IfcErrorDetails errorDetails;
	private IfcPOSStatus posStatus;
	private IfcResult result;

	public IfcErrorDetails ErrorDetails {
		set {
			errorDetails = value;
		}
		get {
			return errorDetails;
		}
	}

	public IfcPOSStatus PosStatus {
		set {
			posStatus = value;
		}
		get {
			return posStatus;
		}
	}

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
