/*
 * Shows the closed state by lighting the yellow and red bulbs together, described under the key
 * closed.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class ClosedBeamPattern : IBeamPattern
    {
        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            // No bulb is turned off here; only yellow and red are switched on.
            beam.TurnOn(BeamColor.Yellow);
            beam.TurnOn(BeamColor.Red);
        }

        public void Stop()
        {
        }

        public ClosedBeamPattern()
        {
            // Lists the same two bulbs that Start turns on, both steady because no interval is
            // given.
            Description = new BeamPatternDescription("closed", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Yellow),
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red)
            });
        }
    }
}
