/*
 * Defines the event source interface that the control fires through, plus one delegate type per
 * event with the same parameters so .NET code can subscribe. The control calls the interface
 * members by DispIds 1 to 5, and a sink that implements the interface forwards each call to a
 * delegate.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
namespace DRAWERLib
{
  /// <summary>
  /// ComVisible(false) hides these delegate types from COM, leaving them for managed subscribers.
  /// </summary>
  [ComVisible(false)]
  public delegate void _DOPOS_DrawerEvents_DataEventEventHandler([In] int Status);
  [ComVisible(false)]
  public delegate void _DOPOS_DrawerEvents_DirectIOEventEventHandler([In] int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
  /// <summary>
  /// pErrorResponse is passed by reference, so a handler can write a reply that goes back to the
  /// control.
  /// </summary>
  [ComVisible(false)]
  public delegate void _DOPOS_DrawerEvents_ErrorEventEventHandler([In] int ResultCode, [In] int ResultCodeExtended, [In] int ErrorLocus, ref int pErrorResponse);
  [ComVisible(false)]
  public delegate void _DOPOS_DrawerEvents_OutputCompleteEventEventHandler([In] int OutputID);
  [ComVisible(false)]
  public delegate void _DOPOS_DrawerEvents_StatusUpdateEventEventHandler([In] int Data);

  /// <summary>
  /// Its members are invoked through IDispatch by DispId, so the ids here must equal the ones the
  /// control fires.
  /// </summary>
  [ComImport, Guid("80E3BA12-326B-11D0-94DE-0000E8A5A107"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable) ]
  public interface _DOPOS_DrawerEvents
  {
    [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    void DataEvent([In] int Status);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(2)]
    void DirectIOEvent([In] int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3), PreserveSig]
    void ErrorEvent([In] int ResultCode, [In] int ResultCodeExtended, [In] int ErrorLocus, ref int pErrorResponse);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(4)]
    void OutputCompleteEvent([In] int OutputID);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(5)]
    void StatusUpdateEvent([In] int Data);
  }

}
