/*
 * The cash drawer control. Written by hand in the shape of an ActiveX wrapper, but COM activation
 * does not work under Mono, so it is a plain WinForms control around the drawer control object it
 * is given: calls go to that object, and its events come back through an
 * AxOPOS_DrawerEventMulticaster advised to the object's connection point and are raised here as
 * .NET events.
 */
namespace AxDRAWERLib
{
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    public class AxOPOS_Drawer : Control
    {
        /// <summary>
        /// The drawer control object that every public method forwards to; it must also implement
        /// IConnectionPointContainer, or the cast in CreateSink throws InvalidCastException during
        /// construction.
        /// </summary>
        private DRAWERLib.OPOS_Drawer ocx;
        private AxOPOS_DrawerEventMulticaster eventMulticaster;
        private IConnectionPoint connectionPoint;
        /// <summary>
        /// Returned by Advise and needed by DetachSink to undo exactly that registration.
        /// </summary>
        private int cookie;

        public event _DOPOS_DrawerEvents_DataEventEventHandler DataEvent;
        public event _DOPOS_DrawerEvents_DirectIOEventEventHandler DirectIOEvent;
        public event _DOPOS_DrawerEvents_ErrorEventEventHandler ErrorEvent;
        public event _DOPOS_DrawerEvents_OutputCompleteEventEventHandler OutputCompleteEvent;
        public event _DOPOS_DrawerEvents_StatusUpdateEventEventHandler StatusUpdateEvent;

        public AxOPOS_Drawer(DRAWERLib.OPOS_Drawer ocx)
        {
            this.ocx = ocx;
            // The sink is advised in the constructor, so events can arrive before any handler is
            // subscribed; the Raise methods drop them then.
            this.CreateSink();
        }

        protected virtual void CreateSink()
        {
            this.eventMulticaster = new AxOPOS_DrawerEventMulticaster(this);
            // The connection point is looked up by the IID of the event interface, which the
            // multicaster serves as the sink.
            Guid iid = typeof(DRAWERLib._DOPOS_DrawerEvents).GUID;
            ((IConnectionPointContainer)this.ocx).FindConnectionPoint(ref iid, out this.connectionPoint);
            // Advise registers the multicaster with the drawer object; the cookie it returns is
            // the only handle for Unadvise.
            this.connectionPoint.Advise(this.eventMulticaster, out this.cookie);
        }

        protected virtual void DetachSink()
        {
            // The null check and the reset below make detaching repeatable: a second Dispose finds
            // connectionPoint null and does not Unadvise again.
            if (this.connectionPoint != null)
                this.connectionPoint.Unadvise(this.cookie);
            this.connectionPoint = null;
        }

        protected override void Dispose(bool disposing)
        {
            // The sink is detached only on an explicit Dispose, not when the object is finalized.
            if (disposing)
                this.DetachSink();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The drawer object's int result code is returned unchanged; nothing here turns a failing
        /// code into an exception.
        /// </summary>
        public virtual int Open(string deviceName)
        {
            return this.ocx.Open(deviceName);
        }

        public virtual int Close()
        {
            return this.ocx.Close();
        }

        public virtual int ClaimDevice(int timeout)
        {
            return this.ocx.ClaimDevice(timeout);
        }

        public virtual int ReleaseDevice()
        {
            return this.ocx.ReleaseDevice();
        }

        public virtual int OpenDrawer()
        {
            return this.ocx.OpenDrawer();
        }

        public virtual int WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            return this.ocx.WaitForDrawerClose(beepTimeout, beepFrequency, beepDuration, beepDelay);
        }

        /// <summary>
        /// Called by the multicaster; sender and arguments pass through unchanged, and with no
        /// subscriber the event is dropped.
        /// </summary>
        internal void RaiseOnDataEvent(object sender, _DOPOS_DrawerEvents_DataEventEvent e)
        {
            if (this.DataEvent != null)
                this.DataEvent(sender, e);
        }

        internal void RaiseOnDirectIOEvent(object sender, _DOPOS_DrawerEvents_DirectIOEventEvent e)
        {
            if (this.DirectIOEvent != null)
                this.DirectIOEvent(sender, e);
        }

        internal void RaiseOnErrorEvent(object sender, _DOPOS_DrawerEvents_ErrorEventEvent e)
        {
            if (this.ErrorEvent != null)
                this.ErrorEvent(sender, e);
        }

        internal void RaiseOnOutputCompleteEvent(object sender, _DOPOS_DrawerEvents_OutputCompleteEventEvent e)
        {
            if (this.OutputCompleteEvent != null)
                this.OutputCompleteEvent(sender, e);
        }

        internal void RaiseOnStatusUpdateEvent(object sender, _DOPOS_DrawerEvents_StatusUpdateEventEvent e)
        {
            if (this.StatusUpdateEvent != null)
                this.StatusUpdateEvent(sender, e);
        }
    }
}
