/*
 * Bridges COM event calls to managed delegates. _DOPOS_MSREvents_SinkHelper implements
 * _DOPOS_MSREvents, and each of its five methods calls the matching delegate field if that field
 * is set. The delegates declared first are the handler types used by the events on OPOS_MSRClass.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComVisible(false)]
	public delegate void _DOPOS_MSREvents_DataEventEventHandler(int Status);

	[ComVisible(false)]
	public delegate void _DOPOS_MSREvents_DirectIOEventEventHandler(int EventNumber, ref int pData, [MarshalAs(UnmanagedType.BStr)] ref string pString);

	[ComVisible(false)]
	public delegate void _DOPOS_MSREvents_ErrorEventEventHandler(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);

	[ComVisible(false)]
	public delegate void _DOPOS_MSREvents_OutputCompleteEventEventHandler(int OutputID);

	[ComVisible(false)]
	public delegate void _DOPOS_MSREvents_StatusUpdateEventEventHandler(int Data);

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _DOPOS_MSREvents_SinkHelper : _DOPOS_MSREvents
	{
		/// <summary>
		/// Each delegate field is public and starts null. While a field is null, the matching event
		/// call returns without doing anything.
		/// </summary>
		public _DOPOS_MSREvents_DataEventEventHandler m_DataEventDelegate;

		public _DOPOS_MSREvents_DirectIOEventEventHandler m_DirectIOEventDelegate;

		public _DOPOS_MSREvents_ErrorEventEventHandler m_ErrorEventDelegate;

		public _DOPOS_MSREvents_OutputCompleteEventEventHandler m_OutputCompleteEventDelegate;

		public _DOPOS_MSREvents_StatusUpdateEventEventHandler m_StatusUpdateEventDelegate;

		/// <summary>
		/// Starts at zero, and nothing in this class changes it.
		/// </summary>
		public int m_dwCookie;

		public void DataEvent(int status)
		{
			if (m_DataEventDelegate != null)
			{
				m_DataEventDelegate(status);
			}
		}

		/// <summary>
		/// Forwarding data and text by ref lets a handler change them, and this method's caller
		/// then sees the changed values.
		/// </summary>
		public void DirectIOEvent(int eventNumber, ref int data, ref string text)
		{
			if (m_DirectIOEventDelegate != null)
			{
				m_DirectIOEventDelegate(eventNumber, ref data, ref text);
			}
		}

		/// <summary>
		/// errorResponse is passed on by ref, so the value the handler sets is the one handed back.
		/// With no handler, it stays as the caller passed it.
		/// </summary>
		public void ErrorEvent(int resultCode, int resultCodeExtended, int errorLocus, ref int errorResponse)
		{
			if (m_ErrorEventDelegate != null)
			{
				m_ErrorEventDelegate(resultCode, resultCodeExtended, errorLocus, ref errorResponse);
			}
		}

		public void OutputCompleteEvent(int outputId)
		{
			if (m_OutputCompleteEventDelegate != null)
			{
				m_OutputCompleteEventDelegate(outputId);
			}
		}

		public void StatusUpdateEvent(int data)
		{
			if (m_StatusUpdateEventDelegate != null)
			{
				m_StatusUpdateEventDelegate(data);
			}
		}

		/// <summary>
		/// Being internal, only code in this assembly can create a sink. It starts with no
		/// delegates and m_dwCookie at zero.
		/// </summary>
		internal _DOPOS_MSREvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_DataEventDelegate = null;
			m_DirectIOEventDelegate = null;
			m_ErrorEventDelegate = null;
			m_OutputCompleteEventDelegate = null;
			m_StatusUpdateEventDelegate = null;
		}
	}
}
