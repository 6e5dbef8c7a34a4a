using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
/// <summary>
/// Represents the "processCustomerCard" remote call. It sends authentication data and an
/// IfcCardInfo, and gets back error details, a POS status and a result. Its return order differs
/// from the other methods here, because ErrorDetails comes first. WriteReturnTo and ReadReturnFrom
/// must keep that order between them.
/// </summary>
public class ProcessCustomerCardMethod : BasicMethod {
    private IfcAuthenticationData authenticationData;
    /// <summary>
    /// Each call sends a single card object rather than a list.
    /// </summary>
    private IfcCardInfo info;

    public ProcessCustomerCardMethod() {
    }

    public ProcessCustomerCardMethod(IfcAuthenticationData authenticationData, IfcCardInfo info) {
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
        return "processCustomerCard";
    }

    /// <summary>
    /// Authentication data, then the card info. The reader casts the second object to IfcCardInfo,
    /// so sending another type makes the cast throw on the receiving side.
    /// </summary>
    public override void WriteParametersTo(DataOutput output) {
        AppendIfcObjectTo(authenticationData, output);
        AppendIfcObjectTo(info, output);
    }

    public override void ReadParametersFrom(DataInput input) {
        authenticationData = (IfcAuthenticationData)ReadIfcObjectFrom(input);
        info = (IfcCardInfo)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// Writes ErrorDetails, PosStatus, Result in that order. This differs from the PosStatus-first
    /// order of the other return types. Throws if Returned is null or of another type.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
        AppendIfcObjectTo(ProcessCustomerCardReturn().ErrorDetails, output);
        AppendIfcObjectTo(ProcessCustomerCardReturn().PosStatus, output);
        AppendIfcObjectTo(ProcessCustomerCardReturn().Result, output);
    }

    /// <summary>
    /// Reads the three fields in the order WriteReturnTo writes them and stores the new
    /// IfcProcessCustomerCardReturn in Returned.
    /// </summary>
    public override void ReadReturnFrom(DataInput input) {
        IfcProcessCustomerCardReturn aReturn = new IfcProcessCustomerCardReturn();
        aReturn.ErrorDetails = (IfcErrorDetails)ReadIfcObjectFrom(input);
        aReturn.PosStatus = (IfcPOSStatus)ReadIfcObjectFrom(input);
        aReturn.Result = (IfcResult)ReadIfcObjectFrom(input);
        this.Returned = aReturn;
    }

    /// <summary>
    /// Returns null until Returned has been set.
    /// </summary>
    public IfcProcessCustomerCardReturn ProcessCustomerCardReturn() {
        return (IfcProcessCustomerCardReturn)(this.Returned);
    }

    /// <summary>
    /// Returns the literal "mainGroup", the same value as MethodGroupIds.METHOD_GROUP_ID_MAIN.
    /// </summary>
    public override String GroupId() {
        return "mainGroup";
    }
}

}
