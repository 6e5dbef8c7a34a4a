/*
 * Workstation locking mode; Unlocked is the zero default.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public enum ScoStateWorkstationMode
    {
        Unlocked = 0,
        Locked = 1
    }
}
