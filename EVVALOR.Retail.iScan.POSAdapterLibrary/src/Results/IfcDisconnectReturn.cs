using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results {
/// <summary>
/// Holds the return of a disconnect call, which is a single result that stays null until it is set.
/// </summary>
public class IfcDisconnectReturn : BasicReturn {

    private IfcResult result;

    public IfcResult Result { 
        get { return result; }
        set { result = value; }
    }
}

}
