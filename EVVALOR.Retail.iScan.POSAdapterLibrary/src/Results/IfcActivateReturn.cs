/*
 * Holds the reply to the activate call, which is a single IfcResult; ActivateMethod.ReadReturnFrom
 * fills it and ActivateMethod.WriteReturnTo writes it out.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results

{

  ///<summary>

  ///Class containing returned data structure of IfcActivateReturn

  ///</summary>

  public class IfcActivateReturn : BasicReturn

  {

    private IfcResult result;

    public IfcResult Result

    {

      get { return result; }

      set { this.result = value; }

    }

  }

}
