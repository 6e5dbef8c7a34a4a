/*
 * Describes the parameterless getDeviceStatusList call in posEventsGroup, which writes no
 * parameters and replies with a device status list followed by a result object. ReadReturnFrom
 * builds the return object and stores it in Returned, and GetDeviceStatusListReturn casts it back.
 * WriteReturnTo reads through that same cast, so Returned must hold an
 * IfcGetDeviceStatusListReturn before it runs.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {

	public class GetDeviceStatusListMethod : BasicMethod {

    public GetDeviceStatusListMethod() {
			
		}

    public override string MethodName() {
      return "getDeviceStatusList";
    }

    public override void WriteParametersTo(DataOutput output) {
      // no parameters
    }

    public override void ReadParametersFrom(DataInput input) {
      // no parameters
    }

    public override void WriteReturnTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectCollectionTo(GetDeviceStatusListReturn().DeviceStatusList, output);
      IfcAbstractObject.AppendIfcObjectTo(GetDeviceStatusListReturn().Result, output);
    }

    public override void ReadReturnFrom(DataInput input) {
      var ret = new IfcGetDeviceStatusListReturn();
      ret.DeviceStatusList = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
      Returned = ret;
    }

    public IfcGetDeviceStatusListReturn GetDeviceStatusListReturn() {
      return (IfcGetDeviceStatusListReturn)Returned;
    }

    public override string GroupId() {
      return "posEventsGroup";
    }
	}
}
