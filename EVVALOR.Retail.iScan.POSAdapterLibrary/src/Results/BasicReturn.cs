namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Results
{
    /// <summary>
    /// Superclass of the return objects of all methods.
    /// </summary>
    public abstract class BasicReturn
    {
    }
}
