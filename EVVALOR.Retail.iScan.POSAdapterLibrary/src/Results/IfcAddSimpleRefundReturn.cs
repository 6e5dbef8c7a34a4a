/*
 * Holds the decoded reply to a simple refund as three plain settable properties: error details,
 * POS status and result. Any of the three may be null, because nothing here requires them to be
 * set.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
  [System.Reflection.Obfuscation(ApplyToMembers=false)]
  public class IfcAddSimpleRefundReturn: BasicReturn
  {
    private IfcErrorDetails errorDetails;
    private IfcPOSStatus posStatus;
    private IfcResult result;

    public IfcErrorDetails ErrorDetails
    {
      get { return errorDetails; }
      set { errorDetails = value; }
    }

    public IfcPOSStatus PosStatus
    {
      get { return posStatus; }
      set { posStatus = value; }
    }

    public IfcResult Result
    {
      get { return result; }
      set { result = value; }
    }
  }
}
