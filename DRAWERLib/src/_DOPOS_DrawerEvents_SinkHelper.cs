/*
 * Receives event calls from the control and passes each one to the matching delegate field, so one
 * instance serves all five events. Every method does nothing when its delegate is null. The ref
 * arguments of DirectIOEvent and ErrorEvent are passed on by reference, so any change a handler
 * makes goes back to the control.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace DRAWERLib
{
  [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class _DOPOS_DrawerEvents_SinkHelper : _DOPOS_DrawerEvents
  {

    /// <summary>
    /// Set to 0 by the constructor; nothing in this class reads or changes it.
    /// </summary>
    public int m_dwCookie;
   
    public _DOPOS_DrawerEvents_OutputCompleteEventEventHandler m_OutputCompleteEventDelegate;
    public _DOPOS_DrawerEvents_ErrorEventEventHandler m_ErrorEventDelegate;
    public _DOPOS_DrawerEvents_DirectIOEventEventHandler m_DirectIOEventDelegate;
    public _DOPOS_DrawerEvents_DataEventEventHandler m_DataEventDelegate;
   
    public _DOPOS_DrawerEvents_StatusUpdateEventEventHandler m_StatusUpdateEventDelegate;

    /// <summary>
    /// Internal, so only code in this assembly can create a sink. All fields start at 0 or null.
    /// </summary>
    internal _DOPOS_DrawerEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_DataEventDelegate = null;
      m_DirectIOEventDelegate = null;
      m_ErrorEventDelegate = null;
      m_OutputCompleteEventDelegate = null;
      m_StatusUpdateEventDelegate = null;
    }
   
    public void DataEvent(int status) 
    {
      if (m_DataEventDelegate != null)
        m_DataEventDelegate(status);
      return;
    }
   
    public void DirectIOEvent(int eventNumber, ref int data, ref string text) 
    {
      if (m_DirectIOEventDelegate != null)
        m_DirectIOEventDelegate(eventNumber, ref data, ref text);
      return;
    }
    
    /// <summary>
    /// errorResponse is passed by ref, so whatever the handler sets is what the caller sees after
    /// this returns. With no handler, it keeps the caller's value.
    /// </summary>
    public void ErrorEvent(int resultCode, int resultCodeExtended, int errorLocus, ref int errorResponse) 
    {
      if (m_ErrorEventDelegate != null)
        m_ErrorEventDelegate(resultCode, resultCodeExtended, errorLocus, ref errorResponse);
      return;
    }
   
    public void OutputCompleteEvent(int outputId) {
      if (m_OutputCompleteEventDelegate != null)
        m_OutputCompleteEventDelegate(outputId);
      return;
    }
  
    public void StatusUpdateEvent(int data) {
      if (m_StatusUpdateEventDelegate != null)
        m_StatusUpdateEventDelegate(data);
      return;
    }
  }

}
