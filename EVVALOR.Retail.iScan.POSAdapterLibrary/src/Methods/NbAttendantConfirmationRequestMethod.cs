/*
 * Encodes the nbAttendantConfirmationRequest call in posEventsGroup, which sends a confirmation
 * descriptor and a handling-policy string and replies with only a result object. ReadReturnFrom
 * wraps that result in a new return object stored in Returned, and WriteReturnTo reads it back
 * through NbAttendantConfirmationRequestReturn.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {

	public class NbAttendantConfirmationRequestMethod : BasicMethod {

    private IfcNbAttConfDescriptor nbAttConfDescriptor;
    /// <summary>
    /// The handling policy is sent as a plain string, and no set of allowed values is checked here.
    /// </summary>
    private string handlingPolicy;

    public NbAttendantConfirmationRequestMethod() {
			
		}
		public NbAttendantConfirmationRequestMethod(IfcNbAttConfDescriptor nbAttConfDescriptor
			 ,string handlingPolicy
		) {
			this.nbAttConfDescriptor = nbAttConfDescriptor;
			this.handlingPolicy = handlingPolicy;
		}

    public IfcNbAttConfDescriptor NbAttConfDescriptor {
      get { return nbAttConfDescriptor; }
      set { nbAttConfDescriptor = value; }
    }

    public string HandlingPolicy {
      get { return handlingPolicy; }
      set { handlingPolicy = value; }
    }

    public override string MethodName() {
      return "nbAttendantConfirmationRequest";
    }

    /// <summary>
    /// The descriptor is written before the policy and read back in that order, so changing only
    /// one side would misread the stream.
    /// </summary>
    public override void WriteParametersTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectTo(nbAttConfDescriptor, output);
      IfcAbstractObject.AppendStringTo(handlingPolicy, output);
    }

    public override void ReadParametersFrom(DataInput input) {
      nbAttConfDescriptor = (IfcNbAttConfDescriptor)IfcAbstractObject.ReadIfcObjectFrom(input);
      handlingPolicy = IfcAbstractObject.ReadStringFrom(input);
    }

    /// <summary>
    /// Only Result is sent. If Returned is null, reading Result throws, and a Returned of another
    /// type fails the cast.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectTo(NbAttendantConfirmationRequestReturn().Result, output);
    }

    public override void ReadReturnFrom(DataInput input) {
      var ret = new IfcNbAttendantConfirmationRequestReturn();
      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
      Returned = ret;
    }

    public IfcNbAttendantConfirmationRequestReturn NbAttendantConfirmationRequestReturn() {
      return (IfcNbAttendantConfirmationRequestReturn)Returned;
    }

    public override string GroupId() {
      return "posEventsGroup";
    }
	}
}
