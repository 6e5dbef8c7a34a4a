using System;

using EVVALOR.Retail.iScan.POSAdapterLibrary;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{    
    /// <summary>
    /// invokes iScan's cancelPosEvent method.
    /// </summary>
    public class CancelPosEventMethod : BasicMethod
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CancelPosEventMethod()
        {
        }
        
        public override String MethodName()
        {
            return "cancelPosEvent";
        }
        
        public override void WriteParametersTo(StreamIO.DataOutput output)
        {
    	    // method has no input values
    	}
        
        public override void ReadParametersFrom(StreamIO.DataInput input)
        {
    	    // method has no input values
    	}
        
        public override void WriteReturnTo(StreamIO.DataOutput output)
        {
    	    IfcAbstractObject.AppendIfcObjectTo(CancelPosEventReturn().Result, output);
    	}
        
        /// <summary>
        /// Reads result data from the given input and sets Returned.
        /// </summary>
        /// <param name="input">the input to read from</param>
        public override void ReadReturnFrom(StreamIO.DataInput input)
        {
    	    IfcCancelPosEventReturn result = new IfcCancelPosEventReturn();
    	    result.Result = (DataObjects.IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
    	    this.Returned = result;
        }
        
        public IfcCancelPosEventReturn CancelPosEventReturn()
        {
    	    return (IfcCancelPosEventReturn)Returned;
    	}
        
        /// <summary>
        /// Returns the group id for this method.
        /// </summary>
        /// <returns>the group id</returns>
        public override String GroupId()
        {
            return "cancelPosEventsGroup";
        }
    }
}
