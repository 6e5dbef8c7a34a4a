/*
 * Holds the reply to unpreparing a payment as POS status, result and failure reason, all plain
 * properties with no checks, each null until assigned.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
public class IfcUnpreparePaymentReturn: BasicReturn {
	
	private IfcPOSStatus posStatus;
	private IfcResult result;
	private	IfcMessage failureReason;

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

	public IfcMessage FailureReason {
		set {
			failureReason = value;
		}
		get {
			return failureReason;
		}
	}
}
}
