/*
 * Makes the beam's red bulb blink and describes that state under the key red_blinking.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class BlinkingRedBeamPattern : IBeamPattern
    {
        /// <summary>
        /// The same interval goes to Blink and to the description, so the two stay in step.
        /// </summary>
        private const int BlinkingTimeInMilliseconds = 1000;

        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            beam.Blink(BeamColor.Red, BlinkingTimeInMilliseconds);
        }

        /// <summary>
        /// Does nothing, so the beam is left as Start set it.
        /// </summary>
        public void Stop()
        {
        }

        public BlinkingRedBeamPattern()
        {
            // The bulb list mirrors the single Blink call in Start.
            Description = new BeamPatternDescription("red_blinking", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red, BlinkingTimeInMilliseconds)
            });
        }
    }
}
