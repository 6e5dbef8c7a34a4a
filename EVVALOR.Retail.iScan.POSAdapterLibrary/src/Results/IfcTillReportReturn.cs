/*
 * Carries the outcome of a till report call as three settable properties: the POS status, the
 * result and a failure message. The class itself has no serialization code.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    public class IfcTillReportReturn : BasicReturn
    {
        private IfcPOSStatus posStatus;
        private IfcResult result;
        private IfcMessage failureReason;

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
