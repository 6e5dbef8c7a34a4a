/*
 * Receives the drawer's event callbacks and forwards each one to the owning AxOPOS_Drawer. Each
 * callback wraps its arguments in an event object and calls the parent's matching Raise method,
 * with the parent as sender. For by-reference arguments, values are copied back from that object
 * after the handlers return, so replies set by handlers reach the caller.
 */
namespace AxDRAWERLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///  Event multicaster for ActiveX event sources.
    ///  Listens to ActiveX events and forwards them to the 
    ///  parent control, which raises them to its event listeners.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxOPOS_DrawerEventMulticaster : DRAWERLib._DOPOS_DrawerEvents
    {
        
        /// <summary>
        /// Set once in the constructor; all five callbacks dereference it.
        /// </summary>
        private AxOPOS_Drawer parent;
        
        public AxOPOS_DrawerEventMulticaster(AxOPOS_Drawer parent)
        {
            this.parent = parent;
        }
        
        // 
        // Event delegation method. 
        // 
        public virtual void DataEvent(int status)
        {
            _DOPOS_DrawerEvents_DataEventEvent e = new _DOPOS_DrawerEvents_DataEventEvent(status);
            this.parent.RaiseOnDataEvent(this.parent, e);
        }
        
        // 
        // Event delegation method. 
        // 
        public virtual void DirectIOEvent(int eventNumber, ref int pData, ref string pString)
        {
            _DOPOS_DrawerEvents_DirectIOEventEvent e = new _DOPOS_DrawerEvents_DirectIOEventEvent(eventNumber, pData, pString);
            this.parent.RaiseOnDirectIOEvent(this.parent, e);
            // The values are copied back only after raising, so changes any handler makes to pData
            // or pString are returned to the caller; without these lines they would be lost.
            pData = e.pData;
            pString = e.pString;
        }
        
        // 
        // Event delegation method. 
        // 
        public virtual void ErrorEvent(int resultCode, int resultCodeExtended, int errorLocus, ref int pErrorResponse)
        {
            _DOPOS_DrawerEvents_ErrorEventEvent e = new _DOPOS_DrawerEvents_ErrorEventEvent(resultCode, resultCodeExtended, errorLocus, pErrorResponse);
            this.parent.RaiseOnErrorEvent(this.parent, e);
            // The event object starts with the incoming response, so if no handler changes it, the
            // same value goes back unchanged.
            pErrorResponse = e.pErrorResponse;
        }
        
        // 
        // Event delegation method. 
        // 
        public virtual void OutputCompleteEvent(int outputID)
        {
            _DOPOS_DrawerEvents_OutputCompleteEventEvent e = new _DOPOS_DrawerEvents_OutputCompleteEventEvent(outputID);
            this.parent.RaiseOnOutputCompleteEvent(this.parent, e);
        }
        
        // 
        // Event delegation method. 
        // 
        public virtual void StatusUpdateEvent(int data)
        {
            _DOPOS_DrawerEvents_StatusUpdateEventEvent e = new _DOPOS_DrawerEvents_StatusUpdateEventEvent(data);
            this.parent.RaiseOnStatusUpdateEvent(this.parent, e);
        }
    }
}
