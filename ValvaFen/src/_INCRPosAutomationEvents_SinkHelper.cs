/*
 * Declares delegate types for the two COM events and a sink that receives calls through the
 * dispatch interface; each call is handed on to the delegate stored for that event.
 */
using System.Runtime.InteropServices;

namespace ValvaFen
{
	[ComVisible(false)]
	public delegate void _INCRPosAutomationEvents_OnCommandEventHandler([MarshalAs(UnmanagedType.BStr)] string Command);

	[ComVisible(false)]
	public delegate void _INCRPosAutomationEvents_ReadyStateChangeEventHandler(int ReadyState);

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _INCRPosAutomationEvents_SinkHelper : _INCRPosAutomationEvents
	{
		public _INCRPosAutomationEvents_OnCommandEventHandler m_OnCommandDelegate;

		public _INCRPosAutomationEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;

		/// <summary>
		/// Starts at zero; nothing in this class reads or changes it afterwards.
		/// </summary>
		public int m_dwCookie;

		public void OnCommand(string command)
		{
			// A call that arrives while no delegate is stored is dropped silently.
			if (m_OnCommandDelegate != null)
			{
				m_OnCommandDelegate(command);
			}
		}

		public void ReadyStateChange(int readyState)
		{
			if (m_ReadyStateChangeDelegate != null)
			{
				m_ReadyStateChangeDelegate(readyState);
			}
		}

		/// <summary>
		/// The constructor is internal, so only code in this assembly can create sinks.
		/// </summary>
		internal _INCRPosAutomationEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnCommandDelegate = null;
			m_ReadyStateChangeDelegate = null;
		}
	}
}
