/*
 * Root screen reporting whether the terminal is closed or locked and whether an attendant is
 * logged in.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface IShellViewModel : IScreen
    {
        bool IsClosedOrLocked { get; }

        bool IsAttendantLoggedIn { get; }
    }
}
