/*
 * Callback given to IScoStateFactory that receives the phase that just completed.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public delegate void OnScoStateActivityPhaseCompletedEvent(ScoStateActivityPhase completedPhase);
}
