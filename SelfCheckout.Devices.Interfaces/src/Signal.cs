/*
 * Carries one pager signal description: a name, a diode number, four durations in milliseconds and
 * a PagerMode, all fixed once built.
 */
namespace SelfCheckout.Devices.Interfaces
{
    public class Signal
    {
        /// <summary>
        /// Stores every argument as given, with no checks; lightTime, vibrationTime, restTime and
        /// signalTime land in the matching InMs properties, so callers must pass milliseconds.
        /// </summary>
        public Signal(string name, int diodeNumber, int lightTime, int vibrationTime, int restTime, int signalTime, PagerMode mode) {
            Name = name;
            DiodeNumber = diodeNumber;
            LightTimeInMs = lightTime;
            VibratonTimeInMs = vibrationTime;
            RestTimeInMs = restTime;
            SignalTimeInMs = signalTime;
            Mode = mode;
        }
        /// <summary>
        /// Setters are private and only the constructor assigns them, so a Signal is read-only to
        /// other code.
        /// </summary>
        public string Name { get; private set; }
        public int DiodeNumber { get; private set; }
        public int LightTimeInMs { get; private set; }
        public int VibratonTimeInMs { get; private set; }
        public int RestTimeInMs { get; private set; }
        public int SignalTimeInMs { get; private set; }
        public PagerMode Mode { get; private set; }
    }
}
