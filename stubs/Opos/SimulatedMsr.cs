// Stand-in for an OPOS magnetic stripe reader control object (MSRLib.OPOS_MSR, a COM control that does not
// run under Mono). Swipe is a card pulled through the reader: while claimed it keeps the tracks and raises
// DataEvent with the UPOS status (track 1 length in the low byte, track 2 length in the next byte).
using MSRLib;

namespace Stubs.Opos
{
    public class SimulatedMsr : SimulatedDevice<_DOPOS_MSREvents>, OPOS_MSR
    {
        private readonly _DOPOS_MSREvents_EventProvider events;

        public string Track1Data { get; private set; }
        public string Track2Data { get; private set; }

        public SimulatedMsr(string deviceName) : base(deviceName)
        {
            events = new _DOPOS_MSREvents_EventProvider(this);
        }

        public bool Swipe(string track1, string track2)
        {
            if (Ready() != OPOS_SUCCESS) return false;
            Track1Data = track1;
            Track2Data = track2;
            SOData(track1.Length | track2.Length << 8);
            return true;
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

        public event _DOPOS_MSREvents_DataEventEventHandler DataEvent { add { events.DataEvent += value; } remove { events.DataEvent -= value; } }
        public event _DOPOS_MSREvents_DirectIOEventEventHandler DirectIOEvent { add { events.DirectIOEvent += value; } remove { events.DirectIOEvent -= value; } }
        public event _DOPOS_MSREvents_ErrorEventEventHandler ErrorEvent { add { events.ErrorEvent += value; } remove { events.ErrorEvent -= value; } }
        public event _DOPOS_MSREvents_OutputCompleteEventEventHandler OutputCompleteEvent { add { events.OutputCompleteEvent += value; } remove { events.OutputCompleteEvent -= value; } }
        public event _DOPOS_MSREvents_StatusUpdateEventEventHandler StatusUpdateEvent { add { events.StatusUpdateEvent += value; } remove { events.StatusUpdateEvent -= value; } }
    }
}
