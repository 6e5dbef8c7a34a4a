/*
 * Holds idleness detection settings as one shared instance. The prolonged threshold is derived
 * from the idle time by a multiplier, with millisecond forms of both times.
 */
using Core.Configuration;
using Core.Types;
using log4net;

namespace SelfCheckout.Engine.Utils
{
    internal sealed class IdlenessDetectorConfig
    {
        /// <summary>
        /// Defaults leave detection off, with an idle time of int.MaxValue and a multiplier of 3.
        /// </summary>
        private IdlenessDetectorConfig()
        {
            this.Enabled = false;
            this.DetectProlongedInactivity = false;
            this.ProlongedInactivityProportion = 3;
            this.IdleTimeInSeconds = int.MaxValue;
        }

        public static IdlenessDetectorConfig Instance => Singleton<IdlenessDetectorConfig>.Instance;

        public bool Enabled { get; set; }

        public bool DetectProlongedInactivity { get; set; }

        public int ProlongedInactivityProportion { get; set; }

        public int IdleTimeInSeconds { get; set; }

        /// <summary>
        /// E.g. an idle time of 60 seconds with proportion 3 gives 180 seconds, and
        /// ProlongedTimeMilis then gives 180000.
        /// </summary>
        public int ProlongedTimeInSeconds => ProlongedInactivityProportion * IdleTimeInSeconds;

        public int IdleTimeMilis => 1000 * IdleTimeInSeconds;

        public int ProlongedTimeMilis => 1000 * ProlongedTimeInSeconds;
    }
}
