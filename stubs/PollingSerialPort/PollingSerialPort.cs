/*
 * Stand-in for the serial port driver's event thread, which Mono lacks: Mono's SerialPort never raises
 * DataReceived or PinChanged. Devices.xml names this class as a driver's port
 * (<Port classname="Stubs.SerialPorts.PollingSerialPort" assembly="PollingSerialPort">) for drivers that wait
 * for those events (Shekel scale, M4B service flap sensor). A background thread checks the open port every
 * 10 ms and raises DataReceived while bytes wait to be read, and PinChanged when CD, CTS or DSR changes.
 */
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace Stubs.SerialPorts
{
    public class PollingSerialPort : SerialPort
    {
        private volatile bool disposed;

        public PollingSerialPort()
        {
            new Thread(Poll) { IsBackground = true, Name = "PollingSerialPort" }.Start();
        }

        protected override void Dispose(bool disposing)
        {
            disposed = true;
            base.Dispose(disposing);
        }

        private void Poll()
        {
            bool? cd = null, cts = null, dsr = null;
            while (!disposed)
            {
                Thread.Sleep(10);
                try
                {
                    if (!IsOpen)
                    {
                        cd = cts = dsr = null;
                        continue;
                    }

                    if (BytesToRead > 0)
                    {
                        Raise("data_received", new object[] { SerialData.Chars }, typeof(SerialDataReceivedEventArgs));
                    }

                    RaiseOnChange(ref cd, CDHolding, SerialPinChange.CDChanged);
                    RaiseOnChange(ref cts, CtsHolding, SerialPinChange.CtsChanged);
                    RaiseOnChange(ref dsr, DsrHolding, SerialPinChange.DsrChanged);
                }
                catch (Exception)
                {
                    // The port was closed between the checks.
                }
            }
        }

        private void RaiseOnChange(ref bool? last, bool now, SerialPinChange change)
        {
            if (last.HasValue && last.Value != now)
            {
                Raise("pin_changed", new object[] { change }, typeof(SerialPinChangedEventArgs));
            }
            last = now;
        }

        private void Raise(string eventKeyField, object[] argsValues, Type argsType)
        {
            object key = typeof(SerialPort).GetField(eventKeyField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            Delegate handler = Events[key];
            if (handler != null)
            {
                object args = Activator.CreateInstance(argsType, BindingFlags.NonPublic | BindingFlags.Instance, null, argsValues, null);
                handler.DynamicInvoke(this, args);
            }
        }
    }
}
