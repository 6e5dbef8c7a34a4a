/*
 * Signals the hard alarm by keeping green steady while red blinks, described under the key
 * hardalarm.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class HardAlarmBeamPattern : IBeamPattern
    {
        /// <summary>
        /// The red blink interval, shared by Start and the description.
        /// </summary>
        private const int BlinkingTimeInMilliseconds = 1000;

        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            // Green is switched on steadily, then red is set to blink at the 1000 ms interval.
            beam.TurnOn(BeamColor.Green);
            beam.Blink(BeamColor.Red, BlinkingTimeInMilliseconds);
        }

        public void Stop()
        {
        }

        public HardAlarmBeamPattern()
        {
            // The green entry has no interval, so it is steady; the red entry carries 1000 ms,
            // matching Start.
            Description = new BeamPatternDescription("hardalarm", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Green),
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red, BlinkingTimeInMilliseconds)
            });
        }
    }
}
