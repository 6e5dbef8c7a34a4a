/*
 * Declares a COM dispatch interface with two event callbacks, and a hidden .NET-event view of the
 * same events that the COM event provider implements.
 */
using System.Runtime.InteropServices;

namespace ValvaFen
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("EF207956-5C38-481B-B58E-4CDD1A03F251")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _INCRPosAutomationEvents
	{
		[DispId(1)]
		void OnCommand([MarshalAs(UnmanagedType.BStr)] string Command);

		/// <summary>
		/// DispId -609 is the standard DISPID_READYSTATECHANGE identifier for ready-state
		/// notifications.
		/// </summary>
		[DispId(-609)]
		void ReadyStateChange(int ReadyState);
	}

	[ComVisible(false)]
	[ComEventInterface(typeof(_INCRPosAutomationEvents), typeof(_INCRPosAutomationEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _INCRPosAutomationEvents_Event
	{
		/// <summary>
		/// Each event uses the delegate type whose signature matches its dispatch method.
		/// </summary>
		event _INCRPosAutomationEvents_OnCommandEventHandler OnCommand;

		event _INCRPosAutomationEvents_ReadyStateChangeEventHandler ReadyStateChange;
	}
}
