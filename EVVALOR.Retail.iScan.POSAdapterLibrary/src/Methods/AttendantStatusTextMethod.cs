using System;





using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods

{
  public class AttendantStatusTextMethod : BasicMethod

  {    

    /// <summary>

    ///  Default empty constructor

    /// </summary>

    public AttendantStatusTextMethod()

    {

    }



    /// <summary>

    ///  Constructor initializing parameters

    /// </summary>

    public AttendantStatusTextMethod(IfcMessage message)

    {

      this.message = message;

    }

    

    private IfcMessage message;

    public IfcMessage Message

    {

      get { return message; }

      set { this.message = value; }

    }
    

    /// <summary>

    /// Method name of method

    /// </summary>

    public override String MethodName()

    {

      return "attendantStatusText";

    }

    

    /// <summary>

    /// Writes parameters into the stream

    /// </summary>

    public override void WriteParametersTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.message, output);   

    }

    

    /// <summary>

    /// Reads parameters from the stream

    /// </summary>

    public override void ReadParametersFrom(DataInput input)

    {

      this.message = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom(input);

    }



    /// <summary>

    /// Writes return structure into the stream

    /// </summary>

    public override void WriteReturnTo(DataOutput output)

    {

      IfcAbstractObject.AppendIfcObjectTo(this.AttendantStatusTextReturn().Result, output);

    }

    

    /// <summary>

    /// Reads return structure from the stream

    /// </summary>

    public override void ReadReturnFrom(DataInput input)

    {

      IfcAttendantStatusTextReturn ret = new IfcAttendantStatusTextReturn();

      ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

      Returned = ret;

    }
    

    /// <summary>

    /// Returns return structure

    /// </summary>

    public IfcAttendantStatusTextReturn AttendantStatusTextReturn()

    {

      return (IfcAttendantStatusTextReturn)this.Returned;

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
