/*
 * Holds a receipt count, an IfcPOSStatus, an IfcResult and an IfcMessage failure reason through
 * plain properties with no logic.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{    
    public class IfcTransactionFinishedReturn : BasicReturn
    {
        /// <summary>
        /// An int that starts at zero rather than null, so an unset count cannot be told apart from
        /// an explicit zero.
        /// </summary>
        private int numberOfReceipts;
        private IfcPOSStatus posStatus;
        private IfcResult result;
        private IfcMessage failureReason;
    
        public int NumberOfReceipts
        {
            get { return numberOfReceipts; }
            set { numberOfReceipts = value; }
        }
    
        public IfcPOSStatus PosStatus
        {
            get { return posStatus; }
            set { posStatus = value; }
        }
    
        public IfcResult Result
        {
            get { return result; }
            set { result = value; }
        }
    
        public IfcMessage FailureReason
        {
            get { return failureReason; }
            set { failureReason = value; }
        }
    }
}
