/*
 * Wraps a COM control as a .NET class: creating an OPOS_DrawerClass creates the COM object
 * registered under the class Guid. Every method here is extern with no managed body, so the
 * runtime forwards each call to that object and matches it by DispId. PreserveSig makes each
 * method hand back the control's int result to the caller as is, instead of turning it into an
 * exception. The five extern events are bound to the source interface named in
 * ComSourceInterfaces, so a handler added here runs when the control fires the matching event.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
namespace DRAWERLib
{
  /// <summary>
  /// ComSourceInterfaces takes a list of interface names ended by a double null, here just one
  /// name. ClassInterfaceType.None means no class interface is generated, so the members are
  /// reached through the implemented interfaces or through the class itself.
  /// </summary>
  [ComImport, ComSourceInterfaces("DRAWERLib._DOPOS_DrawerEvents\0\0"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), Guid("80E3BA13-326B-11D0-94DE-0000E8A5A107")]
  public class OPOS_DrawerClass : _DOPOS_Drawer, OPOS_Drawer, _DOPOS_DrawerEvents_Event
  {
    /// <summary>
    /// Open passes the device name as a BSTR. The DispIds on this class must equal those on
    /// _DOPOS_Drawer, because both route to the same dispatch member of the control.
    /// </summary>
    [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int Open([In, MarshalAs(UnmanagedType.BStr)] string DeviceName);
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(19), PreserveSig]
    public virtual extern int Close();
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20), PreserveSig]
    public virtual extern int ClaimDevice(int Timeout);
   
    [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int ReleaseDevice();
    
    [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int CheckHealth(int Level);
   
    [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int ClearInput();
    
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x18), PreserveSig]
    public virtual extern int ClearOutput();
    
    /// <summary>
    /// pData and pString are passed by reference, so values the control writes come back in the
    /// caller's variables after the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x19), PreserveSig]
    public virtual extern int DirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
   
    /// <summary>
    /// The SO methods return nothing, and each takes the same parameters as the event with the same
    /// suffix: for example, SOError has the same parameters as ErrorEvent.
    /// </summary>
    [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern void SOData(int Status);
   
    [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern void SODirectIO(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);
   
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1c), PreserveSig]
    public virtual extern void SOError(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);
    
    [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern void SOOutputComplete(int OutputID);
    
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1e), PreserveSig]
    public virtual extern void SOStatusUpdate(int Data);
   
    [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int OpenDrawer();
    
    /// <summary>
    /// The four Beep arguments are passed through without any check here.
    /// </summary>
    [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
    public virtual extern int WaitForDrawerClose(int BeepTimeout, int BeepFrequency, int BeepDuration, int BeepDelay);
    
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x27), PreserveSig]
    public virtual extern int SOProcessID();
    
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552), PreserveSig]
    public virtual extern void AboutBox();

    /// <summary>
    /// The runtime handles adding and removing handlers on these events through the event source
    /// interface, not through code in this class.
    /// </summary>
    public virtual extern event _DOPOS_DrawerEvents_DataEventEventHandler DataEvent;
    public virtual extern event _DOPOS_DrawerEvents_DirectIOEventEventHandler DirectIOEvent;
    public virtual extern event _DOPOS_DrawerEvents_ErrorEventEventHandler ErrorEvent;
    public virtual extern event _DOPOS_DrawerEvents_OutputCompleteEventEventHandler OutputCompleteEvent;
    public virtual extern event _DOPOS_DrawerEvents_StatusUpdateEventEventHandler StatusUpdateEvent;
  }

}
