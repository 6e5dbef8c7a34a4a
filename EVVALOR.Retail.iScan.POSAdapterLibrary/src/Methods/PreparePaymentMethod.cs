using System;





using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods

{
  public class PreparePaymentMethod : BasicMethod

  {    

    /// <summary>

    ///  Default empty constructor

    /// </summary>

    public PreparePaymentMethod()

    {

    }



    /// <summary>

    ///  Constructor initializing parameters

    /// </summary>

    public PreparePaymentMethod(IfcAuthenticationData authenticationData)

    {

      this.authenticationData = authenticationData;

    }

    

    private IfcAuthenticationData authenticationData;

    public IfcAuthenticationData AuthenticationData

    {

      get { return authenticationData; }

      set { this.authenticationData = value; }

    }
    

    /// <summary>

    /// Method name of method

    /// </summary>

    public override String MethodName()

    {

      return "preparePayment";

    }

    

    /// <summary>

    /// Writes parameters into the stream

    /// </summary>

    public override void WriteParametersTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);   

    }

    

    /// <summary>

    /// Reads parameters from the stream

    /// </summary>

    public override void ReadParametersFrom(DataInput input)

    {

      this.authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);

    }



    /// <summary>

    /// Writes return structure into the stream

    /// </summary>

    public override void WriteReturnTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.PreparePaymentReturn().PosStatus, output);

      IfcAbstractObject.AppendIfcObjectTo(this.PreparePaymentReturn().Result, output);

      IfcAbstractObject.AppendIfcObjectTo(this.PreparePaymentReturn().FailureReason, output);

    }

    

    /// <summary>

    /// Reads return structure from the stream

    /// </summary>

    public override void ReadReturnFrom(DataInput input)

    {

      IfcPreparePaymentReturn ret = new IfcPreparePaymentReturn();

      ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);

      Returned = ret;

    }
    

    /// <summary>

    /// Returns return structure

    /// </summary>

    public IfcPreparePaymentReturn PreparePaymentReturn()

    {

      return (IfcPreparePaymentReturn)this.Returned;

    }    


    /// <summary>

    /// Returns the connection group to be used

    /// </summary>

    public override string GroupId()

    {

      return "mainGroup";

    }

  }

}
