using System;
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// The object returned from the getDeviceStatusList method.
    /// </summary>
    public class IfcGetDeviceStatusListReturn : BasicReturn
    {
        /// <summary>
        /// list of all known  device status.
        /// </summary>
        private IList deviceStatusList;
        /// <summary>
        /// The result of the method call.
        /// </summary>
        private IfcResult result;

        /// <summary>
        /// Attribute deviceStatusList.
        /// </summary>
        public IList DeviceStatusList
        {
            set
            {
                deviceStatusList = value;
            }

            get
            {
                return deviceStatusList;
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
    }
}
