/*
 * Represents the "startTransaction" remote call. It sends authentication data, a language id
 * string and a sales-return flag, and gets back a POS status, a result and a failure message. The
 * parameters and the return are each written and read as a fixed sequence, so each write method
 * and its read partner must change together.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {
public class StartTransactionMethod : BasicMethod {
    private IfcAuthenticationData authenticationData;
    /// <summary>
    /// Written and read as a plain string, with no check of its format here.
    /// </summary>
    private String languageId;
    private bool salesReturn;

    public StartTransactionMethod() {
    }

    /// <summary>
    /// Stores the three values unchanged. Because the flag is a bool, the parameterless constructor
    /// leaves it false.
    /// </summary>
    public StartTransactionMethod(IfcAuthenticationData authenticationData, String languageId, bool salesReturn) {
        this.authenticationData = authenticationData;
        this.languageId = languageId;
        this.salesReturn = salesReturn;
    }

    public IfcAuthenticationData AuthenticationData { 
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public String LanguageId { 
        get { return languageId; } 
        set { languageId = value; }
    }

    public bool SalesReturn { 
        get { return salesReturn; } 
        set { salesReturn = value; }
    }

    public override string MethodName() {
        return "startTransaction";
    }

    /// <summary>
    /// The order is object, string, bool. ReadParametersFrom reads the same three in the same
    /// order, and swapping the string and the bool would misread both.
    /// </summary>
    public override void WriteParametersTo(DataOutput output) {
        AppendIfcObjectTo(authenticationData, output);
        AppendStringTo(languageId, output);
        AppendBoolTo(salesReturn, output);
    }

    /// <summary>
    /// Overwrites all three fields with what was read.
    /// </summary>
    public override void ReadParametersFrom(DataInput input) {
        authenticationData = (IfcAuthenticationData)ReadIfcObjectFrom(input);
        languageId = ReadStringFrom(input);
        salesReturn = ReadBoolFrom(input);
    }

    /// <summary>
    /// Throws if Returned is null or is not an IfcStartTransactionReturn. Writes PosStatus, Result,
    /// FailureReason.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
        AppendIfcObjectTo(StartTransactionReturn().PosStatus, output);
        AppendIfcObjectTo(StartTransactionReturn().Result, output);
        AppendIfcObjectTo(StartTransactionReturn().FailureReason, output);
    }

    /// <summary>
    /// Reads the three return fields in WriteReturnTo's order. It casts each to its type, then
    /// stores the new return in Returned.
    /// </summary>
    public override void ReadReturnFrom(DataInput input) {
        IfcStartTransactionReturn aReturn = new IfcStartTransactionReturn();
        aReturn.PosStatus = (IfcPOSStatus)ReadIfcObjectFrom(input);
        aReturn.Result = (IfcResult)ReadIfcObjectFrom(input);
        aReturn.FailureReason = (IfcMessage)ReadIfcObjectFrom(input);
        this.Returned = aReturn;
    }

    public IfcStartTransactionReturn StartTransactionReturn() {
        return (IfcStartTransactionReturn)(this.Returned);
    }

    /// <summary>
    /// Returns the literal "mainGroup", equal to MethodGroupIds.METHOD_GROUP_ID_MAIN.
    /// </summary>
    public override String GroupId() {
        return "mainGroup";
    }
}

}
