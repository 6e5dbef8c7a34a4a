/*
 * Carries a sensor's state change along with the sensor that raised it, so an observer watching
 * several sensors can tell them apart; the constructor takes the new state first.
 */
using Core.Types;

namespace SelfCheckout.Devices.Interfaces.Sensors
{
    public class SensorStateChange<TSignal>
    {
        public TSignal NewState { get; }
        public TSignal OldState { get; }

        [NotNull]
        public ISensor<TSignal> Notifier { get; }

        public SensorStateChange([NotNull] ISensor<TSignal> notifier, TSignal newState, TSignal oldState)
        {
            Notifier = notifier;
            NewState = newState;
            OldState = oldState;
        }
    }
}
