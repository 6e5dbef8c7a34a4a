/*
 * Represents the "addItemList" remote call. It sends authentication data and a list of objects,
 * and gets back a POS status, a result and a failure message. The caller fills the parameters,
 * writes them and reads the return. The receiving side reads the parameters, sets Returned and
 * writes the return. Each write method and its matching read method must use the same field order.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using System.Collections;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods {

public class AddItemListMethod : BasicMethod {
    private IfcAuthenticationData authenticationData;
    /// <summary>
    /// A non-generic IList. Its elements are written and read through the collection helpers in
    /// BasicMethod.
    /// </summary>
    private IList infos;

    public AddItemListMethod() {
    }

    /// <summary>
    /// Both values are stored as given. A null list or null authentication data is not rejected
    /// here.
    /// </summary>
    public AddItemListMethod(IfcAuthenticationData authenticationData, IList infos) {
        this.authenticationData = authenticationData;
        this.infos = infos;
    }

    public IfcAuthenticationData AuthenticationData { 
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public IList Infos { 
        get { return infos; } 
        set { infos = value; }
    }

    public override string MethodName() {
        return "addItemList";
    }

    /// <summary>
    /// Authentication data first, then the collection. ReadParametersFrom relies on this order.
    /// </summary>
    public override void WriteParametersTo(DataOutput output) {
        AppendIfcObjectTo(authenticationData, output);
        AppendIfcObjectCollectionTo(infos, output);
    }

    /// <summary>
    /// Reads fields in the order WriteParametersTo wrote them. Infos is replaced by whatever list
    /// ReadIfcObjectCollectionFrom returns.
    /// </summary>
    public override void ReadParametersFrom(DataInput input) {
        authenticationData = (IfcAuthenticationData)ReadIfcObjectFrom(input);
        infos = ReadIfcObjectCollectionFrom(input);
    }

    /// <summary>
    /// Needs Returned to hold an IfcAddItemListReturn: if it is null this throws
    /// NullReferenceException, and if it is another type the cast throws. Fields go out as
    /// PosStatus, Result, FailureReason.
    /// </summary>
    public override void WriteReturnTo(DataOutput output) {
        AppendIfcObjectTo(AddItemListReturn().PosStatus, output);
        AppendIfcObjectTo(AddItemListReturn().Result, output);
        AppendIfcObjectTo(AddItemListReturn().FailureReason, output);
    }

    /// <summary>
    /// Builds a new return object from the three fields in WriteReturnTo's order. It then stores
    /// the object in Returned, where AddItemListReturn can reach it.
    /// </summary>
    public override void ReadReturnFrom(DataInput input) {
        IfcAddItemListReturn aReturn = new IfcAddItemListReturn();
        aReturn.PosStatus = (IfcPOSStatus)ReadIfcObjectFrom(input);
        aReturn.Result = (IfcResult)ReadIfcObjectFrom(input);
        aReturn.FailureReason = (IfcMessage)ReadIfcObjectFrom(input);
        this.Returned = aReturn;
    }

    public IfcAddItemListReturn AddItemListReturn() {
        return (IfcAddItemListReturn)(this.Returned);
    }

    /// <summary>
    /// Returns the literal "mainGroup", the same value as MethodGroupIds.METHOD_GROUP_ID_MAIN.
    /// </summary>
    public override String GroupId() {
        return "mainGroup";
    }
}

}
