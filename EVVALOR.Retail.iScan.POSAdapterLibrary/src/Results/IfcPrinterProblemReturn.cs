using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// This is the return object for the printerProblem method.
    /// </summary>
    public class IfcPrinterProblemReturn : BasicReturn
    {
        /// <summary>
        /// The result of the method call.
        /// </summary>
        private IfcResult result;

        /// <summary>
        /// Attribute result.
        /// </summary>
        public IfcResult Result
        {
            set
            {
                result = value;
            }

            get
            {
                return result;
            }
        }
    }
}
