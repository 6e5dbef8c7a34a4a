/*
 * Encodes the priceChange call in mainGroup, which sends authentication data and price change info
 * and replies with a POS status, a result and a failure message. In each writer and reader pair,
 * each read takes the next value in the sequence it was written. The decoded reply is kept in
 * Returned and cast back by PriceChangeReturn.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {

	public class PriceChangeMethod : BasicMethod {

    private IfcAuthenticationData authenticationData;
    private IfcPriceChangeInfo info;

    public PriceChangeMethod() {
			
		}
		/// <summary>
		/// Either argument may be null, because no check is made before the values are written.
		/// </summary>
		public PriceChangeMethod(IfcAuthenticationData authenticationData
			 ,IfcPriceChangeInfo info
		) {
			this.authenticationData = authenticationData;
			this.info = info;
		}

    public IfcAuthenticationData AuthenticationData {
      get { return authenticationData; }
      set { authenticationData = value; }
    }

    public IfcPriceChangeInfo Info {
      get { return info; }
      set { info = value; }
    }

    public override string MethodName() {
      return "priceChange";
    }

    public override void WriteParametersTo( DataOutput output) {
      IfcAbstractObject.AppendIfcObjectTo(authenticationData, output);
      IfcAbstractObject.AppendIfcObjectTo(info, output);
    }

    public override void ReadParametersFrom(DataInput input) {
      authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
      info = (IfcPriceChangeInfo)IfcAbstractObject.ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// The order here is status, then result, then failure reason, matching ReadReturnFrom. Each
    /// line casts Returned again, so Returned must be a non-null IfcPriceChangeReturn.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
      IfcAbstractObject.AppendIfcObjectTo(PriceChangeReturn().PosStatus, output);
      IfcAbstractObject.AppendIfcObjectTo(PriceChangeReturn().Result, output);
      IfcAbstractObject.AppendIfcObjectTo(PriceChangeReturn().FailureReason, output);
    }

    public override void ReadReturnFrom(DataInput input) {
      var ret = new IfcPriceChangeReturn();
      ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);
      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);
      // A non-null object of any type other than IfcMessage throws InvalidCastException here.
      ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);
      Returned = ret;
    }

    public IfcPriceChangeReturn PriceChangeReturn() {
      return (IfcPriceChangeReturn)Returned;
    }

    public override string GroupId() {
      return "mainGroup";
    }
	}
}
