using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
    /// <summary>
    /// Method added by POSEvents interface
    /// </summary>
    public class PrinterOutOfPaperMethod : BasicMethod
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PrinterOutOfPaperMethod()
        {
            // empty body
        }

        /// <summary>
        /// Gets the method name as defined in the IFC.
        /// </summary>
        /// <returns>Method name.</returns>
        public override string MethodName()
        {
            return "printerOutOfPaper";
        }

        /// <summary>
        /// Appends input method parameters to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteParametersTo(DataOutput output)
        {
        }

        /// <summary>
        /// Reads input method parameters from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadParametersFrom(DataInput input)
        {
        }

        /// <summary>
        /// Appends the returned result from the method to the output.
        /// </summary>
        /// <param name="output">DataOutput used to send the parameters.</param>
        public override void WriteReturnTo(DataOutput output)
        {
            IfcAbstractObject.AppendIfcObjectTo(PrinterOutOfPaperReturn().Result, output);
        }

        /// <summary>
        /// Reads the method output from the input.
        /// </summary>
        /// <param name="input">DataInput from which the parameters must be read.</param>
        public override void ReadReturnFrom(DataInput input)
        {
            IfcPrinterOutOfPaperReturn ret = new IfcPrinterOutOfPaperReturn();
            
            ret.Result = (IfcResult)IfcAbstractObject.ReadIfcObjectFrom( input);
            
            Returned = ret;
        }

        /// <summary>
        /// The last method call returned result.
        /// </summary>
        /// <returns>The last method call returned result.</returns>
        public IfcPrinterOutOfPaperReturn PrinterOutOfPaperReturn()
        {
            return (IfcPrinterOutOfPaperReturn)Returned;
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
