/*
 * Lifecycle phases of a state; Unknown is zero, and Canceled is separate from Deactivating.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public enum ScoStateActivityPhase
    {
        Unknown = 0,
        Activating = 1,
        Executing = 2,
        Deactivating = 3,
        Canceled = 4
    }
}
