/*
 * A light pattern that is started on a given beam and stopped later, and described by a
 * BeamPatternDescription.
 */
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Engine.AttendantNotification.Patterns;

namespace SelfCheckout.Engine.AttendantNotification.Interfaces
{
    public interface IBeamPattern
    {
        BeamPatternDescription Description { get; }
        void Start(IBeam beam);
        void Stop();
    }
}
