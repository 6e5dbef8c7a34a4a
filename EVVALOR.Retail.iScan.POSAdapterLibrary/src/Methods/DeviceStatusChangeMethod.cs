using System;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// invokes iScan's deviceStatusChange method.
    /// </summary>    
    public class DeviceStatusChangeMethod : BasicMethod
    {
        private String device;
        private String property;
        private String value;
    
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DeviceStatusChangeMethod()
        {
        }
    
        #region utility function
    
        /// <summary>
        /// Constructs a DeviceStatusChangeMethod with the
        /// given parameter values.
        /// </summary>
        /// <param name="device">the device, or null</param>
        /// <param name="property">the property, or null</param>
        /// <param name="value">the value, or null</param>
        public DeviceStatusChangeMethod(String device, String property, String value)
        {
            this.device = device;
            this.property = property;
            this.value = value;
        }
    
        #endregion
    
        /// <summary>
        /// Device, or null
        /// </summary>
        public String Device
        {
            get { return device; }
            set { this.device = value; }
        }
    
        /// <summary>
        /// Property, or null
        /// </summary>
        public String Property
        {
            get { return property; }
            set { this.property = value; }
        }
    
        /// <summary>
        /// Value, or null
        /// </summary>
        public String Value
        {
            get { return value; }
            set { this.value = value; }
        }
        
        public override String MethodName()
        {
            return "deviceStatusChange";
        }
        
        public override void WriteParametersTo(StreamIO.DataOutput output)
        {
    	    IfcAbstractObject.AppendStringTo(device, output);
    	    IfcAbstractObject.AppendStringTo(property, output);
    	    IfcAbstractObject.AppendStringTo(value, output);
    	}
        
        public override void ReadParametersFrom(StreamIO.DataInput input)
        {
    	    device = IfcAbstractObject.ReadStringFrom(input);
    	    property = IfcAbstractObject.ReadStringFrom(input);
    	    value = IfcAbstractObject.ReadStringFrom(input);
    	}
        
        public override void WriteReturnTo(StreamIO.DataOutput output)
        {
    	    IfcAbstractObject.AppendIfcObjectTo(DeviceStatusChangeReturn().Result, output);
    	}
        
        /// <summary>
        /// Reads result data from the given input and sets Returned.
        /// </summary>
        /// <param name="input">the input to read from</param>
        public override void ReadReturnFrom(StreamIO.DataInput input)
        {
    	    IfcDeviceStatusChangeReturn result = new IfcDeviceStatusChangeReturn();
    	    result.Result = (DataObjects.IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
    	    this.Returned = result;
        }
        
        public IfcDeviceStatusChangeReturn DeviceStatusChangeReturn()
        {
    	    return (IfcDeviceStatusChangeReturn)Returned;
    	}
        
        /// <summary>
        /// Returns the group id for this method.
        /// </summary>
        /// <returns>the group id</returns>
        public override String GroupId()
        {
            return "posEventsGroup";
        }
    }
}
