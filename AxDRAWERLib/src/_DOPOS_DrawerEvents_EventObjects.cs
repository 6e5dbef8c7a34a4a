/*
 * Argument classes for the five drawer events, one per event, each keeping the values given to its
 * constructor in public fields; AxOPOS_Drawer's Raise methods pass them to subscribers.
 */
namespace AxDRAWERLib
{
    public class _DOPOS_DrawerEvents_DataEventEvent
    {
        public int status;

        public _DOPOS_DrawerEvents_DataEventEvent(int status)
        {
            this.status = status;
        }
    }

    public class _DOPOS_DrawerEvents_DirectIOEventEvent
    {
        public int eventNumber;
        public int pData;
        public string pString;

        public _DOPOS_DrawerEvents_DirectIOEventEvent(int eventNumber, int pData, string pString)
        {
            this.eventNumber = eventNumber;
            this.pData = pData;
            this.pString = pString;
        }
    }

    /// <summary>
    /// The four error values are stored as given; nothing here checks or interprets them.
    /// </summary>
    public class _DOPOS_DrawerEvents_ErrorEventEvent
    {
        public int resultCode;
        public int resultCodeExtended;
        public int errorLocus;
        public int pErrorResponse;

        public _DOPOS_DrawerEvents_ErrorEventEvent(int resultCode, int resultCodeExtended, int errorLocus, int pErrorResponse)
        {
            this.resultCode = resultCode;
            this.resultCodeExtended = resultCodeExtended;
            this.errorLocus = errorLocus;
            this.pErrorResponse = pErrorResponse;
        }
    }

    /// <summary>
    /// The output ID is copied as given, with no range check.
    /// </summary>
    public class _DOPOS_DrawerEvents_OutputCompleteEventEvent
    {
        public int outputID;

        public _DOPOS_DrawerEvents_OutputCompleteEventEvent(int outputID)
        {
            this.outputID = outputID;
        }
    }

    public class _DOPOS_DrawerEvents_StatusUpdateEventEvent
    {
        public int data;

        public _DOPOS_DrawerEvents_StatusUpdateEventEvent(int data)
        {
            this.data = data;
        }
    }
}
