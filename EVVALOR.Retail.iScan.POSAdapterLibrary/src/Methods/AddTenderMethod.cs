using System;






using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods

{
  public class AddTenderMethod : BasicMethod

  {    

    /// <summary>

    ///  Default empty constructor

    /// </summary>

    public AddTenderMethod()

    {

    }



    /// <summary>

    ///  Constructor initializing parameters

    /// </summary>

    public AddTenderMethod(IfcAuthenticationData authenticationData, IfcTenderInfo info)

    {

      this.authenticationData = authenticationData;

      this.info = info;

    }

    

    private IfcAuthenticationData authenticationData;

    public IfcAuthenticationData AuthenticationData

    {

      get { return authenticationData; }

      set { this.authenticationData = value; }

    }

    

    private IfcTenderInfo info;

    public IfcTenderInfo Info

    {

      get { return info; }

      set { this.info = value; }

    }
    

    /// <summary>

    /// Method name of method

    /// </summary>

    public override String MethodName()

    {

      return "addTender";

    }

    

    /// <summary>

    /// Writes parameters into the stream

    /// </summary>

    public override void WriteParametersTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.authenticationData, output);   

      IfcAbstractObject.AppendIfcObjectTo(this.info, output);   

    }

    

    /// <summary>

    /// Reads parameters from the stream

    /// </summary>

    public override void ReadParametersFrom(DataInput input)

    {

      this.authenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);

      this.info = (IfcTenderInfo)IfcAbstractObject.ReadIfcObjectFrom(input);

    }



    /// <summary>

    /// Writes return structure into the stream

    /// </summary>

    public override void WriteReturnTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.AddTenderReturn().PosStatus, output);

      IfcAbstractObject.AppendIfcObjectTo(this.AddTenderReturn().Result, output);

      IfcAbstractObject.AppendIfcObjectTo(this.AddTenderReturn().FailureReason, output);

    }

    

    /// <summary>

    /// Reads return structure from the stream

    /// </summary>

    public override void ReadReturnFrom(DataInput input)

    {

      IfcAddTenderReturn ret = new IfcAddTenderReturn();

      ret.PosStatus = (IfcPOSStatus)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

      ret.FailureReason = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);

      Returned = ret;

    }
    

    /// <summary>

    /// Returns return structure

    /// </summary>

    public IfcAddTenderReturn AddTenderReturn()

    {

      return (IfcAddTenderReturn)this.Returned;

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
