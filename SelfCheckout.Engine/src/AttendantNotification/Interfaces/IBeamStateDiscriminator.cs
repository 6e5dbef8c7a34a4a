/*
 * Named, prioritized test of a state, paired with the beam pattern to show for that state.
 */
namespace SelfCheckout.Engine.AttendantNotification.Interfaces
{
    public interface IBeamStateDiscriminator
    {
        string Name { get; }
        int Priority { get; }
        string BeamPattern { get; }
        bool IsInState();
    }
}
