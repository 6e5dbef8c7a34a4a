/*
 * Represents the "checkError" remote call. Its only parameter is the authentication data, and its
 * return holds a POS status and a result. The write and read methods for parameters must agree on
 * order, and so must the pair for the return. WriteReturnTo also needs Returned to be set first.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class CheckErrorMethod : BasicMethod {
    private IfcAuthenticationData authenticationData;

    public CheckErrorMethod() {
    }

    public CheckErrorMethod(IfcAuthenticationData authenticationData) {
        this.authenticationData = authenticationData;
    }

    public IfcAuthenticationData AuthenticationData { 
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public override string MethodName() {
        return "checkError";
    }

    public override void WriteParametersTo(DataOutput output) {
        // The whole parameter block is this one object.
        AppendIfcObjectTo(authenticationData, output);
    }

    public override void ReadParametersFrom(DataInput input) {
        authenticationData = (IfcAuthenticationData)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// Throws if Returned is null or is not an IfcCheckErrorReturn. Writes PosStatus, then Result.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
        AppendIfcObjectTo(CheckErrorReturn().PosStatus, output);
        AppendIfcObjectTo(CheckErrorReturn().Result, output);
    }

    /// <summary>
    /// Reads PosStatus, then Result, matching WriteReturnTo. Reading a third field here would take
    /// bytes from whatever follows on the stream.
    /// </summary>
    public override void ReadReturnFrom(DataInput input) {
        IfcCheckErrorReturn aReturn = new IfcCheckErrorReturn();
        aReturn.PosStatus = (IfcPOSStatus)ReadIfcObjectFrom(input);
        aReturn.Result = (IfcResult)ReadIfcObjectFrom(input);
        this.Returned = aReturn;
    }

    /// <summary>
    /// This is a plain cast of Returned, so it returns null before ReadReturnFrom has run or before
    /// Returned has been set.
    /// </summary>
    public IfcCheckErrorReturn CheckErrorReturn() {
        return (IfcCheckErrorReturn)(this.Returned);
    }

    /// <summary>
    /// Returns the literal "mainGroup", equal to MethodGroupIds.METHOD_GROUP_ID_MAIN.
    /// </summary>
    public override String GroupId() {
        return "mainGroup";
    }
}

}
