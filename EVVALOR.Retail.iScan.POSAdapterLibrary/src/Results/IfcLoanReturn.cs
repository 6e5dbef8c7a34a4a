using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// This is the return object for the Loan method.
    /// </summary>
    public class IfcLoanReturn : BasicReturn
    {
        /// <summary>
        /// The POS state, if successful.
        /// </summary>
        private IfcPOSStatus posStatus;
        /// <summary>
        /// The result of the method call.
        /// </summary>
        private IfcResult result;
        /// <summary>
        /// Detailed reason in addition to the result above, if possible.
        /// </summary>
        private IfcMessage failureReason;

        /// <summary>
        /// Attribute posStatus.
        /// </summary>
        public IfcPOSStatus PosStatus
        {
            set
            {
                posStatus = value;
            }

            get
            {
                return posStatus;
            }
        }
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
        /// <summary>
        /// Attribute failureReason.
        /// </summary>
        public IfcMessage FailureReason
        {
            set
            {
                failureReason = value;
            }

            get
            {
                return failureReason;
            }
        }
    }
}
