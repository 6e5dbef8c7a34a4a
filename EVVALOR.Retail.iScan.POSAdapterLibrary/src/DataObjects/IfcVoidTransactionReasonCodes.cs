/*
 * Defines string constants naming reasons for voiding a transaction, for example for reboot or
 * close.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects {
public abstract class IfcVoidTransactionReasonCodes {

    public const string FOR_REBOOT = "forreboot";
    public const string FOR_CLOSE = "forclose";
    public const string IN_WEIGHT_LEARNING = "inweightlearning";
}

}
