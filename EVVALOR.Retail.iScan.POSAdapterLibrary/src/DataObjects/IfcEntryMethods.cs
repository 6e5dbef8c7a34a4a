/*
 * Defines string constants that record how an entry was made. Each one pairs who acted, the
 * customer or the attendant, with how the input arrived: keyed, scanned, selected or swiped.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
/// <summary>
/// The class is abstract and holds only constants, so it is never instantiated and is used only
/// through its names.
/// </summary>
public abstract class IfcEntryMethods {

    public const string CUSTOMER_KEYED = "customer keyed";
    public const string CUSTOMER_SCANNED = "customer scanned";
    public const string CUSTOMER_SELECTED = "customer selected";

    /// <summary>
    /// The swiped values sit apart from the keyed, scanned and selected trio but are ordinary
    /// string constants like the rest.
    /// </summary>
    public const string CUSTOMER_SWIPED = "customer swiped";

    public const string ATTENDANT_KEYED = "attendant keyed";
    public const string ATTENDANT_SCANNED = "attendant scanned";
    public const string ATTENDANT_SELECTED = "attendant selected";

    public const string ATTENDANT_SWIPED = "attendant swiped";
}

}
