using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Method added by POSEvents interface
    /// </summary>
    public class PrinterProblemMethod : BasicMethod
    {
        /// <summary>
        /// The input parameter for the method.
        /// </summary>
        private IfcMessage message;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PrinterProblemMethod()
        {
            // empty body
        }

        /// <summary>
        /// Constructor with all attributes.
        /// </summary>
        public PrinterProblemMethod(IfcMessage message)
        {
            this.message = message;
        }

        /// <summary>
        /// Attribute message.
        /// </summary>
        public IfcMessage Message
        {
            set
            {
                message = value;
            }

            get
            {
                return message;
            }
        }

        /// <summary>
        /// Gets the method name as defined in the IFC.
        /// </summary>
        /// <returns>Method name.</returns>
        public override string MethodName()
        {
            return "printerProblem";
        }

        /// <summary>
        /// Appends input method parameters to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteParametersTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(message, output);
        }

        /// <summary>
        /// Reads input method parameters from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadParametersFrom(DataInput input)
        {
            message = (IfcMessage)IfcAbstractObject.ReadIfcObjectFrom( input);
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(PrinterProblemReturn().Result, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcPrinterProblemReturn ret = new IfcPrinterProblemReturn();
            
            ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = ret;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcPrinterProblemReturn PrinterProblemReturn()
        {
            return (IfcPrinterProblemReturn)Returned;
        }

        /// <summary>
        /// This methods indicates the POSAdapter the group associated to the method.
        /// </summary>
        /// <returns>The group id.</returns>
        public override string GroupId()
        {
            return "posEventsGroup";
        }
    }
}
