using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
/// <summary>
/// Holds the return of an add-simple-coupon call: error details, a POS status and a result. The
/// accessors are plain, so any property can be null when it is read.
/// </summary>
public class IfcAddSimpleCouponReturn : BasicReturn {

    private IfcErrorDetails errorDetails;
    private IfcPOSStatus posStatus;
    private IfcResult result;

    public IfcErrorDetails ErrorDetails { 
        get { return errorDetails; }
        set { errorDetails = value; }
    }

    public IfcPOSStatus PosStatus { 
        get { return posStatus; }
        set { posStatus = value; }
    }

    public IfcResult Result { 
        get { return result; }
        set { result = value; }
    }
}

}
