using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents functions return value for CustomerStatusText call.
    /// </summary>
    public class IfcCustomerStatusTextReturn : BasicReturn
    {
        private IfcResult result;

        public IfcResult Result
        {
            get { return this.result; }
            set { this.result = value; }
        }
    }
}
