/*
 * Declares the dispatch interface through which the control's methods are called.
 * InterfaceIsIDispatch makes every call go through IDispatch::Invoke, so each member is found by
 * its DispId rather than by its position. The parameter order and types must still match what the
 * control expects. FHidden keeps the interface out of type browsers, and OPOS_DrawerClass declares
 * the same members with equal DispIds.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
namespace DRAWERLib
{
  [ComImport, Guid("80E3BA11-326B-11D0-94DE-0000E8A5A107"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
  public interface _DOPOS_Drawer
  {
    /// <summary>
    /// A BSTR is built from DeviceName for the call and freed afterwards. A null string is passed
    /// as a null BSTR.
    /// </summary>
    [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    int Open([In, MarshalAs(UnmanagedType.BStr)] string DeviceName);
    [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(19)]
    int Close();
    [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20)]
    int ClaimDevice(int Timeout);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(21), PreserveSig]
    int ReleaseDevice();
    [PreserveSig, DispId(22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    int CheckHealth(int Level);
    [PreserveSig, DispId(23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    int ClearInput();
    [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(24)]
    int ClearOutput();
    /// <summary>
    /// Both ref arguments are in/out: the control may change pData and replace pString, and the new
    /// values overwrite the caller's variables.
    /// </summary>
    [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(25)]
    int DirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
    [PreserveSig, DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SOData(int Status);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(0x1b)]
    void SODirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
    /// <summary>
    /// pErrorResponse is passed by reference, so the control can hand a value back through it.
    /// </summary>
    [PreserveSig, DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SOError(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);
    [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1d)]
    void SOOutputComplete(int OutputID);
    /// <summary>
    /// The DispIds run without gaps from 18 to 32, with SOProcessID at 39. Changing any of them
    /// would send the call to a different member or make it fail.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(30)]
    void SOStatusUpdate(int Data);
    [PreserveSig, DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    int OpenDrawer();
    [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    int WaitForDrawerClose(int BeepTimeout, int BeepFrequency, int BeepDuration, int BeepDelay);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(0x27)]
    int SOProcessID();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552), PreserveSig]
    void AboutBox();
  }

}
