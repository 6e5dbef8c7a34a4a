/*
 * Joins _DOPOS_Drawer with the drawer events; new OPOS_Drawer() creates an OPOS_DrawerClass.
 */
using System.Runtime.InteropServices;

namespace DRAWERLib
{
  [ComImport, Guid("80E3BA11-326B-11D0-94DE-0000E8A5A107"), CoClass(typeof(OPOS_DrawerClass))]
  public interface OPOS_Drawer : _DOPOS_Drawer, _DOPOS_DrawerEvents_Event
  {
  }
}
