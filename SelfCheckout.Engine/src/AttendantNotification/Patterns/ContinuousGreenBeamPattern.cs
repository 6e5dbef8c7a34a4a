/*
 * Lights the green bulb steadily and describes that state under the key green_on.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class ContinuousGreenBeamPattern : IBeamPattern
    {
        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            // Only green is switched on; other bulbs are not touched.
            beam.TurnOn(BeamColor.Green);
        }

        public void Stop()
        {
        }

        public ContinuousGreenBeamPattern()
        {
            // Uses the same bulb as DefaultBeamPattern but is listed under its own key, green_on.
            Description = new BeamPatternDescription("green_on", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Green)
            });
        }
    }
}
