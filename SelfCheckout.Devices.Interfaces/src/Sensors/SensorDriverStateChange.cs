/*
 * Get-only pair of a driver's new and old state; the constructor takes the new state before the
 * old one.
 */
namespace SelfCheckout.Devices.Interfaces.Sensors
{
    public class SensorDriverStateChange<T>
    {
        public T NewState { get; }
        public T OldState { get; }

        public SensorDriverStateChange(T newState, T oldState)
        {
            NewState = newState;
            OldState = oldState;
        }
    }
}
