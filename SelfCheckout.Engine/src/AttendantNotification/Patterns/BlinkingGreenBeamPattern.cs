/*
 * Makes the beam's green bulb blink and describes that state under the key green_blinking.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class BlinkingGreenBeamPattern : IBeamPattern
    {
        /// <summary>
        /// The same interval goes to Blink and to the description, so the two stay in step.
        /// </summary>
        private const int BlinkingTimeInMilliseconds = 1000;

        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            beam.Blink(BeamColor.Green, BlinkingTimeInMilliseconds);
        }

        /// <summary>
        /// Does nothing, so the beam is left as Start set it.
        /// </summary>
        public void Stop()
        {
        }

        public BlinkingGreenBeamPattern()
        {
            // The bulb list mirrors the single Blink call in Start.
            Description = new BeamPatternDescription("green_blinking", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Green, BlinkingTimeInMilliseconds)
            });
        }
    }
}
