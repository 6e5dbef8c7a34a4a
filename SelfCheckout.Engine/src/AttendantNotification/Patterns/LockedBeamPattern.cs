/*
 * Shows the locked state as a steady red bulb under the key locked.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    public class LockedBeamPattern : IBeamPattern
    {
        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            // Makes the same bulb call as ContinuousRedBeamPattern; the two differ only in their
            // description key.
            beam.TurnOn(BeamColor.Red);
        }

        public void Stop()
        {
        }

        public LockedBeamPattern()
        {
            Description = new BeamPatternDescription("locked", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red)
            });
        }
    }
}
