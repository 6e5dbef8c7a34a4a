using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
/// <summary>
/// Holds the return of a compute-price call: a final price, a result, a flag saying whether the POS
/// status changed, and a failure message. Only Result and FailureReason are reference types that
/// can be null.
/// </summary>
public class IfcComputePriceReturn : BasicReturn {

    /// <summary>
    /// A long with no unit or scale given here. It defaults to zero until it is set.
    /// </summary>
    private long finalPrice;
    private IfcResult result;
    private bool posStatusChanged;
    private IfcMessage failureReason;
    
    public long FinalPrice { 
        get { return finalPrice; }
        set { finalPrice = value; }
    }

    public IfcResult Result { 
        get { return result; }
        set { result = value; }
    }

    public bool PosStatusChanged { 
        get { return posStatusChanged; }
        set { posStatusChanged = value; }
    }

    public IfcMessage FailureReason { 
        get { return failureReason; }
        set { failureReason = value; }
    }
}

}
