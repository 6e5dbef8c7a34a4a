/*
 * Presents the five drawer callbacks as .NET events, and the attribute below hands every add and
 * remove of a handler to _DOPOS_DrawerEvents_EventProvider.
 */
using System.Runtime.InteropServices;

namespace DRAWERLib
{
  [ComEventInterface(typeof(_DOPOS_DrawerEvents), typeof(_DOPOS_DrawerEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
  public interface _DOPOS_DrawerEvents_Event
  {
    event _DOPOS_DrawerEvents_DataEventEventHandler DataEvent;
    event _DOPOS_DrawerEvents_DirectIOEventEventHandler DirectIOEvent;
    event _DOPOS_DrawerEvents_ErrorEventEventHandler ErrorEvent;
    event _DOPOS_DrawerEvents_OutputCompleteEventEventHandler OutputCompleteEvent;
    event _DOPOS_DrawerEvents_StatusUpdateEventEventHandler StatusUpdateEvent;
  }
}
