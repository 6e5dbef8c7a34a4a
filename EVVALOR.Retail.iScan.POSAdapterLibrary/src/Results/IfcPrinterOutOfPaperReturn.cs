using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents method's return value for PrinterOutOfPaper method.
    /// </summary>
    public class IfcPrinterOutOfPaperReturn : BasicReturn
    {
        private IfcResult result;

        /// <summary>
        /// Result of the function call.
        /// </summary>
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

        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcPrinterOutOfPaperReturn()
        {
        }
    }
}
