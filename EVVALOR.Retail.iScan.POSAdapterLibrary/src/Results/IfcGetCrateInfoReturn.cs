/*
 * Holds the outcome of a get-crate-info call: a list of crate descriptors, the result, a failure
 * reason and a flag telling whether the POS status changed. It carries that flag instead of the
 * status object itself.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents functions return value for GetCrateInfo call.
    /// </summary>
    public class IfcGetCrateInfoReturn : BasicReturn
    {
        /// <summary>
        /// An untyped IList, so nothing here fixes the element type; it is null until set.
        /// </summary>
        private System.Collections.IList crateDescriptors;
        private IfcResult result;
        private IfcMessage failureReason;
        private bool posStatusChanged;

        public System.Collections.IList CrateDescriptors
        {
            get { return this.crateDescriptors; }
            set { this.crateDescriptors = value; }
        }

        public IfcResult Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        public IfcMessage FailureReason
        {
            get { return this.failureReason; }
            set { this.failureReason = value; }
        }

        public bool PosStatusChanged
        {
            get { return this.posStatusChanged; }
            set { this.posStatusChanged = value; }
        }
    }
}
