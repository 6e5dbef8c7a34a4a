/*
 * Names a call by group and method, and moves its parameters and return value through DataInput
 * and DataOutput.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Methods
{
	public interface IMethod
	{
		string GroupId();
		string MethodName();
		void ReadParametersFrom(DataInput input);
		void ReadReturnFrom(DataInput input);
		void WriteParametersTo(DataOutput output);
		void WriteReturnTo(DataOutput output);
	}
}
