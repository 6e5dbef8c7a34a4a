namespace SelfCheckout.Devices.Interfaces.Pagers
{
    public class Signal
    {
        /// <summary>
        /// Name of the signal.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Number of diodes that should emit the signal.
        /// </summary>
        public int DiodeNumber { get; }

        /// <summary>
        /// Time when diodes should emit light. 0 for infinite.
        /// </summary>
        public int LightTimeInMs { get; }

        /// <summary>
        /// Time when devices should emit vibrations. 0 for infinite.
        /// </summary>
        public int VibrationTimeInMs { get; }

        /// <summary>
        /// Time between next start of respective diode.
        /// </summary>
        public int RestTimeInMs { get; }

        /// <summary>
        /// Time of signal. 0 for infinite.
        /// </summary>
        public int SignalTimeInMs { get; }

        /// <summary>
        /// Specifies which revisers should display the signal.
        /// </summary>
        public PagerMode Mode { get; }

        public Signal(string name, int diodeNumber, int lightTime, int vibrationTime, int restTime, int signalTime, PagerMode mode)
        {
            Name = name;
            DiodeNumber = diodeNumber;
            LightTimeInMs = lightTime;
            VibrationTimeInMs = vibrationTime;
            RestTimeInMs = restTime;
            SignalTimeInMs = signalTime;
            Mode = mode;
        }
    }
}
