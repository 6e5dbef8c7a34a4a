/*
 * Defines the outgoing dispatch interface whose five members, with DispIds 1 to 5, the COM control
 * calls to raise events. _DOPOS_MSREvents_SinkHelper implements it to pass each call on.
 */
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("80E3BA42-326B-11D0-94DE-0000E8A5A107")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DOPOS_MSREvents
	{
		[DispId(1)]
		void DataEvent(int Status);

		[DispId(2)]
		void DirectIOEvent(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

		[DispId(3)]
		void ErrorEvent(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);

		[DispId(4)]
		void OutputCompleteEvent(int OutputID);

		[DispId(5)]
		void StatusUpdateEvent(int Data);
	}
}
