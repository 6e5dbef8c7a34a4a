using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Represents method's return value for AttendantConfirmationRequest method.
    /// </summary>
    public class IfcAttendantConfirmationRequestReturn : BasicReturn
    {
        private IfcAuthenticationData authenticationData;
        private string response;
        private IfcResult result;

        /// <summary>
        /// Returns attendant authentication info of the attendant who submitted the response (prior to attendant timeout).
        /// </summary>
        public IfcAuthenticationData AuthenticationData
        {
            get
            {
                return this.authenticationData;
            }
            set
            {
                this.authenticationData = value;
            }
        }

        /// <summary>
        /// Hex coded BLOB representing message input from attendant (XML formatted info).
        /// </summary>
        public string Response
        {
            get
            {
                return this.response;
            }
            set
            {
                this.response = value;
            }
        }

        /// <summary>
        /// Operation result.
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
        public IfcAttendantConfirmationRequestReturn()
        {
        }
    }
}
