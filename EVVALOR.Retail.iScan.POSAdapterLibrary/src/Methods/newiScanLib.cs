/*
 * Six remote-call wrappers built on BasicMethod, each pairing a protocol method name with its
 * parameters and a typed return object. The calling side fills parameters through a constructor or
 * properties and calls WriteParametersTo; the receiving side rebuilds them with
 * ReadParametersFrom. For the reply, the receiver stores a result object in the inherited Returned
 * property and calls WriteReturnTo, and the caller rebuilds it with ReadReturnFrom and reads it
 * through the class's typed accessor. Each Write/Read pair handles the same values in the same
 * order, so a change to one side needs the same change on the other. GroupId puts every method in
 * "mainGroup" except CustomerConfirmationRequestMethod, which uses "posEventsGroup".
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Sends an anomaly, identified by id and described in free text, along with authentication data;
/// the reply carries a POS status, a result and a failure reason.
/// </summary>
public class HandleAnomalyMethod : BasicMethod
{
    private DataObjects.IfcAuthenticationData authenticationData;
    private string id;
    private string description;

    /// <summary>
    /// Leaves all three parameters null, for a receiver that fills them with ReadParametersFrom or
    /// for a caller that sets them through properties.
    /// </summary>
    public HandleAnomalyMethod()
    {}

    public HandleAnomalyMethod(DataObjects.IfcAuthenticationData authenticationData, string id, string description)
    {
        this.authenticationData = authenticationData;
        this.id = id;
        this.description = description;
    }

    public DataObjects.IfcAuthenticationData AuthenticationData
    {
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }


    public override string MethodName()
    {
        return "handleAnomaly";
    }

    /// <summary>
    /// The order is authentication data, id, then description, and ReadParametersFrom must read
    /// them in that order or values land in the wrong fields.
    /// </summary>
    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(authenticationData, output);
        AppendStringTo(id, output);
        AppendStringTo(description, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        // The cast throws InvalidCastException if the object read at this position is of another
        // type; a null read passes through as null.
        authenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
        id = ReadStringFrom(input);
        description = ReadStringFrom(input);
    }

    /// <summary>
    /// Each call to HandleAnomalyReturn() casts Returned again, so Returned must already hold an
    /// IfcHandleAnomalyReturn: another type throws InvalidCastException, and null throws
    /// NullReferenceException on the first property access.
    /// </summary>
    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(HandleAnomalyReturn().PosStatus, output);
        AppendIfcObjectTo(HandleAnomalyReturn().Result, output);
        AppendIfcObjectTo(HandleAnomalyReturn().FailureReason, output);
    }

    /// <summary>
    /// Builds a new return object, reading status, result and failure reason in the order
    /// WriteReturnTo writes them, and only then replaces Returned, so a read that throws partway
    /// leaves the earlier value in place.
    /// </summary>
    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcHandleAnomalyReturn ret = new Results.IfcHandleAnomalyReturn();
        ret.PosStatus = (DataObjects.IfcPOSStatus)ReadIfcObjectFrom(input);
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        ret.FailureReason = (DataObjects.IfcMessage)ReadIfcObjectFrom(input);
        Returned = ret;
    }

    /// <summary>
    /// Typed view of Returned; it yields null before any return has been set or read.
    /// </summary>
    public Results.IfcHandleAnomalyReturn HandleAnomalyReturn()
    {
        return (Results.IfcHandleAnomalyReturn)Returned;
    }

    public override string GroupId()
    {
        return "mainGroup";
    }
}
}
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Asks for details of an item described by an IfcItemDetailsInfo; the reply holds the details, a
/// result, a failure reason and a flag.
/// </summary>
public class GetItemDetailsMethod : BasicMethod
{
    private DataObjects.IfcAuthenticationData authenticationData;
    private DataObjects.IfcItemDetailsInfo info;

    public GetItemDetailsMethod()
    {}

    public GetItemDetailsMethod(DataObjects.IfcAuthenticationData authenticationData, DataObjects.IfcItemDetailsInfo info)
    {
        this.authenticationData = authenticationData;
        this.info = info;
    }

    public DataObjects.IfcAuthenticationData AuthenticationData
    {
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public DataObjects.IfcItemDetailsInfo Info
    {
        get { return info; }
        set { info = value; }
    }


    public override string MethodName()
    {
        return "getItemDetails";
    }

    /// <summary>
    /// Authentication data goes first and the item info second, matching ReadParametersFrom.
    /// </summary>
    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(authenticationData, output);
        AppendIfcObjectTo(info, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        authenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
        info = (DataObjects.IfcItemDetailsInfo)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// The boolean PosStatusChanged is written after the three objects, so ReadReturnFrom reads it
    /// last as well; this is the only return in this file that carries a plain flag.
    /// </summary>
    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(GetItemDetailsReturn().ItemDetails, output);
        AppendIfcObjectTo(GetItemDetailsReturn().Result, output);
        AppendIfcObjectTo(GetItemDetailsReturn().FailureReason, output);
        AppendBoolTo(GetItemDetailsReturn().PosStatusChanged, output);
    }

    /// <summary>
    /// The cast targets are IfcItemDetails, IfcResult and IfcMessage, in that order; changing a
    /// type here requires the same change to the object the sender writes at that position.
    /// </summary>
    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcGetItemDetailsReturn ret = new Results.IfcGetItemDetailsReturn();
        ret.ItemDetails = (DataObjects.IfcItemDetails)ReadIfcObjectFrom(input);
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        ret.FailureReason = (DataObjects.IfcMessage)ReadIfcObjectFrom(input);
        ret.PosStatusChanged = ReadBoolFrom(input);
        Returned = ret;
    }

    public Results.IfcGetItemDetailsReturn GetItemDetailsReturn()
    {
        return (Results.IfcGetItemDetailsReturn)Returned;
    }

    public override string GroupId()
    {
        return "mainGroup";
    }
}
}
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Requests global properties, sending nothing but authentication data; the reply holds the
/// properties, a result and a failure reason.
/// </summary>
public class GetGlobalPropertiesMethod : BasicMethod
{
    private DataObjects.IfcAuthenticationData authenticationData;

    public GetGlobalPropertiesMethod()
    {}

    public GetGlobalPropertiesMethod(DataObjects.IfcAuthenticationData authenticationData)
    {
        this.authenticationData = authenticationData;
    }

    public DataObjects.IfcAuthenticationData AuthenticationData
    {
        get { return authenticationData; }
        set { authenticationData = value; }
    }


    public override string MethodName()
    {
        return "getGlobalProperties";
    }

    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(authenticationData, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        authenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// Requires Returned to hold an IfcGetGlobalPropertiesReturn, for the same reason as the other
    /// WriteReturnTo methods.
    /// </summary>
    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(GetGlobalPropertiesReturn().GlobalProperties, output);
        AppendIfcObjectTo(GetGlobalPropertiesReturn().Result, output);
        AppendIfcObjectTo(GetGlobalPropertiesReturn().FailureReason, output);
    }

    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcGetGlobalPropertiesReturn ret = new Results.IfcGetGlobalPropertiesReturn();
        ret.GlobalProperties = (DataObjects.IfcGlobalProperties)ReadIfcObjectFrom(input);
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        ret.FailureReason = (DataObjects.IfcMessage)ReadIfcObjectFrom(input);
        Returned = ret;
    }

    public Results.IfcGetGlobalPropertiesReturn GetGlobalPropertiesReturn()
    {
        return (Results.IfcGetGlobalPropertiesReturn)Returned;
    }

    public override string GroupId()
    {
        return "mainGroup";
    }
}
}
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Ends a session, sending authentication data and a free-text reason; the reply carries only a
/// result.
/// </summary>
public class DisconnectMethod : BasicMethod
{
    private DataObjects.IfcAuthenticationData authenticationData;
    private string reason;

    public DisconnectMethod()
    {}

    public DisconnectMethod(DataObjects.IfcAuthenticationData authenticationData, string reason)
    {
        this.authenticationData = authenticationData;
        this.reason = reason;
    }

    public DataObjects.IfcAuthenticationData AuthenticationData
    {
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public string Reason
    {
        get { return reason; }
        set { reason = value; }
    }


    public override string MethodName()
    {
        return "disconnect";
    }

    /// <summary>
    /// The reason string follows the authentication object, and ReadParametersFrom reads it in the
    /// same place.
    /// </summary>
    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(authenticationData, output);
        AppendStringTo(reason, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        authenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
        reason = ReadStringFrom(input);
    }

    /// <summary>
    /// Only Result is written, so ReadReturnFrom reads exactly one object; adding a field means
    /// changing both methods.
    /// </summary>
    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(DisconnectReturn().Result, output);
    }

    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcDisconnectReturn ret = new Results.IfcDisconnectReturn();
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        Returned = ret;
    }

    public Results.IfcDisconnectReturn DisconnectReturn()
    {
        return (Results.IfcDisconnectReturn)Returned;
    }

    public override string GroupId()
    {
        return "mainGroup";
    }
}
}
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Asks for a customer confirmation described by an IfcConfirmationDescriptor. Unlike the other
/// methods, it sends no authentication data; authentication data comes back in the reply, together
/// with a response string and a result.
/// </summary>
public class CustomerConfirmationRequestMethod : BasicMethod
{
    private DataObjects.IfcConfirmationDescriptor confirmationDescriptor;

    public CustomerConfirmationRequestMethod()
    {}

    public CustomerConfirmationRequestMethod(DataObjects.IfcConfirmationDescriptor confirmationDescriptor)
    {
        this.confirmationDescriptor = confirmationDescriptor;
    }

    public DataObjects.IfcConfirmationDescriptor ConfirmationDescriptor
    {
        get { return confirmationDescriptor; }
        set { confirmationDescriptor = value; }
    }


    public override string MethodName()
    {
        return "customerConfirmationRequest";
    }

    /// <summary>
    /// The descriptor is the only parameter; a null descriptor is passed on to AppendIfcObjectTo
    /// unchanged.
    /// </summary>
    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(confirmationDescriptor, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        confirmationDescriptor = (DataObjects.IfcConfirmationDescriptor)ReadIfcObjectFrom(input);
    }

    /// <summary>
    /// The response string sits between the two objects, so ReadReturnFrom must read it second,
    /// after the authentication data and before the result.
    /// </summary>
    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(CustomerConfirmationRequestReturn().AuthenticationData, output);
        AppendStringTo(CustomerConfirmationRequestReturn().Response, output);
        AppendIfcObjectTo(CustomerConfirmationRequestReturn().Result, output);
    }

    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcCustomerConfirmationRequestReturn ret = new Results.IfcCustomerConfirmationRequestReturn();
        ret.AuthenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
        ret.Response = ReadStringFrom(input);
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        Returned = ret;
    }

    public Results.IfcCustomerConfirmationRequestReturn CustomerConfirmationRequestReturn()
    {
        return (Results.IfcCustomerConfirmationRequestReturn)Returned;
    }

    /// <summary>
    /// The only method here placed in "posEventsGroup" rather than "mainGroup".
    /// </summary>
    public override string GroupId()
    {
        return "posEventsGroup";
    }
}
}
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
/// <summary>
/// Applies a discount described by an IfcParticularDiscountInfo; the reply has the same shape as
/// HandleAnomalyMethod's: POS status, result and failure reason.
/// </summary>
public class AddParticularDiscountMethod : BasicMethod
{
    private DataObjects.IfcAuthenticationData authenticationData;
    private DataObjects.IfcParticularDiscountInfo info;

    public AddParticularDiscountMethod()
    {}

    public AddParticularDiscountMethod(DataObjects.IfcAuthenticationData authenticationData, DataObjects.IfcParticularDiscountInfo info)
    {
        this.authenticationData = authenticationData;
        this.info = info;
    }

    public DataObjects.IfcAuthenticationData AuthenticationData
    {
        get { return authenticationData; }
        set { authenticationData = value; }
    }

    public DataObjects.IfcParticularDiscountInfo Info
    {
        get { return info; }
        set { info = value; }
    }


    public override string MethodName()
    {
        return "addParticularDiscount";
    }

    /// <summary>
    /// Authentication data comes first and the discount info second, matching the order read in
    /// ReadParametersFrom.
    /// </summary>
    public override void WriteParametersTo(DataOutput output)
    {
        AppendIfcObjectTo(authenticationData, output);
        AppendIfcObjectTo(info, output);
    }

    public override void ReadParametersFrom(DataInput input)
    {
        authenticationData = (DataObjects.IfcAuthenticationData)ReadIfcObjectFrom(input);
        info = (DataObjects.IfcParticularDiscountInfo)ReadIfcObjectFrom(input);
    }

    public override void WriteReturnTo(DataOutput output)
    {
        AppendIfcObjectTo(AddParticularDiscountReturn().PosStatus, output);
        AppendIfcObjectTo(AddParticularDiscountReturn().Result, output);
        AppendIfcObjectTo(AddParticularDiscountReturn().FailureReason, output);
    }

    /// <summary>
    /// Reads the three objects in the order WriteReturnTo writes them, then stores the new return
    /// object in Returned for AddParticularDiscountReturn to cast back.
    /// </summary>
    public override void ReadReturnFrom(DataInput input)
    {
        Results.IfcAddParticularDiscountReturn ret = new Results.IfcAddParticularDiscountReturn();
        ret.PosStatus = (DataObjects.IfcPOSStatus)ReadIfcObjectFrom(input);
        ret.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
        ret.FailureReason = (DataObjects.IfcMessage)ReadIfcObjectFrom(input);
        Returned = ret;
    }

    public Results.IfcAddParticularDiscountReturn AddParticularDiscountReturn()
    {
        return (Results.IfcAddParticularDiscountReturn)Returned;
    }

    /// <summary>
    /// Grouped with the other transaction calls under "mainGroup".
    /// </summary>
    public override string GroupId()
    {
        return "mainGroup";
    }
}
}
