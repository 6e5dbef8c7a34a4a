/*
 * Settings records read into Pager. PagerSignal describes one named signal, whose DiodeNumber
 * Pager accepts only from 1 to 8, and PagerSignalToEventMapping links a signal Name to an event
 * key.
 */
using SelfCheckout.Devices.Interfaces.Pagers;

namespace SelfCheckout.Devices.Configurations
{
    sealed class PagerSignal
    {
        public string Name { get; set; }

        public int DiodeNumber { get; set; }

        public int LightTimeInMs { get; set; }

        public int VibrationTimeInMs { get; set; }

        public int RestTimeInMs { get; set; }

        public int SignalTimeInMs { get; set; }

        public PagerMode Mode { get; set; }
    }

    sealed class PagerSignalToEventMapping
    {
        public string Signal { get; set; }
        public string Event { get; set; }
    }
}
