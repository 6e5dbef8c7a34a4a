using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents functions return value for SignOn call.
    /// </summary>
    public class IfcSignOnReturn : BasicReturn
    {
        private IfcPOSStatus posStatus;
        private IfcResult result;
        private IfcMessage failureReason;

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
        /// Failure reason.
        /// </summary>
        public IfcMessage FailureReason
        {
            get
            {
                return this.failureReason;
            }
            set
            {
                this.failureReason = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IfcSignOnReturn()
        {
        }
    }
}
