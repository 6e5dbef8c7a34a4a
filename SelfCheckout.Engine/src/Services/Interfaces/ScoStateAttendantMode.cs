/*
 * Subclasses report whether attended mode is on, together with its descriptor.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public abstract class ScoStateAttendantMode
    {
        public abstract bool IsAttendedModeEnabled(out IAttendedModeDescriptor outConfiguration);
    }
}
