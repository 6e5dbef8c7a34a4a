/*
 * Provides an in-memory sensor driver for any state type. Its state is set by hand through
 * SetState and reported to subscribers as pairs of new and previous state. Start and Dispose do
 * nothing.
 */
using SelfCheckout.Devices.Interfaces.Sensors;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace SelfCheckout.Drivers.Others.Sensors
{
    public class Emulator
    {
        public static SensorDriverEmulator<T> CreateDriverEmulator<T>()
        {
            return (SensorDriverEmulator<T>)Activator.CreateInstance(typeof(SensorDriverEmulator<T>));
        }

        public class SensorDriverEmulator<T> : ISensorDriver<T>, ISensorDriverStateManipulator<T>
        {
            /// <summary>
            /// Starts at default(T), so the first SetState reports a change from that default.
            /// </summary>
            private readonly BehaviorSubject<T> stateChangeSubject = new BehaviorSubject<T>(default(T));

            public void Start()
            {

            }

            public void Dispose()
            {

            }

            public IDisposable Subscribe(IObserver<SensorDriverStateChange<T>> observer)
            {
                // Unlike the flap driver, repeated states are not filtered, so setting the same
                // value twice still reports a change whose two states are equal.
                return stateChangeSubject.Buffer(2, 1).Select(buffer => new SensorDriverStateChange<T>(buffer[1], buffer[0])).Subscribe(observer);
            }

            public void SetState(T newState)
            {
                stateChangeSubject.OnNext(newState);
            }
        }
    }
}
