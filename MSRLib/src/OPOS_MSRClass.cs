/*
 * Wraps a COM control for managed code. Creating an OPOS_MSRClass creates the COM object
 * registered under the class GUID. Every method and event here is extern, so the runtime forwards
 * each call to that object by its DispId. Device methods return the object's int result unchanged.
 * The five events carry callbacks raised through the _DOPOS_MSREvents source interface named
 * below.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComImport]
	[Guid("80E3BA43-326B-11D0-94DE-0000E8A5A107")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("MSRLib._DOPOS_MSREvents\0\0")]
	public class OPOS_MSRClass : _DOPOS_MSR, OPOS_MSR, _DOPOS_MSREvents_Event
	{
		/// <summary>
		/// The int result comes straight back from the COM object, and nothing in this class checks
		/// it, so callers of Open and the other int methods must inspect it themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(35)]
		public virtual extern int Open([MarshalAs(UnmanagedType.BStr)] string DeviceName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(36)]
		public virtual extern int Close();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(37)]
		public virtual extern int ClaimDevice(int Timeout);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(38)]
		public virtual extern int ReleaseDevice();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(39)]
		public virtual extern int CheckHealth(int Level);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(40)]
		public virtual extern int ClearInput();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(41)]
		public virtual extern int ClearOutput();

		/// <summary>
		/// pData and pString are passed by reference, so the object can both read and replace them.
		/// pString is converted to and from a BStr on each call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(42)]
		public virtual extern int DirectIO(int Command, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(43)]
		public virtual extern void SOData(int Status);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(44)]
		public virtual extern void SOOutputComplete(int OutputID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(45)]
		public virtual extern void SOStatusUpdate(int Data);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(46)]
		public virtual extern void SODirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(47)]
		public virtual extern void SOError(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(56)]
		public virtual extern int SOProcessID();

		/// <summary>
		/// -552 is the standard dispatch id for an about box, separate from the device members
		/// numbered 35 to 56.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(-552)]
		public virtual extern void AboutBox();

		/// <summary>
		/// Like the methods, the events are extern, so the runtime implements add and remove. Each
		/// handler type is one of the delegates declared beside _DOPOS_MSREvents_SinkHelper.
		/// </summary>
		public virtual extern event _DOPOS_MSREvents_DataEventEventHandler DataEvent;
		public virtual extern event _DOPOS_MSREvents_DirectIOEventEventHandler DirectIOEvent;
		public virtual extern event _DOPOS_MSREvents_ErrorEventEventHandler ErrorEvent;
		public virtual extern event _DOPOS_MSREvents_OutputCompleteEventEventHandler OutputCompleteEvent;
		public virtual extern event _DOPOS_MSREvents_StatusUpdateEventEventHandler StatusUpdateEvent;
	}
}
