/*
 * Describes the printerNearEndOfPaper call in the posEventsGroup. It sends no parameters, and its
 * reply carries one IfcResult, written and read as a single Ifc object.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public class PrinterNearEndOfPaperMethod : BasicMethod
	{
		public override string MethodName()
		{
			return "printerNearEndOfPaper";
		}
		public override void WriteParametersTo(DataOutput output)
		{
		}
		public override void ReadParametersFrom(DataInput input)
		{
		}
		public override void WriteReturnTo(DataOutput output)
		{
			AppendIfcObjectTo(PrinterNearEndOfPaperReturn().Result, output);
		}
		public override void ReadReturnFrom(DataInput input)
		{
			IfcPrinterNearEndOfPaperReturn theReturn = new IfcPrinterNearEndOfPaperReturn();
			theReturn.Result = (DataObjects.IfcResult)ReadIfcObjectFrom(input);
			Returned = theReturn;
		}
		/// <summary>
		/// Casts Returned to this call's return type. The cast throws InvalidCastException if
		/// Returned holds another type, so WriteReturnTo needs an IfcPrinterNearEndOfPaperReturn in
		/// Returned first.
		/// </summary>
		public IfcPrinterNearEndOfPaperReturn PrinterNearEndOfPaperReturn()
		{
			return (IfcPrinterNearEndOfPaperReturn)Returned;
		}
		public override string GroupId()
		{
			return "posEventsGroup";
		}
	}
}
