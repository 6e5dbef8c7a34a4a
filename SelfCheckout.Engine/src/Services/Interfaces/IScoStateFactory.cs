/*
 * Creates a state for a trigger and the current modes, wiring a callback invoked when an activity
 * phase completes.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IScoStateFactory
    {
        IScoState Create(ScoStateTransitionTrigger transitionTrigger, ScoStateAttendantMode attendantMode, ScoStateWorkstationMode workstationMode, OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted);
    }
}
