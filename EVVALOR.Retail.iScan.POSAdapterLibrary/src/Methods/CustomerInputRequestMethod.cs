/*
 * Wraps the customerInputRequest call: one IfcInputDescriptor goes out, and the reply carries
 * authentication data, a response string, MSR data, an entry-method string, and a result. The
 * class serves both directions: WriteParametersTo and ReadParametersFrom handle the request, while
 * WriteReturnTo and ReadReturnFrom handle the reply, each pair in matching order. ReadReturnFrom
 * stores a new IfcCustomerInputRequestReturn in Returned, and CustomerInputRequestReturn casts it
 * back.
 */
using System;





using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods

{
  public class CustomerInputRequestMethod : BasicMethod

  {    

    /// <summary>

    ///  Default empty constructor

    /// </summary>

    public CustomerInputRequestMethod()

    {

    }



    /// <summary>

    ///  Constructor initializing parameters

    /// </summary>

    public CustomerInputRequestMethod(IfcInputDescriptor inputDescriptor)

    {

      this.inputDescriptor = inputDescriptor;

    }

    

    private IfcInputDescriptor inputDescriptor;

    public IfcInputDescriptor InputDescriptor

    {

      get { return inputDescriptor; }

      set { this.inputDescriptor = value; }

    }
    

    /// <summary>

    /// Method name of method

    /// </summary>

    public override String MethodName()

    {

      return "customerInputRequest";

    }

    

    /// <summary>

    /// Writes parameters into the stream

    /// </summary>

    public override void WriteParametersTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.inputDescriptor, output);   

    }

    

    /// <summary>

    /// Reads parameters from the stream

    /// </summary>

    public override void ReadParametersFrom(DataInput input)

    {

      // If the stream holds another IfcObject type here, the cast throws InvalidCastException.
      this.inputDescriptor = (IfcInputDescriptor)IfcAbstractObject.ReadIfcObjectFrom(input);

    }



    /// <summary>

    /// Writes return structure into the stream

    /// </summary>

    public override void WriteReturnTo(DataOutput output)

    {

      // WriteReturnTo gets every field through CustomerInputRequestReturn, so Returned must
      // already hold an IfcCustomerInputRequestReturn; the five values go out in the order
      // ReadReturnFrom reads them.
      IfcAbstractObject.AppendIfcObjectTo(this.CustomerInputRequestReturn().AuthenticationData, output);

      IfcAbstractObject.AppendStringTo(this.CustomerInputRequestReturn().Response, output);

      IfcAbstractObject.AppendIfcObjectTo(this.CustomerInputRequestReturn().MsrData, output);

      IfcAbstractObject.AppendStringTo(this.CustomerInputRequestReturn().EntryMethod, output);

      IfcAbstractObject.AppendIfcObjectTo(this.CustomerInputRequestReturn().Result, output);

    }

    

    /// <summary>

    /// Reads return structure from the stream

    /// </summary>

    public override void ReadReturnFrom(DataInput input)

    {

      // The new return object is filled completely before it is assigned to Returned.
      IfcCustomerInputRequestReturn ret = new IfcCustomerInputRequestReturn();

      ret.AuthenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.Response = IfcAbstractObject.ReadStringFrom(input);

      ret.MsrData = (IfcMsrData)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.EntryMethod = IfcAbstractObject.ReadStringFrom(input);

      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

      Returned = ret;

    }
    

    /// <summary>

    /// Returns return structure

    /// </summary>

    public IfcCustomerInputRequestReturn CustomerInputRequestReturn()

    {

      // This cast throws InvalidCastException if Returned holds any other return type.
      return (IfcCustomerInputRequestReturn)this.Returned;

    }    


    /// <summary>

    /// Returns the connection group to be used

    /// </summary>

    public override string GroupId()

    {

      // Routes the call to posEventsGroup, the same group the activate and attendantStatusText
      // methods use, while addTender and preparePayment use mainGroup.
      return "posEventsGroup";

    }

  }

}
