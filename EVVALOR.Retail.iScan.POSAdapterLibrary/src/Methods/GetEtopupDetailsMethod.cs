/*
 * Encodes the getEtopupDetails call in mainGroup, which sends authentication data and card info
 * and replies with top-up descriptors, a provider description, a result, error details and a
 * POS-status-changed flag. In each writer and reader pair, each read takes the next value the
 * writer put on the stream, so the order must match. The decoded reply is kept in Returned and
 * reached through GetEtopupDetailsReturn.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {

	public class GetEtopupDetailsMethod : BasicMethod {

    private IfcAuthenticationData authenticationData;
    private IfcCardInfo info;

    /// <summary>
    /// This constructor leaves both parameters null until they are set or filled by
    /// ReadParametersFrom.
    /// </summary>
    public GetEtopupDetailsMethod() {
			
		}
		public GetEtopupDetailsMethod(IfcAuthenticationData authenticationData
			 ,IfcCardInfo info
		) {
			this.authenticationData = authenticationData;
			this.info = info;
		}

    public IfcAuthenticationData AuthenticationData {
      get { return authenticationData; }
      set { authenticationData = value; }
    }

    public IfcCardInfo Info {
      get { return info; }
      set { info = value; }
    }

    public override string MethodName() {
      return "getEtopupDetails";
    }

    public override void WriteParametersTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
      IfcAbstractObject.AppendIfcObjectTo(info, output);
    }

    public override void ReadParametersFrom(DataInput input) {
      // A null read passes these casts, but an object of another type throws InvalidCastException.
      authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
      info = (IfcCardInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// Every value here casts Returned again. If Returned is null, the first property access throws
    /// NullReferenceException.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectCollectionTo(GetEtopupDetailsReturn().EtopupDescriptors, output);
      IfcAbstractObject.AppendStringTo(GetEtopupDetailsReturn().ProviderDescription, output);
      IfcAbstractObject.AppendIfcObjectTo(GetEtopupDetailsReturn().Result, output);
      IfcAbstractObject.AppendIfcObjectTo(GetEtopupDetailsReturn().ErrorDetails, output);
      IfcAbstractObject.AppendBoolTo(GetEtopupDetailsReturn().PosStatusChanged, output);
    }

    public override void ReadReturnFrom(DataInput input) {
      var ret = new IfcGetEtopupDetailsReturn();
      ret.EtopupDescriptors = IfcAbstractObject.ReadIfcObjectCollectionFrom(input);
      ret.ProviderDescription = IfcAbstractObject.ReadStringFrom(input);
      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
      ret.ErrorDetails = (IfcErrorDetails)IfcAbstractObject.ReadIfcObjectFrom(input);
      ret.PosStatusChanged = IfcAbstractObject.ReadBoolFrom(input);
      Returned = ret;
    }

    public IfcGetEtopupDetailsReturn GetEtopupDetailsReturn() {
      return (IfcGetEtopupDetailsReturn)Returned;
    }

    public override string GroupId() {
      return "mainGroup";
    }
	}
}
