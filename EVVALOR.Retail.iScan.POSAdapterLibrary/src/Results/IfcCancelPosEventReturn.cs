/*
 * Wraps the reply to cancelling a POS event; the only value it carries is a settable result
 * object.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
  [System.Reflection.Obfuscation(ApplyToMembers=false)]
  public class IfcCancelPosEventReturn: BasicReturn
  {
    private IfcResult result;

    public IfcResult Result
    {
      get { return result; }
      set { result = value; }
    }
  }
}
