/*
 * Names four method group ids as string constants. Each method class in this document returns the
 * main one from GroupId, as a literal.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public abstract class MethodGroupIds {
    public const string METHOD_GROUP_ID_MAIN = "mainGroup";
    public const string METHOD_GROUP_ID_CANCEL = "cancelGroup";
    public const string METHOD_GROUP_ID_POS_EVENTS = "posEventsGroup";
    public const string METHOD_GROUP_ID_CANCEL_POS_EVENTS = "cancelPosEventsGroup";
}

}
