using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents functions return value for ProcessCustomerCard call.
    /// </summary>
    public class IfcProcessCustomerCardReturn : BasicReturn
    {
        private IfcErrorDetails errorDetails;
        private IfcPOSStatus posStatus;
        private IfcResult result;

        /// <summary>
        /// Error details if there were errors.
        /// </summary>
        public IfcErrorDetails ErrorDetails
        {
            get
            {
                return this.errorDetails;
            }
            set
            {
                this.errorDetails = value;
            }
        }

        /// <summary>
        /// Last known POS status.
        /// </summary>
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
        public IfcProcessCustomerCardReturn()
        {
        }
    }
}
