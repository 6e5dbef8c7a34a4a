/*
 * Reports a service flap's state from the serial port's carrier-detect line: CD held means Closed,
 * otherwise Opened. Start opens the port and publishes the current state. Every later pin change
 * re-reads the line and publishes again through a subject that begins at Closed. Subscribers get
 * state changes, not raw readings.
 */
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Sensors;
using System;
using System.IO.Ports;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace SelfCheckout.Drivers.Others.Sensors
{
    internal class M4BServiceFlapSensorDriver : ISensorDriver<ServiceFlapState>
    {
        private readonly BehaviorSubject<ServiceFlapState> stateChangeSubject = new BehaviorSubject<ServiceFlapState>(ServiceFlapState.Closed);
        private readonly ILog log = LogManager.GetLogger(typeof(M4BServiceFlapSensorDriver));
        public SerialPort Port { get; set; }
        public bool EnableDebug { get; set; }

        public void Start()
        {
            Initialize();
        }

        public void Dispose()
        {
            Port?.Dispose();
        }

        public IDisposable Subscribe(IObserver<SensorDriverStateChange<ServiceFlapState>> observer)
        {
            // Each subscription drops repeated states, then pairs each state with the one before
            // it. With the initial Closed followed by Opened, the buffer is [Closed, Opened] and
            // the change is built from Opened and Closed in that order. A first reading of Closed
            // produces no change.
            return stateChangeSubject.DistinctUntilChanged().Buffer(2, 1).Select(buffer => new SensorDriverStateChange<ServiceFlapState>(buffer[1], buffer[0])).Subscribe(observer);
        }

        private void Initialize()
        {
            try
            {
                // The handler is attached before Open, so pin changes right after opening are not
                // missed.
                Port.PinChanged += (s, args) => HandleSerialPinChangedEvent(args);
                Port.Open();
                Log($"Serial port opened: RtsEnable={Port.RtsEnable}");
                SignalState();
            }
            catch (Exception e)
            {
                log.Error($"Error opening port: {e}");
                // Rethrown so that a failed open makes Start fail for the caller.
                throw;
            }
        }

        private void HandleSerialPinChangedEvent(SerialPinChangedEventArgs args)
        {
            Log($"Serial port pin changed: {args.EventType}");
            SignalState();
        }

        private void SignalState()
        {
            Log($"Serial port status: CDHolding={Port.CDHolding}, CtsHolding={Port.CtsHolding}, DsrHolding={Port.DsrHolding}");
            stateChangeSubject.OnNext(Port.CDHolding ? ServiceFlapState.Closed : ServiceFlapState.Opened);
        }

        private void Log(string message)
        {
            if (EnableDebug)
            {
                log.Debug(message);
            }
        }
    }
}
