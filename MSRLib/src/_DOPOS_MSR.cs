/*
 * Declares the dispatch-only interface that the COM control implements. Calls go through IDispatch
 * by DispId, so each id here must match the control's member, while method names and their order
 * do not decide which member runs.
 */
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[Guid("80E3BA41-326B-11D0-94DE-0000E8A5A107")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DOPOS_MSR
	{
		/// <summary>
		/// Changing any DispId would send the call to a different member of the control, or to none
		/// at all.
		/// </summary>
		[DispId(35)]
		int Open([MarshalAs(UnmanagedType.BStr)] string DeviceName);

		[DispId(36)]
		int Close();

		[DispId(37)]
		int ClaimDevice(int Timeout);

		[DispId(38)]
		int ReleaseDevice();

		[DispId(39)]
		int CheckHealth(int Level);

		[DispId(40)]
		int ClearInput();

		[DispId(41)]
		int ClearOutput();

		[DispId(42)]
		int DirectIO(int Command, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

		[DispId(43)]
		void SOData(int Status);

		[DispId(44)]
		void SOOutputComplete(int OutputID);

		[DispId(45)]
		void SOStatusUpdate(int Data);

		[DispId(46)]
		void SODirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

		[DispId(47)]
		void SOError(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);

		[DispId(56)]
		int SOProcessID();

		[DispId(-552)]
		void AboutBox();
	}
}
