using System;





using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods

{
  public class ActivateMethod : BasicMethod

  {    

    /// <summary>

    ///  Default empty constructor

    /// </summary>

    public ActivateMethod()

    {

    }



    /// <summary>

    ///  Constructor initializing parameters

    /// </summary>

    public ActivateMethod(String action)

    {

      this.action = action;

    }

    

    private String action;

    public String Action

    {

      get { return action; }

      set { this.action = value; }

    }
    

    /// <summary>

    /// Method name of method

    /// </summary>

    public override String MethodName()

    {

      return "activate";

    }

    

    /// <summary>

    /// Writes parameters into the stream

    /// </summary>

    public override void WriteParametersTo(DataOutput output)

    {

      IfcAbstractObject.AppendStringTo(this.action, output);   

    }

    

    /// <summary>

    /// Reads parameters from the stream

    /// </summary>

    public override void ReadParametersFrom(DataInput input)

    {

      this.action = IfcAbstractObject.ReadStringFrom(input);

    }



    /// <summary>

    /// Writes return structure into the stream

    /// </summary>

    public override void WriteReturnTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.ActivateReturn().Result, output);

    }

    

    /// <summary>

    /// Reads return structure from the stream

    /// </summary>

    public override void ReadReturnFrom(DataInput input)

    {

      IfcActivateReturn ret = new IfcActivateReturn();

      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

      Returned = ret;

    }
    

    /// <summary>

    /// Returns return structure

    /// </summary>

    public IfcActivateReturn ActivateReturn()

    {

      return (IfcActivateReturn)this.Returned;

    }    


    /// <summary>

    /// Returns the connection group to be used

    /// </summary>

    public override string GroupId()

    {

      return "posEventsGroup";

    }

  }

}
