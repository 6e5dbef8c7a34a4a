/*
 * Holds the same five values as IfcAttendantInputRequestReturn: IfcAuthenticationData, a response
 * string, IfcMsrData, an entry method string and an IfcResult. Each is a plain property with no
 * checks or serialization here. All start null, and nothing requires any of them to be filled
 * before the object is used.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{    
    public class IfcCustomerInputRequestReturn : BasicReturn
    {
        private IfcAuthenticationData authenticationData;
        private string response;
        private IfcMsrData msrData;
        private string entryMethod;
        private IfcResult result;
    
        public IfcAuthenticationData AuthenticationData
        {
            get { return authenticationData; }
            set { authenticationData = value; }
        }
    
        public string Response
        {
            get { return response; }
            set { response = value; }
        }
    
        public IfcMsrData MsrData
        {
            get { return msrData; }
            set { msrData = value; }
        }
    
        public string EntryMethod
        {
            get { return entryMethod; }
            set { entryMethod = value; }
        }
    
        public IfcResult Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
