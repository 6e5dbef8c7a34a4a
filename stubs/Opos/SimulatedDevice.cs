// Base of the managed stand-ins for OPOS control objects (the real ones are COM controls, which do not
// run under Mono): device name, open/claimed state with the UPOS result codes, and the connection point
// to which event sinks (the interop libraries' SinkHelpers, AxOPOS_DrawerEventMulticaster) are advised.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace Stubs.Opos
{
    public abstract class SimulatedDevice<TSink> : IConnectionPointContainer, IConnectionPoint where TSink : class
    {
        public const int OPOS_SUCCESS = 0, OPOS_E_CLOSED = 101, OPOS_E_NOTCLAIMED = 103, OPOS_E_ILLEGAL = 106, OPOS_E_NOEXIST = 109;

        private readonly string deviceName;
        private readonly Dictionary<int, TSink> sinks = new Dictionary<int, TSink>();
        private int lastCookie;
        private bool opened, claimed;

        protected SimulatedDevice(string deviceName)
        {
            this.deviceName = deviceName;
        }

        public int Open(string name)
        {
            if (opened) return OPOS_E_ILLEGAL;
            if (name != deviceName) return OPOS_E_NOEXIST;
            opened = true;
            return OPOS_SUCCESS;
        }

        public int Close()
        {
            if (!opened) return OPOS_E_CLOSED;
            opened = claimed = false;
            return OPOS_SUCCESS;
        }

        /// <summary>
        /// The timeout is ignored and any opened device is claimed at once, whereas an OPOS control
        /// can fail ClaimDevice while another application holds the device.
        /// </summary>
        public int ClaimDevice(int timeout)
        {
            if (!opened) return OPOS_E_CLOSED;
            claimed = true;
            return OPOS_SUCCESS;
        }

        public int ReleaseDevice()
        {
            int result = Ready();
            if (result == OPOS_SUCCESS) claimed = false;
            return result;
        }

        public int CheckHealth(int level) { return Ready(); }
        public int ClearInput() { return Ready(); }
        public int ClearOutput() { return Ready(); }
        public int DirectIO(int command, ref int data, ref string text) { return opened ? OPOS_E_ILLEGAL : OPOS_E_CLOSED; }
        public int SOProcessID() { return Process.GetCurrentProcess().Id; }
        public void AboutBox() { }

        /// <summary>Success when opened and claimed, else the UPOS error code.</summary>
        protected int Ready()
        {
            return !opened ? OPOS_E_CLOSED : !claimed ? OPOS_E_NOTCLAIMED : OPOS_SUCCESS;
        }

        protected void Raise(Action<TSink> callback)
        {
            TSink[] current;
            lock (sinks) current = sinks.Values.ToArray();
            foreach (TSink sink in current) callback(sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // An interface other than the event interface throws ArgumentException here, where the
            // COM contract answers CONNECT_E_NOCONNECTION.
            if (riid != typeof(TSink).GUID) throw new ArgumentException("no connection point for " + riid);
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void GetConnectionInterface(out Guid pIID) { pIID = typeof(TSink).GUID; }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (sinks) sinks[pdwCookie = ++lastCookie] = (TSink)pUnkSink;
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks) sinks.Remove(dwCookie);
        }
    }
}
