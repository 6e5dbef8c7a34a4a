/*
 * Contract for objects written to DataOutput, read back from DataInput, and cloned.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts
{
	public interface IfcObject
	{
		void AppendTo(DataOutput output);

		void InitFrom(DataInput input);

		IfcObject Clone();
	}
}
