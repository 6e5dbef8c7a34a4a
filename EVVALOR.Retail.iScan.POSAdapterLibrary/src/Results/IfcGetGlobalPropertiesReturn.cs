/*
 * Holds a reply made of global properties, a result, and a failure message as three settable
 * references with no logic of their own. Any of them may be left null, and they can be set in any
 * order.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;


using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results

{

  ///<summary>

  ///Class containing returned data structure of IfcGetGlobalPropertiesReturn

  ///</summary>

  public class IfcGetGlobalPropertiesReturn : BasicReturn

  {

    private IfcGlobalProperties globalProperties;

    public IfcGlobalProperties GlobalProperties

    {

      get { return globalProperties; }

      set { this.globalProperties = value; }

    }

    

    private IfcResult result;

    public IfcResult Result

    {

      get { return result; }

      set { this.result = value; }

    }

    

    /// <summary>
    /// FailureReason is an IfcMessage, the same type that addTender and preparePayment replies use
    /// for their failure reason.
    /// </summary>
    private IfcMessage failureReason;

    public IfcMessage FailureReason

    {

      get { return failureReason; }

      set { this.failureReason = value; }

    }

  }

}
