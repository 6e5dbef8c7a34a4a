/*
 * Lists the control's five events as .NET events; ComEventInterface sends each add and remove to
 * _DOPOS_MSREvents_EventProvider, which ties the handlers to the COM connection point.
 */
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComEventInterface(typeof(_DOPOS_MSREvents), typeof(_DOPOS_MSREvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DOPOS_MSREvents_Event
	{
		event _DOPOS_MSREvents_DataEventEventHandler DataEvent;
		event _DOPOS_MSREvents_DirectIOEventEventHandler DirectIOEvent;
		event _DOPOS_MSREvents_ErrorEventEventHandler ErrorEvent;
		event _DOPOS_MSREvents_OutputCompleteEventEventHandler OutputCompleteEvent;
		event _DOPOS_MSREvents_StatusUpdateEventEventHandler StatusUpdateEvent;
	}
}
