/*
 * Lights the red bulb steadily and describes that state under the key red_on.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class ContinuousRedBeamPattern : IBeamPattern
    {
        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            // Only red is switched on; other bulbs are not touched.
            beam.TurnOn(BeamColor.Red);
        }

        public void Stop()
        {
        }

        public ContinuousRedBeamPattern()
        {
            // Uses the same bulb as LockedBeamPattern but is listed under its own key, red_on.
            Description = new BeamPatternDescription("red_on", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red)
            });
        }
    }
}
