using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents functions return value for Pickup call.
    /// </summary>
    public class IfcPickupReturn : BasicReturn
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
        /// Function call result.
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
        /// Indicates why function has failed (in case of Failure value provided within Result).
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
        public IfcPickupReturn()
        {
        }
    }
}
