// Stand-in for an OPOS cash drawer control object (DRAWERLib.OPOS_Drawer, a COM control that does not run
// under Mono). OpenDrawer opens it and reports CASH_SUE_DRAWEROPEN; CloseDrawer is the cashier pushing it
// shut (CASH_SUE_DRAWERCLOSED), which releases WaitForDrawerClose. Events reach the advised sinks.
using System.Threading;
using DRAWERLib;

namespace Stubs.Opos
{
    public class SimulatedDrawer : SimulatedDevice<_DOPOS_DrawerEvents>, OPOS_Drawer
    {
        public const int CASH_SUE_DRAWERCLOSED = 0, CASH_SUE_DRAWEROPEN = 1;

        private readonly _DOPOS_DrawerEvents_EventProvider events;
        private readonly ManualResetEvent closed = new ManualResetEvent(true);

        public SimulatedDrawer(string deviceName) : base(deviceName)
        {
            events = new _DOPOS_DrawerEvents_EventProvider(this);
        }

        public int OpenDrawer()
        {
            // Only the open and claimed states are checked: UPOS also requires DeviceEnabled and
            // otherwise answers OPOS_E_DISABLED, a state this stub does not keep.
            int result = Ready();
            if (result != OPOS_SUCCESS) return result;
            closed.Reset();
            SOStatusUpdate(CASH_SUE_DRAWEROPEN);
            return OPOS_SUCCESS;
        }

        /// <summary>
        /// The beep arguments are ignored: this stub never beeps and blocks with no limit until
        /// CloseDrawer, whereas UPOS sounds a tone once beepTimeout milliseconds pass with the
        /// drawer still open.
        /// </summary>
        public int WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            int result = Ready();
            if (result == OPOS_SUCCESS) closed.WaitOne();
            return result;
        }

        public void CloseDrawer()
        {
            if (closed.WaitOne(0)) return;
            SOStatusUpdate(CASH_SUE_DRAWERCLOSED);
            closed.Set();
        }

        public void SOData(int status) { Raise(s => s.DataEvent(status)); }
        public void SODirectIO(int eventNumber, ref int data, ref string text)
        {
            int d = data; string t = text;
            Raise(s => s.DirectIOEvent(eventNumber, ref d, ref t));
            data = d; text = t;
        }
        public void SOError(int resultCode, int resultCodeExtended, int errorLocus, ref int errorResponse)
        {
            int r = errorResponse;
            Raise(s => s.ErrorEvent(resultCode, resultCodeExtended, errorLocus, ref r));
            errorResponse = r;
        }
        public void SOOutputComplete(int outputId) { Raise(s => s.OutputCompleteEvent(outputId)); }
        public void SOStatusUpdate(int data) { Raise(s => s.StatusUpdateEvent(data)); }

        public event _DOPOS_DrawerEvents_DataEventEventHandler DataEvent { add { events.DataEvent += value; } remove { events.DataEvent -= value; } }
        public event _DOPOS_DrawerEvents_DirectIOEventEventHandler DirectIOEvent { add { events.DirectIOEvent += value; } remove { events.DirectIOEvent -= value; } }
        public event _DOPOS_DrawerEvents_ErrorEventEventHandler ErrorEvent { add { events.ErrorEvent += value; } remove { events.ErrorEvent -= value; } }
        public event _DOPOS_DrawerEvents_OutputCompleteEventEventHandler OutputCompleteEvent { add { events.OutputCompleteEvent += value; } remove { events.OutputCompleteEvent -= value; } }
        public event _DOPOS_DrawerEvents_StatusUpdateEventEventHandler StatusUpdateEvent { add { events.StatusUpdateEvent += value; } remove { events.StatusUpdateEvent -= value; } }
    }
}
