using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Use this method to request input from the merchant. The POS will display a message box with the input option(s) defined in the passed input descriptor.
    /// Remarks: <br />
    /// Use attendantInputRequest() to obtain a response from the attendant, such as a response to a question or a supervisor signature on a tax-free form.
    /// The new input, provided by the merchant, can be asynchronously forwarded to iScan (whereinitiated).
    /// </summary>
    public class AttendantInputRequestMethod : BasicMethod
    {
        private IfcInputDescriptor inputDescriptor;
        private string handlingPolicy;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AttendantInputRequestMethod()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inputDescriptor">Defines what type of input is allowed and for how long this request should be valid (based on a message that times out).</param>
        /// <param name="handlingPolicy">Defines who is responsible for forwarding message from POS device (whereinitiated or local).</param>
        public AttendantInputRequestMethod(IfcInputDescriptor inputDescriptor, string handlingPolicy)
        {
            this.inputDescriptor = inputDescriptor;
            this.handlingPolicy = handlingPolicy;
        }

        /// <summary>
        /// Defines what type of input is allowed and for how long this request should be valid (based on a message that times out).
        /// </summary>
        public IfcInputDescriptor InputDescriptor
        {
            get
            {
                return this.inputDescriptor;
            }
            set
            {
                this.inputDescriptor = value;
            }
        }

        /// <summary>
        /// Defines who is responsible for forwarding message from POS device (whereinitiated or local).
        /// </summary>
        public string HandlingPolicy
        {
            get
            {
                return this.handlingPolicy;
            }
            set
            {
                this.handlingPolicy = value;
            }
        }

        /// <summary>
        /// Returns the name of the method to be performed.
        /// </summary>
        public override string MethodName()
        {
            return "attendantInputRequest";
        }

        /// <summary>
        /// Converts method's parameters into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(this.inputDescriptor, output);
            IfcAbstractObject.AppendStringTo(this.handlingPolicy, output);
        }

        /// <summary>
        /// Fills method's parameters with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            this.inputDescriptor = (IfcInputDescriptor)IfcAbstractObject.ReadIfcObjectFrom(input);
            this.handlingPolicy = IfcAbstractObject.ReadStringFrom(input);
        }

        /// <summary>
        /// Converts method's return data into a bytes of the network stream.
        /// </summary>
        /// <param name="output">Datastream to write to.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(this.AttendantInputRequestReturn().AuthenticationData, output);
            IfcAbstractObject.AppendStringTo(this.AttendantInputRequestReturn().Response, output);
            IfcAbstractObject.AppendIfcObjectTo(this.AttendantInputRequestReturn().MsrData, output);
            IfcAbstractObject.AppendStringTo(this.AttendantInputRequestReturn().EntryMethod, output);
            IfcAbstractObject.AppendIfcObjectTo(this.AttendantInputRequestReturn().Result, output);
        }

        /// <summary>
        /// Fills method's return data with the data red from the network stream.
        /// </summary>
        /// <param name="input">Datastream to read from.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcAttendantInputRequestReturn ReturnedDataObject = new IfcAttendantInputRequestReturn();
            ReturnedDataObject.AuthenticationData = (IfcAuthenticationData)IfcAbstractObject.ReadIfcObjectFrom(input);
            ReturnedDataObject.Response = IfcAbstractObject.ReadStringFrom(input);
            ReturnedDataObject.MsrData = (IfcMsrData)IfcAbstractObject.ReadIfcObjectFrom(input);
            ReturnedDataObject.EntryMethod = IfcAbstractObject.ReadStringFrom(input);
            ReturnedDataObject.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom(input);

            this.Returned = ReturnedDataObject;
        }

        /// <summary>
        /// Returns typed returned data object.
        /// </summary>
        public IfcAttendantInputRequestReturn AttendantInputRequestReturn()
        {
            return (IfcAttendantInputRequestReturn)Returned;
        }

        /// <summary>
        /// Returns identifier of method's group.
        /// </summary>
        public override string GroupId()
        {
            return "posEventsGroup";
        }
    }
}
